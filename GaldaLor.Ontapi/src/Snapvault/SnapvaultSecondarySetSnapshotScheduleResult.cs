/*
 * Empty reply for setting the snapvault secondary schedule; all of its members come from
 * ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class SnapvaultSecondarySetSnapshotScheduleResult : ApiResult {
	} // SnapvaultSecondarySetSnapshotScheduleResult

} // namespace GaldaLor.Ontapi.Filer.Snapvault
