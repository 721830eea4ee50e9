using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Sis {
    /// <summary type="request">
    /// <para>
    /// Disables deduplication on a volume (path "/vol/name").
    /// </para>
    /// </summary>
    [XmlRoot("sis-disable")]
    public class SisDisable : NaApi<SisDisableResult> {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }
    }
}
