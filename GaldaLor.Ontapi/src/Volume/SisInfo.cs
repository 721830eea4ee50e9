/*
 * Maps the sis-info element that Sis nests inside a volume's sis entry; every field is an optional
 * string, passed through as the controller sends it, with no parsing.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// Deduplication details of a volume.
    /// </summary>
    [XmlRoot("sis-info")]
    public class SisInfo : NaSerializable
    {
        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("progress")]
        public string Progress { get; set; }

        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("schedule")]
        public string Schedule { get; set; }

        /// <summary>
        /// Null when the reply has no last-operation-error element.
        /// </summary>
        [XmlElement("last-operation-error")]
        public string LastOperationError { get; set; }
    }
}
