using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    /// <summary>
    /// One initiator group that maps a LUN, with the LUN id it uses.
    /// </summary>
    [XmlRoot("initiator-group-info")]
    public class InitiatorGroupInfo : NaSerializable
    {
        [XmlElement("initiator-group-name")]
        [Required]
        public string InitiatorGroupName { get; set; }

        [XmlElement("initiator-group-type")]
        public string InitiatorGroupType { get; set; }

        [XmlElement("initiator-group-os-type")]
        public string InitiatorGroupOsType { get; set; }

        [XmlElement("lun-id")]
        public long? LunId { get; set; }
    }
}
