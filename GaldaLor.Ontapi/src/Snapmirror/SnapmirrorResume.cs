using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="request">
    /// <para>
    /// Resumes transfers to a quiesced SnapMirror destination.
    /// </para>
    /// </summary>
    [XmlRoot("snapmirror-resume")]
    public class SnapmirrorResume : NaApi<SnapmirrorResumeResult> {
        [XmlElement("destination-location")]
        [Required]
        public string DestinationLocation { get; set; }
    }
}
