/*
 * Binds one qtree-info element for XmlSerializer. Volume is the only member marked Required, and
 * Qtree carries no such mark.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Qtree
{
    /// <summary>
    /// One qtree.
    /// </summary>
    [XmlRoot("qtree-info")]
    public class QtreeInfo : NaSerializable
    {
        [XmlElement("qtree")]
        public string Qtree { get; set; }

        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }

        /// <summary>
        /// Null when id is absent, and otherwise parsed as a 64-bit integer.
        /// </summary>
        [XmlElement("id")]
        public long? Id { get; set; }

        [XmlElement("security-style")]
        public string SecurityStyle { get; set; }

        [XmlElement("oplocks")]
        public string Oplocks { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        /// <summary>
        /// The property Owningvfiler maps to the owning-vfiler element.
        /// </summary>
        [XmlElement("owning-vfiler")]
        public string Owningvfiler { get; set; }
    }
}
