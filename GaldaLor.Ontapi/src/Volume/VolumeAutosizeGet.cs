using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// Returns the autosize settings of a volume.
    /// </para>
    /// </summary>
    [XmlRoot("volume-autosize-get")]
    public class VolumeAutosizeGet : NaApi<VolumeAutosizeGetResult> {
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }
    }
}
