using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Lun {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the lun-get-attribute response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class LunGetAttributeResult : ApiResult {
        [XmlElement("value")]
        public string Value { get; set; }
    }
}
