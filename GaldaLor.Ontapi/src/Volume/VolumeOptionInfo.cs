using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// One option of a volume.
    /// </summary>
    [XmlRoot("volume-option-info")]
    public class VolumeOptionInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// The value stays the string sent, whatever the option's type, and may be null.
        /// </summary>
        [XmlElement("value")]
        public string Value { get; set; }
    }
}
