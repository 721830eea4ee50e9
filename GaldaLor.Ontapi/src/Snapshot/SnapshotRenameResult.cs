/*
 * Empty reply for the snapshot rename; all of its members come from ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Snapshot {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class SnapshotRenameResult : ApiResult {
	} // SnapshotRenameResult

} // namespace GaldaLor.Ontapi.Filer.Snapshot
