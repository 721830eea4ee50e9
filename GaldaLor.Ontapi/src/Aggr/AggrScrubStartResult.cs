using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the aggr-scrub-start response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class AggrScrubStartResult : ApiResult {

    }
}
