/*
 * Models the iscsi-isns-get-info call: an empty request paired with results giving an enabled
 * flag, an entity id string and an address, all three marked required.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Iscsi
/// </summary>
namespace GaldaLor.Ontapi.Filer.Iscsi 
{
	/// <remarks/>
	[XmlRoot("iscsi-isns-get-info")]
	public class IscsiIsnsGetInfo : NaApi<IscsiIsnsGetInfoResult> 
	{
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class IscsiIsnsGetInfoResult : ApiResult {
		private bool? IsIsnsEnabledField;
		private string IsnsEntityIdField;
		/// <summary>
		/// The address type lives in the Vfiler namespace, so the isns-ip-addr element is parsed
		/// with that class's own XML mapping and nested here.
		/// </summary>
		private Vfiler.IpAddress IsnsIpAddrField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("is-isns-enabled")]
		public bool? IsIsnsEnabled {
			get {
				return this.IsIsnsEnabledField;
			}
			set {
				this.IsIsnsEnabledField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("isns-entity-id")]
		public string IsnsEntityId {
			get {
				return this.IsnsEntityIdField;
			}
			set {
				this.IsnsEntityIdField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("isns-ip-addr")]
		public Vfiler.IpAddress IsnsIpAddr {
			get {
				return this.IsnsIpAddrField;
			}
			set {
				this.IsnsIpAddrField = value;
			}
		}
	}
}
