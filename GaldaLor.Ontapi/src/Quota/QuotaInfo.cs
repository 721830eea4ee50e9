/*
 * Binds one quota-info item of QuotaReportResult.Quotas. Every field is kept as a string, so usage
 * and limit text arrives unparsed and callers must convert it themselves.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Quota
{
    /// <summary>
    /// One line of a quota report; the limits are text and may be "-" for no limit.
    /// </summary>
    [XmlRoot("quota-info")]
    public class QuotaInfo : NaSerializable
    {
        [XmlElement("quota-type")]
        public string QuotaType { get; set; }

        [XmlElement("quota-target")]
        public string QuotaTarget { get; set; }

        [XmlElement("volume")]
        public string Volume { get; set; }

        [XmlElement("qtree")]
        public string Qtree { get; set; }

        /// <summary>
        /// These are strings rather than numbers because a long property would make deserialization
        /// fail on non-numeric text such as the no-limit marker. Compare the values as numbers only
        /// after checking for that marker.
        /// </summary>
        [XmlElement("disk-used")]
        public string DiskUsed { get; set; }

        [XmlElement("disk-limit")]
        public string DiskLimit { get; set; }

        [XmlElement("soft-disk-limit")]
        public string SoftDiskLimit { get; set; }

        [XmlElement("threshold")]
        public string Threshold { get; set; }

        [XmlElement("files-used")]
        public string FilesUsed { get; set; }

        [XmlElement("file-limit")]
        public string FileLimit { get; set; }

        [XmlElement("soft-file-limit")]
        public string SoftFileLimit { get; set; }
    }
}
