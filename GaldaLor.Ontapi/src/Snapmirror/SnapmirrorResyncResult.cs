using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the snapmirror-resync response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SnapmirrorResyncResult : ApiResult {

    }
}
