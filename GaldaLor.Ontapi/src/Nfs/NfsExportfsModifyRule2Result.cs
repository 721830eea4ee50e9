/*
 * Empty reply for the export rule change; it has only the ApiResult members.
 */
namespace GaldaLor.Ontapi.Filer.Nfs {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class NfsExportfsModifyRule2Result : ApiResult {
	} // NfsExportfsModifyRule2Result

} // namespace GaldaLor.Ontapi.Filer.Nfs
