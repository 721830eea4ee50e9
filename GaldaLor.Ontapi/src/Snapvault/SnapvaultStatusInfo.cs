/*
 * Maps one snapvault-status-info element for a vault relationship; only the destination path is
 * marked required, so source system, source path and destination system may all be absent.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapvault
{
    /// <summary>
    /// Status of one vault relationship.
    /// </summary>
    [XmlRoot("snapvault-status-info")]
    public class SnapvaultStatusInfo : NaSerializable
    {
        [XmlElement("source-system")]
        public string SourceSystem { get; set; }

        [XmlElement("source-path")]
        public string SourcePath { get; set; }

        [XmlElement("destination-system")]
        public string DestinationSystem { get; set; }

        [XmlElement("destination-path")]
        [Required]
        public string DestinationPath { get; set; }

        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        /// <summary>
        /// Null when the reply carries no lag-time element.
        /// </summary>
        [XmlElement("lag-time")]
        public long? LagTime { get; set; }
    }
}
