/*
 * Reply to the schedule status query. Each snapvault-snapshot-schedule-status-info child of the
 * snapshot-schedule-status wrapper becomes one array element.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class SnapvaultPrimarySnapshotScheduleStatusListInfoResult : ApiResult {
    [XmlArray("snapshot-schedule-status")]
    [XmlArrayItem("snapvault-snapshot-schedule-status-info")]
    [Required]
    public SnapvaultSnapshotScheduleStatusInfo[] SnapshotScheduleStatus {

        get;
        set;

    }
}
