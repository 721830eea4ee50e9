using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.SystemApi {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the system-get-ontapi-version response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SystemGetOntapiVersionResult : ApiResult {
        [XmlElement("major-version")]
        [Required]
        public int MajorVersion { get; set; }

        [XmlElement("minor-version")]
        [Required]
        public int MinorVersion { get; set; }
    }
}
