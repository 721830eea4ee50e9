/*
 * Holds one SNMP community and its access control value, both Required strings under a
 * community-info element.
 */
namespace GaldaLor.Ontapi.Filer.Snmp {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("community-info")]
	public class CommunityInfo : NaSerializable {
		/// <summary>
		/// Access control is kept as raw text, and no allowed values are checked here.
		/// </summary>
		private string AccessControlField;
		private string CommunityField;

		[XmlElement("access-control")]
		[Required()]
		public string AccessControl {
			get { return AccessControlField; }
			set { AccessControlField = value; }
		}

		[XmlElement("community")]
		[Required()]
		public string Community {
			get { return CommunityField; }
			set { CommunityField = value; }
		}

	} // CommunityInfo

} // namespace GaldaLor.Ontapi.Filer.Snmp
