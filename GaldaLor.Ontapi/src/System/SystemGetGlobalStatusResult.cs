using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.SystemApi {
    /// <summary type="response">
    /// <para>
    /// GlobalStatus is one of "other", "unknown", "ok", "non-critical", "critical", "non-recoverable".
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SystemGetGlobalStatusResult : ApiResult {
        [XmlElement("global-status")]
        [Required]
        public string GlobalStatus { get; set; }

        [XmlElement("global-status-message")]
        public string GlobalStatusMessage { get; set; }
    }
}
