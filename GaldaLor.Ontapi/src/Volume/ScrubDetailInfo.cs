/*
 * Maps one scrub-detail-info element with the same name, suspended and percentage fields as
 * MediascrubDetailInfo, plus a count of blocks scrubbed.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// Parity scrub progress of one volume, plex or RAID group.
    /// </summary>
    [XmlRoot("scrub-detail-info")]
    public class ScrubDetailInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("is-suspended")]
        public bool? IsSuspended { get; set; }

        [XmlElement("percentage-complete")]
        public int? PercentageComplete { get; set; }

        /// <summary>
        /// Decimal, so counts beyond the long range still parse.
        /// </summary>
        [XmlElement("blocks-scrubbed")]
        public decimal? BlocksScrubbed { get; set; }
    }
}
