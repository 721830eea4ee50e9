/*
 * Models the lun-initiator-list-map-info call: the request names one required initiator, and the
 * results return the matching maps as an array of LunMapInfo.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Lun
/// </summary>
namespace GaldaLor.Ontapi.Filer.Lun 
{
	/// <remarks/>
	[XmlRoot("lun-initiator-list-map-info")]
	public class LunInitiatorListMapInfo : NaApi<LunInitiatorListMapInfoResult> 
	{
		private string InitiatorField;

		/// <remarks/>
		[Validate.Required]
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
	public class LunInitiatorListMapInfoResult : ApiResult {
		/// <summary>
		/// Read from a lun-maps wrapper element, one lun-map-info child per array item, each bound
		/// through LunMapInfo's own mappings.
		/// </summary>
		private LunMapInfo[] LunMapsField;

		/// <remarks/>
		[Validate.Required]
		[XmlArray("lun-maps")]
		[XmlArrayItem("lun-map-info")]
		public LunMapInfo[] LunMaps {
			get {
				return this.LunMapsField;
			}
			set {
				this.LunMapsField = value;
			}
		}
	}
}
