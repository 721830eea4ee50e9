/*
 * Serializes to an ems-autosupport-log request. The NaApi type argument ties it to
 * EmsAutosupportLogResult, which adds no payload, so the caller checks success through ApiResult.
 */
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ems {
    /// <summary type="request">
    /// <para>
    /// Writes a message to the controller's event log and, when asked, to autosupport.
    /// </para>
    /// </summary>
    [XmlRoot("ems-autosupport-log")]
    public class EmsAutosupportLog : NaApi<EmsAutosupportLogResult> {
        [XmlElement("app-version")]
        [Required]
        public string AppVersion { get; set; }

        /// <summary>
        /// The only member not marked Required; per the summary, it decides whether the message
        /// also goes to autosupport.
        /// </summary>
        [XmlElement("auto-support")]
        public bool? AutoSupport { get; set; }

        [XmlElement("category")]
        [Required]
        public string Category { get; set; }

        [XmlElement("computer-name")]
        [Required]
        public string ComputerName { get; set; }

        [XmlElement("event-description")]
        [Required]
        public string EventDescription { get; set; }

        /// <summary>
        /// Kept nullable, so an unset value stays null instead of defaulting to 0.
        /// </summary>
        [XmlElement("event-id")]
        [Required]
        public int? EventId { get; set; }

        [XmlElement("event-source")]
        [Required]
        public string EventSource { get; set; }

        /// <summary>
        /// Nullable for the same reason as EventId.
        /// </summary>
        [XmlElement("log-level")]
        [Required]
        public int? LogLevel { get; set; }
    }
}
