using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="request">
    /// <para>
    /// Lists the aggregates; Aggregate narrows the list to one.
    /// </para>
    /// </summary>
    [XmlRoot("aggr-list-info")]
    public class AggrListInfo : NaApi<AggrListInfoResult> {
        [XmlElement("aggregate")]
        public string Aggregate { get; set; }

        [XmlElement("verbose")]
        public bool? Verbose { get; set; }
    }
}
