/*
 * Empty reply for the quota set request; all of its members come from ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Quota {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class QuotaSetEntryResult : ApiResult {
	} // QuotaSetEntryResult

} // namespace GaldaLor.Ontapi.Filer.Quota
