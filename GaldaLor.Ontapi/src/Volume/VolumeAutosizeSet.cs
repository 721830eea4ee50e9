using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// Changes the autosize settings of a volume; sizes left null stay as they are.
    /// </para>
    /// </summary>
    [XmlRoot("volume-autosize-set")]
    public class VolumeAutosizeSet : NaApi<VolumeAutosizeSetResult> {
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }

        [XmlElement("is-enabled")]
        public bool? IsEnabled { get; set; }

        [XmlElement("maximum-size")]
        public string MaximumSize { get; set; }

        [XmlElement("increment-size")]
        public string IncrementSize { get; set; }
    }
}
