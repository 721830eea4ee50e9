/*
 * Maps one snapshot-reserve-detail-info element that gives a volume's reserve both as a percentage
 * of space and as a block count.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snapshot
{
    /// <summary>
    /// Snapshot reserve of one volume.
    /// </summary>
    [XmlRoot("snapshot-reserve-detail-info")]
    public class SnapshotReserveDetailInfo : NaSerializable
    {
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }

        [XmlElement("percentage-of-space-reserved")]
        public int? PercentageOfSpaceReserved { get; set; }

        /// <summary>
        /// Decimal rather than long, so block counts above the long range still parse.
        /// </summary>
        [XmlElement("blocks-reserved")]
        public decimal? BlocksReserved { get; set; }
    }
}
