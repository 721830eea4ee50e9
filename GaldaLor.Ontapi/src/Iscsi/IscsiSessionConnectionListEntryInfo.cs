using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// One TCP connection of an iSCSI session.
    /// </summary>
    [XmlRoot("iscsi-session-connection-list-entry-info")]
    public class IscsiSessionConnectionListEntryInfo : NaSerializable
    {
        [XmlElement("connection-id")]
        public int? ConnectionId { get; set; }

        [XmlElement("connection-state")]
        public string ConnectionState { get; set; }

        [XmlElement("interface-name")]
        public string InterfaceName { get; set; }

        [XmlElement("local-ip-address")]
        public string LocalIpAddress { get; set; }

        [XmlElement("local-ip-port")]
        public int? LocalIpPort { get; set; }

        [XmlElement("remote-ip-address")]
        public string RemoteIpAddress { get; set; }

        [XmlElement("remote-ip-port")]
        public int? RemoteIpPort { get; set; }
    }
}
