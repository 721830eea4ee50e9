using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Vfiler {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the vfiler-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class VfilerListInfoResult : ApiResult {
        [XmlArray("vfilers")]
        [XmlArrayItem("vfiler-info")]
        [Required]
        public VfilerInfo[] Vfilers { get; set; }
    }
}
