using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Test {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the test-iter-end response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class TestIterEndResult : ApiResult {

    }
}
