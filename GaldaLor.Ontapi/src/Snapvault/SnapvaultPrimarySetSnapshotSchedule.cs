/*
 * Request for snapvault-primary-set-snapshot-schedule, which sends one schedule object and is
 * paired with an empty result type.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Snapvault {
    [XmlRoot("snapvault-primary-set-snapshot-schedule")]
    public class SnapvaultPrimarySetSnapshotSchedule : NaApi<SnapvaultPrimarySetSnapshotScheduleResult> {
        private SnapvaultPrimarySnapshotScheduleInfo SnapshotScheduleField;
        /// <summary>
        /// A single nested snapshot-schedule element, serialized from a
        /// SnapvaultPrimarySnapshotScheduleInfo object; it is marked Required.
        /// </summary>
        [XmlElement("snapshot-schedule")]
        [Required]
        public SnapvaultPrimarySnapshotScheduleInfo SnapshotSchedule {
            get {
                return SnapshotScheduleField;
            }
            set {
                SnapshotScheduleField = value;
            }
        }
    }
}
