/*
 * Maps one schedule-status element: the volume and schedule names, both marked required, identify
 * the schedule, and Status carries its state as free text.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapvault
{
    /// <summary>
    /// State of one snapshot schedule.
    /// </summary>
    [XmlRoot("snapvault-snapshot-schedule-status-info")]
    public class SnapvaultSnapshotScheduleStatusInfo : NaSerializable
    {
        [XmlElement("volume-name")]
        [Required]
        public string VolumeName { get; set; }

        [XmlElement("schedule-name")]
        [Required]
        public string ScheduleName { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }
    }
}
