/*
 * Nested snapmirror-schedule-info item: a required destination location, an optional source
 * location and an optional error. Its time fields (days of month, days of week, hours, minutes)
 * are free-form strings that this class does not parse.
 */
namespace GaldaLor.Ontapi.Filer.Snapmirror;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("snapmirror-schedule-info")]
public class SnapmirrorScheduleInfo : NaSerializable {
    [XmlElement("days-of-month")]
    public string DaysOfMonth {

        get;
        set;

    }

    [XmlElement("days-of-week")]
    public string DaysOfWeek {

        get;
        set;

    }

    [XmlElement("destination-location")]
    [Required]
    public string DestinationLocation {

        get;
        set;

    }

    [XmlElement("hours")]
    public string Hours {

        get;
        set;

    }

    [XmlElement("max-transfer-rate")]
    public Nullable<long> MaxTransferRate {

        get;
        set {
            // Any assignment to MaxTransferRate, even null, sets MaxTransferRateSpecified.
            // XmlSerializer checks that flag to decide whether to write max-transfer-rate, and
            // nothing here resets it.
            this.MaxTransferRateSpecified = true;
            field = value;
        }

    }

    // Flag to indicate whether MaxTransferRate was set
    [XmlIgnore]
    public bool MaxTransferRateSpecified;

    [XmlElement("minutes")]
    public string Minutes {

        get;
        set;

    }

    /// <summary>
    /// Optional nested error object; it stays null when the snapmirror-error element is absent.
    /// </summary>
    [XmlElement("snapmirror-error")]
    public SnapmirrorError SnapmirrorError {

        get;
        set;

    }

    [XmlElement("source-location")]
    public string SourceLocation {

        get;
        set;

    }
}
