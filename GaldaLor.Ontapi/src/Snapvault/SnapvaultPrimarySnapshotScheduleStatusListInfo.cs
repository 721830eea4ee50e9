/*
 * Sends snapvault-primary-snapshot-schedule-status-list-info. Its volume-name element is optional
 * and is left out of the XML when null.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("snapvault-primary-snapshot-schedule-status-list-info")]
public class SnapvaultPrimarySnapshotScheduleStatusListInfo : NaApi<SnapvaultPrimarySnapshotScheduleStatusListInfoResult> {
    [XmlElement("volume-name")]
    public string VolumeName {

        get;
        set;

    }
}
