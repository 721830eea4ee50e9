using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
	/// <summary>
	/// Sets a partner adapter.
	/// </summary>
	[XmlRoot("fcp-adapter-set-partner")]
	public class FcpAdapterSetPartner : NaApi<FcpAdapterSetPartnerResult>
	{
		/// <summary>
		/// Name of the target adapter.
		/// </summary>
		[XmlElement("fcp-adapter")]
		[Required]
		public string FcpAdapter { get; set; }

		/// <summary>
		/// Name of the adapter that is your new partner.
		/// </summary>
		[XmlElement("partner-adapter")]
		[Required]
		public string PartnerAdapter { get; set; }
	}


	/// <summary>
	/// Empty result: the pairing is confirmed only by the absence of an error in ApiResult.
	/// </summary>
	[XmlRoot("results")]
	public class FcpAdapterSetPartnerResult : ApiResult
	{
	}
	
}
