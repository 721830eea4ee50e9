using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Cf {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the cf-status response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class CfStatusResult : ApiResult {
        [XmlElement("is-enabled")]
        public bool? IsEnabled { get; set; }

        [XmlElement("is-interconnect-up")]
        public bool? IsInterconnectUp { get; set; }

        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("partner")]
        public string Partner { get; set; }
    }
}
