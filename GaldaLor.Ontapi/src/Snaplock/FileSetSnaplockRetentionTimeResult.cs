/*
 * Empty reply for setting the retention time; all of its members come from ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Snaplock {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class FileSetSnaplockRetentionTimeResult : ApiResult {
	} // FileSetSnaplockRetentionTimeResult

} // namespace GaldaLor.Ontapi.Filer.Snaplock
