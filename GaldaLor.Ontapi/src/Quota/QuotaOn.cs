/*
 * Models the quota-on request, which names the target volume in a required element; NaApi pairs it
 * with a results class that has no members of its own.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Quota
/// </summary>
namespace GaldaLor.Ontapi.Filer.Quota 
{
	/// <remarks/>
	[XmlRoot("quota-on")]
	public class QuotaOn : NaApi<QuotaOnResult> 
	{
		private string VolumeField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("volume")]
		public string Volume {
			get {
				return this.VolumeField;
			}
			set {
				this.VolumeField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class QuotaOnResult : ApiResult {
	}
}
