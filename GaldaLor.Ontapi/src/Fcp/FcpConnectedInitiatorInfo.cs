using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
    /// <summary>
    /// One initiator logged in through an FCP adapter, with the igroups its port belongs to.
    /// </summary>
    [XmlRoot("fcp-connected-initiator-info")]
    public class FcpConnectedInitiatorInfo : NaSerializable
    {
        [XmlElement("node-name")]
        public string NodeName { get; set; }

        [XmlElement("port-name")]
        [Required]
        public string PortName { get; set; }

        [XmlElement("port-address")]
        public string PortAddress { get; set; }

        [XmlArray("initiator-group-list")]
        [XmlArrayItem("initiator-group-list-info")]
        public InitiatorGroupListInfo[] InitiatorGroupList { get; set; }
    }
}
