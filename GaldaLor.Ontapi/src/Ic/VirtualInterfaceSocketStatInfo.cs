using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ic
{
    /// <summary>
    /// One counter of one node's virtual interface socket.
    /// </summary>
    [XmlRoot("virtual-interface-socket-stat-info")]
    public class VirtualInterfaceSocketStatInfo : NaSerializable
    {
        [XmlElement("node-name")]
        public string NodeName { get; set; }

        [XmlElement("interface-name")]
        public string InterfaceName { get; set; }

        [XmlElement("counter-name")]
        public string CounterName { get; set; }

        [XmlElement("counter-value")]
        public decimal? CounterValue { get; set; }
    }
}
