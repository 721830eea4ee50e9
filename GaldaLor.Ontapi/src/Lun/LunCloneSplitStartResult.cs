/*
 * Empty reply for the clone split start; all of its members come from ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Lun {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class LunCloneSplitStartResult : ApiResult {
	} // LunCloneSplitStartResult

} // namespace GaldaLor.Ontapi.Filer.Lun
