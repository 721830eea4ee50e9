/*
 * Models the reallocate-on call, an empty request whose paired results carry a single required
 * detail-status string read from the results element.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Reallocate
/// </summary>
namespace GaldaLor.Ontapi.Filer.Reallocate 
{
	/// <remarks/>
	[XmlRoot("reallocate-on")]
	public class ReallocateOn : NaApi<ReallocateOnResult> 
	{
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class ReallocateOnResult : ApiResult {
		private string DetailStatusField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("detail-status")]
		public string DetailStatus {
			get {
				return this.DetailStatusField;
			}
			set {
				this.DetailStatusField = value;
			}
		}
	}
}
