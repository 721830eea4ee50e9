using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the snapmirror-update response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SnapmirrorUpdateResult : ApiResult {

    }
}
