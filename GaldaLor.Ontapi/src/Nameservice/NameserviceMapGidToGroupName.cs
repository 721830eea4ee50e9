/*
 * Models the nameservice-map-gid-to-group-name call: the request carries a required numeric gid,
 * and the results return the matching group name as a required string.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Nameservice
/// </summary>
namespace GaldaLor.Ontapi.Filer.Nameservice 
{
	/// <remarks/>
	[XmlRoot("nameservice-map-gid-to-group-name")]
	public class NameserviceMapGidToGroupName : NaApi<NameserviceMapGidToGroupNameResult> 
	{
		/// <summary>
		/// Typed long? rather than int, so any 64-bit gid fits, and null means the gid was never
		/// set.
		/// </summary>
		private long? GidField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("gid")]
		public long? Gid {
			get {
				return this.GidField;
			}
			set {
				this.GidField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class NameserviceMapGidToGroupNameResult : ApiResult {
		private string GroupField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("group")]
		public string Group {
			get {
				return this.GroupField;
			}
			set {
				this.GroupField = value;
			}
		}
	}
}
