using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
	/// <summary>
	/// List initiators that are logged in through the FCP adapter.
	/// </summary>
	[XmlRoot("fcp-adapter-initiators-list-info")]
	public class FcpAdapterInitiatorsListInfo : NaApi<FcpAdapterInitiatorsListInfoResult>
	{
		/// <summary>
		/// Name of the FCP target adapter.
		/// </summary>
		[XmlElement("fcp-adapter")]
		public string FcpAdapter { get; set; }
	}


	/// <summary>
	/// Results for fcp-adapter-initiators-list-info.
	/// </summary>
	[XmlRoot("results")]
	public class FcpAdapterInitiatorsListInfoResult : ApiResult
	{
		/// <summary>
		/// Required array, so an empty list must still come back as the element for validation to
		/// pass.
		/// </summary>
		[XmlArray("fcp-adapters"),
			XmlArrayItem("fcp-adapter-initiators-info"),
			Required]
		public FcpAdapterInitiatorsInfo[] FcpAdapters { get; set; }
	}
	
}
