using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// Brings a volume online.
    /// </para>
    /// </summary>
    [XmlRoot("volume-online")]
    public class VolumeOnline : NaApi<VolumeOnlineResult> {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }
    }
}
