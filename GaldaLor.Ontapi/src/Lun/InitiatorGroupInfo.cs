using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// One initiator group: name, OS type, LUN id where it maps a LUN, and its initiators.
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

        [XmlArray("initiators")]
        [XmlArrayItem("initiator-info")]
        public InitiatorInfo[] Initiators { get; set; }
    }
}
