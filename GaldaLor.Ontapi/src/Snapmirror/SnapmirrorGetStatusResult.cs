using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the snapmirror-get-status response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SnapmirrorGetStatusResult : ApiResult {
        [XmlElement("is-available")]
        public bool? IsAvailable { get; set; }

        [XmlArray("snapmirror-status")]
        [XmlArrayItem("snapmirror-status-info")]
        public SnapmirrorStatusInfo[] SnapmirrorStatus { get; set; }
    }
}
