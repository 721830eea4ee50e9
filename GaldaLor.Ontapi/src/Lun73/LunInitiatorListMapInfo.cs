/*
 * Sends one initiator name with lun-initiator-list-map-info. The result returns that initiator's
 * LUN mappings as an array.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
using GaldaLor.Ontapi.Filer.Lun;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-initiator-list-map-info")]
    public class LunInitiatorListMapInfo : NaApi<LunInitiatorListMapInfoResult>
    {
        [XmlElement("initiator")]
        [Required]
        public string Initiator {get; set;}
    }
    [XmlRoot("results")]
    public class LunInitiatorListMapInfoResult : ApiResult
    {
        /// <summary>
        /// Reads a lun-maps wrapper whose lun-map-info children become LunMapInfo entries from the
        /// Filer.Lun namespace.
        /// </summary>
        [XmlArray("lun-maps")]
        [XmlArrayItem("lun-map-info")]
        [Required]
        public LunMapInfo[] LunMaps {get; set;}
    }
}
