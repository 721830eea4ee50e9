using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the snapmirror-resume response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SnapmirrorResumeResult : ApiResult {

    }
}
