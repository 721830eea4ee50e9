using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Sis {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the sis-start response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SisStartResult : ApiResult {

    }
}
