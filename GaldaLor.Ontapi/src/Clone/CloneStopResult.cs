using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Clone {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the clone-stop response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class CloneStopResult : ApiResult {

    }
}
