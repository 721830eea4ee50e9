using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class VolumeListInfoResult : ApiResult {
        [XmlArray("volumes")]
        [XmlArrayItem("volume-info")]
        [Required]
        public VolumeInfo[] Volumes { get; set; }
    }
}
