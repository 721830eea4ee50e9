using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
#region fcp-service-start
	/// <summary>
	/// fcp-service-start
    /// </summary>

	[XmlRoot("fcp-service-start")]
	public class FcpServiceStart : NaApi<FcpServiceStartResult>
	{
	}
#endregion
#region start Result Mode
	/// <summary>
	/// fcp-service-start Results.
	/// </summary>
	[XmlRoot("results")]
	public class FcpServiceStartResult : ApiResult
	{
	}
#endregion

}
