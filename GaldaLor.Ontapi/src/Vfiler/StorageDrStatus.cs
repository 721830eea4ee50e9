/*
 * Maps one storage-dr-status element for a vfiler: the required vfiler name, source and
 * destination paths, a state string and a lag time.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Vfiler
{
    /// <summary>
    /// Disaster-recovery state of one vfiler's storage.
    /// </summary>
    [XmlRoot("storage-dr-status")]
    public class StorageDrStatus : NaSerializable
    {
        [XmlElement("vfiler-name")]
        [Required]
        public string VfilerName { get; set; }

        [XmlElement("source-path")]
        public string SourcePath { get; set; }

        [XmlElement("destination-path")]
        public string DestinationPath { get; set; }

        [XmlElement("state")]
        public string State { get; set; }

        /// <summary>
        /// Stays null when the reply carries no lag-time element.
        /// </summary>
        [XmlElement("lag-time")]
        public long? LagTime { get; set; }
    }
}
