/*
 * Represents one lun-map-info element with three required children: an initiator group name, a
 * numeric LUN id and a path. It holds data only and is the item type of the lun-maps list.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Lun
/// </summary>
namespace GaldaLor.Ontapi.Filer.Lun 
{
	/// <remarks/>
	[XmlRoot("lun-map-info")]
	public class LunMapInfo : NaSerializable 
	{
		private string InitiatorGroupField;
		/// <summary>
		/// Nullable, so a lun-id that was never set or read stays null instead of looking like id
		/// 0.
		/// </summary>
		private long? LunIdField;
		private string PathField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("initiator-group")]
		public string InitiatorGroup {
			get {
				return this.InitiatorGroupField;
			}
			set {
				this.InitiatorGroupField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("lun-id")]
		public long? LunId {
			get {
				return this.LunIdField;
			}
			set {
				this.LunIdField = value;
			}
		}
		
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
}
