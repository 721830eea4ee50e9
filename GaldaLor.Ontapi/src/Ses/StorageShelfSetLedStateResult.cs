/*
 * Empty reply for the shelf LED request; all of its members come from ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Ses {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class StorageShelfSetLedStateResult : ApiResult {
	} // StorageShelfSetLedStateResult

} // namespace GaldaLor.Ontapi.Filer.Ses
