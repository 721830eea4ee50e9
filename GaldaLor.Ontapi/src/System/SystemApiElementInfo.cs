/*
 * Maps one element of an API's signature: its required name, its type as text, and three flags for
 * output, optional and non-empty.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// One input or output element of an API.
    /// </summary>
    [XmlRoot("system-api-element-info")]
    public class SystemApiElementInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("type")]
        public string Type { get; set; }

        /// <summary>
        /// Each of these flags stays null when its element is absent.
        /// </summary>
        [XmlElement("is-output")]
        public bool? IsOutput { get; set; }

        [XmlElement("is-optional")]
        public bool? IsOptional { get; set; }

        [XmlElement("is-nonempty")]
        public bool? IsNonempty { get; set; }
    }
}
