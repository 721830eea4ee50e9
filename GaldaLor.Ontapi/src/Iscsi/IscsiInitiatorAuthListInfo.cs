/*
 * Models the iscsi-initiator-auth-list-info call, whose request may name an initiator and whose
 * results hold a list of security entries. The initiator property carries no Required mark, so a
 * request may leave it unset.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Iscsi
/// </summary>
namespace GaldaLor.Ontapi.Filer.Iscsi 
{
	/// <remarks/>
	[XmlRoot("iscsi-initiator-auth-list-info")]
	public class IscsiInitiatorAuthListInfo : NaApi<IscsiInitiatorAuthListInfoResult> 
	{
		private string InitiatorField;

		/// <remarks/>
		[XmlElement("initiator")]
		public string Initiator {
			get {
				return this.InitiatorField;
			}
			set {
				this.InitiatorField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class IscsiInitiatorAuthListInfoResult : ApiResult {
		/// <summary>
		/// Bound from an iscsi-security-entries wrapper element, with each
		/// iscsi-security-entry-info child becoming one array item.
		/// </summary>
		private IscsiSecurityEntryInfo[] IscsiSecurityEntriesField;

		/// <remarks/>
		[Validate.Required]
		[XmlArray("iscsi-security-entries")]
		[XmlArrayItem("iscsi-security-entry-info")]
		public IscsiSecurityEntryInfo[] IscsiSecurityEntries {
			get {
				return this.IscsiSecurityEntriesField;
			}
			set {
				this.IscsiSecurityEntriesField = value;
			}
		}
	}
}
