using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ic
{
    /// <summary>
    /// Send or receive queue counters of the interconnect.
    /// </summary>
    [XmlRoot("queue-info")]
    public class QueueInfo : NaSerializable
    {
        [XmlElement("depth")]
        public decimal? Depth { get; set; }

        [XmlElement("max")]
        public decimal? Max { get; set; }

        [XmlElement("total")]
        public decimal? Total { get; set; }
    }
}
