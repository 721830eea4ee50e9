/*
 * Maps one snapvault-primary-snapshot-schedule-info element keyed by volume and schedule name,
 * with an optional retention count and a nested SnapvaultScheduleInfo holding days and hours.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapvault
{
    /// <summary>
    /// A snapshot schedule on the primary.
    /// </summary>
    [XmlRoot("snapvault-primary-snapshot-schedule-info")]
    public class SnapvaultPrimarySnapshotScheduleInfo : NaSerializable
    {
        [XmlElement("volume-name")]
        [Required]
        public string VolumeName { get; set; }

        [XmlElement("schedule-name")]
        [Required]
        public string ScheduleName { get; set; }

        private int? RetentionCountField;
        [XmlElement("retention-count")]
        [Range(1, 251)]
        public int? RetentionCount
        {
            get { return RetentionCountField; }
            // Setting the value raises RetentionCountSpecified so the element is written; a value
            // such as 0 or 252 lies outside the declared Range(1, 251).
            set { RetentionCountField = value; RetentionCountSpecified = true; }
        }
        [XmlIgnore]
        public bool RetentionCountSpecified;

        [XmlElement("schedule")]
        public SnapvaultScheduleInfo Schedule { get; set; }
    }
}
