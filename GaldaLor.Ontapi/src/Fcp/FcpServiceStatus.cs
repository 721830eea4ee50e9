/*
 * Describes the fcp-service-status call: the request element carries no fields, and the NaApi
 * generic argument pairs it with a results element holding one required nullable flag.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Fcp
/// </summary>
namespace GaldaLor.Ontapi.Filer.Fcp 
{
	/// <remarks/>
	[XmlRoot("fcp-service-status")]
	public class FcpServiceStatus : NaApi<FcpServiceStatusResult> 
	{
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class FcpServiceStatusResult : ApiResult {
		private bool? IsAvailableField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("is-available")]
		public bool? IsAvailable {
			get {
				return this.IsAvailableField;
			}
			set {
				this.IsAvailableField = value;
			}
		}
	}
}
