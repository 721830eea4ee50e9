using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Lun {
    /// <summary type="request">
    /// <para>
    /// Brings a LUN online.
    /// </para>
    /// </summary>
    [XmlRoot("lun-online")]
    public class LunOnline : NaApi<LunOnlineResult> {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }
    }
}
