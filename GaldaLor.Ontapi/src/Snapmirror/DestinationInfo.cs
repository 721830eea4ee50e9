/*
 * Maps one destination-info element: a required destination location and an optional source
 * location.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapmirror
{
    /// <summary>
    /// One destination replicated from this source.
    /// </summary>
    [XmlRoot("destination-info")]
    public class DestinationInfo : NaSerializable
    {
        [XmlElement("destination-location")]
        [Required]
        public string DestinationLocation { get; set; }

        /// <summary>
        /// Left null when the element is absent, and a null value is not written out.
        /// </summary>
        [XmlElement("source-location")]
        public string SourceLocation { get; set; }
    }
}
