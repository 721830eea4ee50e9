using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// Two LUNs mapped with the same LUN id across the cluster.
    /// </summary>
    [XmlRoot("conflicting-map-info")]
    public class ConflictingMapInfo : NaSerializable
    {
        [XmlElement("initiator-group-name")]
        [Required]
        public string InitiatorGroupName { get; set; }

        [XmlElement("lun-id")]
        public long? LunId { get; set; }

        [XmlElement("path")]
        public string Path { get; set; }

        [XmlElement("partner-path")]
        public string PartnerPath { get; set; }
    }
}
