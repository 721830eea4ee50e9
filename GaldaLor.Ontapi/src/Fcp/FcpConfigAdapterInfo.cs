/*
 * Holds one FCP adapter's configuration and state from an fcp-config-adapter-info element. Every
 * value is kept as the reply's text.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
    /// <summary>
    /// Configuration and state of one FCP adapter.
    /// </summary>
    [XmlRoot("fcp-config-adapter-info")]
    public class FcpConfigAdapterInfo : NaSerializable
    {
        /// <summary>
        /// Required key, shared with FcpAdapterStatsInfo.Adapter.
        /// </summary>
        [XmlElement("adapter")]
        [Required]
        public string Adapter { get; set; }

        /// <summary>
        /// State and Status are separate elements, each read as free text.
        /// </summary>
        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("node-name")]
        public string NodeName { get; set; }

        /// <summary>
        /// World-wide names as reported, with no format checks here.
        /// </summary>
        [XmlElement("port-name")]
        public string PortName { get; set; }

        [XmlElement("media-type")]
        public string MediaType { get; set; }

        [XmlElement("speed")]
        public string Speed { get; set; }

        [XmlElement("port-address")]
        public string PortAddress { get; set; }
    }
}
