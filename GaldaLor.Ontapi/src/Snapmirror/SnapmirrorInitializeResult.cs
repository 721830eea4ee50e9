/*
 * Empty reply for snapmirror initialization; all of its members come from ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Snapmirror {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class SnapmirrorInitializeResult : ApiResult {
	} // SnapmirrorInitializeResult

} // namespace GaldaLor.Ontapi.Filer.Snapmirror
