using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// Returns the size of a volume, or sets it when NewSize is given ("+Nk" grows, "-Nk" shrinks, "Nk" sets; k, m, g, t units).
    /// </para>
    /// </summary>
    [XmlRoot("volume-size")]
    public class VolumeSize : NaApi<VolumeSizeResult> {
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }

        [XmlElement("new-size")]
        public string NewSize { get; set; }
    }
}
