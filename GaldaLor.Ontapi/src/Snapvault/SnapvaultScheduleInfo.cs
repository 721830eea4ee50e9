using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapvault
{
    /// <summary>
    /// When a schedule runs: days of the week and hours.
    /// </summary>
    [XmlRoot("snapvault-schedule-info")]
    public class SnapvaultScheduleInfo : NaSerializable
    {
        [XmlElement("days-of-week")]
        public string DaysOfWeek { get; set; }

        [XmlElement("hours-of-day")]
        public string HoursOfDay { get; set; }
    }
}
