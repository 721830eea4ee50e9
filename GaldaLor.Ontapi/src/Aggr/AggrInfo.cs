/*
 * Holds one aggregate's record from an aggr-info element; AggrListInfoResult carries an array of
 * these. Each property maps one child element by name, and any element the reply leaves out keeps
 * its default, null.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Aggr
{
    /// <summary>
    /// One aggregate as aggr-list-info reports it.
    /// </summary>
    [XmlRoot("aggr-info")]
    public class AggrInfo : NaSerializable
    {
        /// <summary>
        /// Name is the only member marked Required, so it is the one field a caller can count on to
        /// tell aggregates apart.
        /// </summary>
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("uuid")]
        public string Uuid { get; set; }

        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("raid-status")]
        public string RaidStatus { get; set; }

        [XmlElement("mirror-status")]
        public string MirrorStatus { get; set; }

        [XmlElement("block-type")]
        public string BlockType { get; set; }

        /// <summary>
        /// Sizes are decimal? with no unit conversion here; they stay null when the reply does not
        /// report them.
        /// </summary>
        [XmlElement("size-total")]
        public decimal? SizeTotal { get; set; }

        [XmlElement("size-used")]
        public decimal? SizeUsed { get; set; }

        [XmlElement("size-available")]
        public decimal? SizeAvailable { get; set; }

        /// <summary>
        /// A whole percentage reported by the controller, not worked out from SizeUsed and
        /// SizeTotal.
        /// </summary>
        [XmlElement("size-percentage-used")]
        public int? SizePercentageUsed { get; set; }

        [XmlElement("disk-count")]
        public long? DiskCount { get; set; }

        [XmlElement("plex-count")]
        public long? PlexCount { get; set; }

        [XmlElement("volume-count")]
        public long? VolumeCount { get; set; }

        [XmlElement("is-inconsistent")]
        public bool? IsInconsistent { get; set; }
    }
}
