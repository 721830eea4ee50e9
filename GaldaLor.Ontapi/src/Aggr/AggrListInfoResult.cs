using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the aggr-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class AggrListInfoResult : ApiResult {
        [XmlArray("aggregates")]
        [XmlArrayItem("aggr-info")]
        [Required]
        public AggrInfo[] Aggregates { get; set; }
    }
}
