/*
 * Holds one FCP adapter's traffic counters from an fcp-adapter-stats-info element.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
    /// <summary>
    /// Traffic counters of one FCP adapter.
    /// </summary>
    [XmlRoot("fcp-adapter-stats-info")]
    public class FcpAdapterStatsInfo : NaSerializable
    {
        /// <summary>
        /// Required key that links this record to FcpConfigAdapterInfo.Adapter.
        /// </summary>
        [XmlElement("adapter")]
        [Required]
        public string Adapter { get; set; }

        /// <summary>
        /// Counters are decimal? and stay null when not reported.
        /// </summary>
        [XmlElement("read-ops")]
        public decimal? ReadOps { get; set; }

        [XmlElement("write-ops")]
        public decimal? WriteOps { get; set; }

        [XmlElement("other-ops")]
        public decimal? OtherOps { get; set; }

        [XmlElement("bytes-in")]
        public decimal? BytesIn { get; set; }

        [XmlElement("bytes-out")]
        public decimal? BytesOut { get; set; }

        /// <summary>
        /// A count of link breaks, not a byte value.
        /// </summary>
        [XmlElement("link-breaks")]
        public decimal? LinkBreaks { get; set; }
    }
}
