using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Lun {
    /// <summary type="request">
    /// <para>
    /// Turns the space reservation of a LUN on or off.
    /// </para>
    /// </summary>
    [XmlRoot("lun-set-space-reservation-info")]
    public class LunSetSpaceReservationInfo : NaApi<LunSetSpaceReservationInfoResult> {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }

        [XmlElement("enable")]
        [Required]
        public bool Enable { get; set; }
    }
}
