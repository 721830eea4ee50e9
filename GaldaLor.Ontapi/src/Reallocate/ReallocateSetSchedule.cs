/*
 * Sends reallocate-set-schedule, pairing a required path with a required schedule string that is
 * sent as given.
 */
namespace GaldaLor.Ontapi.Filer.Reallocate;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("reallocate-set-schedule")]
public class ReallocateSetSchedule : NaApi<ReallocateSetScheduleResult> {
    [XmlElement("path")]
    [Required]
    public string Path {

        get;
        set;

    }

    [XmlElement("schedule")]
    [Required]
    public string Schedule {

        get;
        set;

    }
}
