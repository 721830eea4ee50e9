using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-size response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class VolumeSizeResult : ApiResult {
        [XmlElement("volume-size")]
        [Required]
        public string VolumeSize { get; set; }
    }
}
