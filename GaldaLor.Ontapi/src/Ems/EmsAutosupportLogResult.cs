using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ems {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the ems-autosupport-log response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class EmsAutosupportLogResult : ApiResult {

    }
}
