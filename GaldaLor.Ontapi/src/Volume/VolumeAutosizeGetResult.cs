using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-autosize-get response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class VolumeAutosizeGetResult : ApiResult {
        [XmlElement("is-enabled")]
        public bool? IsEnabled { get; set; }

        [XmlElement("maximum-size")]
        public string MaximumSize { get; set; }

        [XmlElement("increment-size")]
        public string IncrementSize { get; set; }
    }
}
