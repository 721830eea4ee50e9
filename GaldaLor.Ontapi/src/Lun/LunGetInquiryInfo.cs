using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
	/// <summary>
	/// Get SCSI inquiry data for a LUN.
	/// </summary>
	[XmlRoot("lun-get-inquiry-info")]
	public class LunGetInquiryInfo : NaApi<LunGetInquiryInfoResult>
	{
		/// <summary>
		/// Name of the initiator group that the initiator is associated with
		/// </summary>
		[XmlElement("initiator-group-name")]
		[Required]
		public string InitiatorGroupName { get; set; }
	}


	/// <summary>
	/// Results for lun-get-inquiry-info.
	/// </summary>
	[XmlRoot("results")]
	public class LunGetInquiryInfoResult : ApiResult
	{
		/// <summary>
		/// LUN firmware revision
		/// </summary>
		[XmlElement("firmware-revision")]
		[Required]
		public string FirmwareRevision { get; set; }

		/// <summary>
		/// LUN product id
		/// </summary>
		[XmlElement("product-id")]
		[Required]
		public string ProductId { get; set; }

		/// <summary>
		/// LUN vendor id
		/// </summary>
		[XmlElement("vendor-id")]
		[Required]
		public string VendorId { get; set; }
	}
}
