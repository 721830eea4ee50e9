/*
 * Models the nameservice-map-sid-to-uid call, sending a required sid string and reading a required
 * numeric uid back from the results.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Nameservice
/// </summary>
namespace GaldaLor.Ontapi.Filer.Nameservice 
{
	/// <remarks/>
	[XmlRoot("nameservice-map-sid-to-uid")]
	public class NameserviceMapSidToUid : NaApi<NameserviceMapSidToUidResult> 
	{
		private string SidField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("sid")]
		public string Sid {
			get {
				return this.SidField;
			}
			set {
				this.SidField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class NameserviceMapSidToUidResult : ApiResult {
		/// <summary>
		/// The uid stays null unless its setter runs, for instance when a uid element is read.
		/// </summary>
		private long? UidField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("uid")]
		public long? Uid {
			get {
				return this.UidField;
			}
			set {
				this.UidField = value;
			}
		}
	}
}
