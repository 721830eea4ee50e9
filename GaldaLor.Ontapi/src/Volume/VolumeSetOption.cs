using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// Sets one option of a volume.
    /// </para>
    /// </summary>
    [XmlRoot("volume-set-option")]
    public class VolumeSetOption : NaApi<VolumeSetOptionResult> {
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }

        [XmlElement("option-name")]
        [Required]
        public string OptionName { get; set; }

        /// <summary>
        /// All three are required. The value goes as a string, so any type conversion is the
        /// caller's.
        /// </summary>
        [XmlElement("option-value")]
        [Required]
        public string OptionValue { get; set; }
    }
}
