using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="request">
    /// <para>
    /// Returns the SnapMirror relationships; Location narrows them to one source or destination.
    /// </para>
    /// </summary>
    [XmlRoot("snapmirror-get-status")]
    public class SnapmirrorGetStatus : NaApi<SnapmirrorGetStatusResult> {
        [XmlElement("location")]
        public string Location { get; set; }
    }
}
