using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Disk
{
    /// <summary>
    /// Outcome of aborting the maintenance test on one disk.
    /// </summary>
    [XmlRoot("maint-abort-status-info")]
    public class MaintAbortStatusInfo : NaSerializable
    {
        [XmlElement("disk")]
        [Required]
        public string Disk { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }
    }
}
