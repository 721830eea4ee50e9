using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
	/// <summary>
	/// Bring an FCP target adapter to the Up state.
	/// </summary>
	[XmlRoot("fcp-adapter-config-up")]
	public class FcpAdapterConfigUp : NaApi<FcpAdapterConfigUpResult>
	{
		/// <summary>
		/// Name of the FCP target adapter.
		/// </summary>
		[XmlElement("fcp-adapter")]
		[Required]
		public string FcpAdapter { get; set; }
	}


	/// <summary>
	/// No fields; status only, through ApiResult.
	/// </summary>
	[XmlRoot("results")]
	public class FcpAdapterConfigUpResult : ApiResult
	{
	}
	
}
