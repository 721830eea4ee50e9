using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Lun {
    /// <summary type="request">
    /// <para>
    /// Returns the value of one attribute of a LUN.
    /// </para>
    /// </summary>
    [XmlRoot("lun-get-attribute")]
    public class LunGetAttribute : NaApi<LunGetAttributeResult> {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }

        [XmlElement("name")]
        [Required]
        public string Name { get; set; }
    }
}
