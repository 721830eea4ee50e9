/*
 * Empty reply for license deletion; all of its members come from ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.License {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class LicenseDeleteResult : ApiResult {
	} // LicenseDeleteResult

} // namespace GaldaLor.Ontapi.Filer.License
