using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="request">
    /// <para>
    /// Lists the options of one aggregate.
    /// </para>
    /// </summary>
    [XmlRoot("aggr-options-list-info")]
    public class AggrOptionsListInfo : NaApi<AggrOptionsListInfoResult> {
        [XmlElement("aggregate")]
        [Required]
        public string Aggregate { get; set; }
    }
}
