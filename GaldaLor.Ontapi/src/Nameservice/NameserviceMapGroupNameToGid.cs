/*
 * Models the reverse direction of NameserviceMapGidToGroupName: the request sends a required group
 * name and the results carry the numeric gid.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Nameservice
/// </summary>
namespace GaldaLor.Ontapi.Filer.Nameservice 
{
	/// <remarks/>
	[XmlRoot("nameservice-map-group-name-to-gid")]
	public class NameserviceMapGroupNameToGid : NaApi<NameserviceMapGroupNameToGidResult> 
	{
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
	
	/// <remarks/>
	[XmlRoot("results")]
	public class NameserviceMapGroupNameToGidResult : ApiResult {
		/// <summary>
		/// Typed long?, like the request gid of the companion call, so a value can pass between the
		/// two calls without conversion.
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
}
