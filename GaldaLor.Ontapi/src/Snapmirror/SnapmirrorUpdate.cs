using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="request">
    /// <para>
    /// Starts an update transfer to a SnapMirror destination.
    /// </para>
    /// </summary>
    [XmlRoot("snapmirror-update")]
    public class SnapmirrorUpdate : NaApi<SnapmirrorUpdateResult> {
        [XmlElement("destination-location")]
        [Required]
        public string DestinationLocation { get; set; }

        [XmlElement("source-location")]
        public string SourceLocation { get; set; }
    }
}
