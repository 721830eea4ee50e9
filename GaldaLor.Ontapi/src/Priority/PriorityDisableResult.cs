using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Priority {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the priority-disable response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class PriorityDisableResult : ApiResult {

    }
}
