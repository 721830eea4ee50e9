/*
 * Maps one volume-info element: identity fields (name, uuid, type, state), the containing
 * aggregate and owning vfiler, space and file counts, health flags, and a nested Sis block holding
 * deduplication state. Only Name is marked required, and every other member stays null when the
 * reply leaves its element out.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// One volume as volume-list-info reports it.
    /// </summary>
    [XmlRoot("volume-info")]
    public class VolumeInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("uuid")]
        public string Uuid { get; set; }

        [XmlElement("type")]
        public string Type { get; set; }

        [XmlElement("state")]
        public string State { get; set; }

        [XmlElement("containing-aggregate")]
        public string ContainingAggregate { get; set; }

        [XmlElement("owning-vfiler")]
        public string OwningVfiler { get; set; }

        /// <summary>
        /// Sizes and file counts are decimal, so values above the long range still parse;
        /// percentage-used is a separate int and is not computed from them here.
        /// </summary>
        [XmlElement("size-total")]
        public decimal? SizeTotal { get; set; }

        [XmlElement("size-used")]
        public decimal? SizeUsed { get; set; }

        [XmlElement("size-available")]
        public decimal? SizeAvailable { get; set; }

        [XmlElement("percentage-used")]
        public int? PercentageUsed { get; set; }

        [XmlElement("files-total")]
        public decimal? FilesTotal { get; set; }

        [XmlElement("files-used")]
        public decimal? FilesUsed { get; set; }

        [XmlElement("quota-init")]
        public int? QuotaInit { get; set; }

        [XmlElement("is-inconsistent")]
        public bool? IsInconsistent { get; set; }

        [XmlElement("is-unrecoverable")]
        public bool? IsUnrecoverable { get; set; }

        [XmlElement("sis")]
        public Sis Sis { get; set; }
    }
}
