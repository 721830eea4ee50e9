/*
 * Models the lun-clone-start request, whose one required element is the path; NaApi pairs it with
 * a results class that declares no members.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Lun
/// </summary>
namespace GaldaLor.Ontapi.Filer.Lun 
{
	/// <remarks/>
	[XmlRoot("lun-clone-start")]
	public class LunCloneStart : NaApi<LunCloneStartResult> 
	{
		private string PathField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("path")]
		public string Path {
			get {
				return this.PathField;
			}
			set {
				this.PathField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class LunCloneStartResult : ApiResult {
	}
}
