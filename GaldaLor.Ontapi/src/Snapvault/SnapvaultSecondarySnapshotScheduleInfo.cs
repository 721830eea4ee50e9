/*
 * Nested snapvault-secondary-snapshot-schedule-info item. It holds a required auto-update flag,
 * retention count, schedule name and volume name, plus an optional nested schedule object.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("snapvault-secondary-snapshot-schedule-info")]
public class SnapvaultSecondarySnapshotScheduleInfo : NaSerializable {
    [XmlElement("is-auto-update")]
    [Required]
    public Nullable<bool> IsAutoUpdate {

        get;
        set;

    }

    /// <summary>
    /// RetentionCount is marked Range 0 to 254. Like IsAutoUpdate, it has no Specified flag.
    /// </summary>
    [XmlElement("retention-count")]
    [Range(0, 254)]
    [Required]
    public Nullable<int> RetentionCount {

        get;
        set;

    }

    /// <summary>
    /// Schedule is the only optional member; it stays null when the schedule element is absent.
    /// </summary>
    [XmlElement("schedule")]
    public SnapvaultScheduleInfo Schedule {

        get;
        set;

    }

    [XmlElement("schedule-name")]
    [Required]
    public string ScheduleName {

        get;
        set;

    }

    [XmlElement("volume-name")]
    [Required]
    public string VolumeName {

        get;
        set;

    }
}
