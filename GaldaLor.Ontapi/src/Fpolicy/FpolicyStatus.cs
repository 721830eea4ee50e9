/*
 * Models the fpolicy-status call: the request element carries no fields, and the results class,
 * linked through the NaApi generic argument, exposes one required is-enabled flag as a nullable
 * bool.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Fpolicy
/// </summary>
namespace GaldaLor.Ontapi.Filer.Fpolicy 
{
	/// <remarks/>
	[XmlRoot("fpolicy-status")]
	public class FpolicyStatus : NaApi<FpolicyStatusResult> 
	{
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class FpolicyStatusResult : ApiResult {
		private bool? IsEnabledField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("is-enabled")]
		public bool? IsEnabled {
			get {
				return this.IsEnabledField;
			}
			set {
				this.IsEnabledField = value;
			}
		}
	}
}
