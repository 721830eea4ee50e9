using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-get-root-name response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class VolumeGetRootNameResult : ApiResult {
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }
    }
}
