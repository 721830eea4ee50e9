using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="request">
    /// <para>
    /// Re-establishes a broken SnapMirror relationship from its destination.
    /// </para>
    /// </summary>
    [XmlRoot("snapmirror-resync")]
    public class SnapmirrorResync : NaApi<SnapmirrorResyncResult> {
        [XmlElement("destination-location")]
        [Required]
        public string DestinationLocation { get; set; }

        [XmlElement("source-location")]
        public string SourceLocation { get; set; }
    }
}
