using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Sis {
    /// <summary type="request">
    /// <para>
    /// Starts a deduplication run on a volume; ScanAll deduplicates the data already there too.
    /// </para>
    /// </summary>
    [XmlRoot("sis-start")]
    public class SisStart : NaApi<SisStartResult> {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }

        [XmlElement("scan-all")]
        public bool? ScanAll { get; set; }
    }
}
