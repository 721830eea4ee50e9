using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the aggr-options-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class AggrOptionsListInfoResult : ApiResult {
        [XmlArray("options")]
        [XmlArrayItem("aggr-option-info")]
        [Required]
        public AggrOptionInfo[] Options { get; set; }
    }
}
