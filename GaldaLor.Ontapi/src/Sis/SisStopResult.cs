using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Sis {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the sis-stop response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class SisStopResult : ApiResult {

    }
}
