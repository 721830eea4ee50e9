/*
 * Binds one counter-info element. Every property keeps its text as sent, so nothing here parses or
 * converts units.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Perf
{
    /// <summary>
    /// Description of one performance counter of an object.
    /// </summary>
    [XmlRoot("counter-info")]
    public class CounterInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("desc")]
        public string Desc { get; set; }

        [XmlElement("privilege")]
        public string Privilege { get; set; }

        [XmlElement("properties")]
        public string Properties { get; set; }

        [XmlElement("unit")]
        public string Unit { get; set; }

        /// <summary>
        /// Holds a counter name as text. Nothing here looks that name up among other CounterInfo
        /// objects.
        /// </summary>
        [XmlElement("base-counter")]
        public string BaseCounter { get; set; }
    }
}
