using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Sis {
    /// <summary type="request">
    /// <para>
    /// Enables deduplication on a volume (path "/vol/name").
    /// </para>
    /// </summary>
    [XmlRoot("sis-enable")]
    public class SisEnable : NaApi<SisEnableResult> {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }
    }
}
