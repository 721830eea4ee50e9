using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-options-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class VolumeOptionsListInfoResult : ApiResult {
        [XmlArray("options")]
        [XmlArrayItem("volume-option-info")]
        [Required]
        public VolumeOptionInfo[] Options { get; set; }
    }
}
