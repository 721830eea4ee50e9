/*
 * Holds one disk's record from a disk-detail-info element. Strings keep the reply's text as is;
 * sizes are decimal? and state flags are bool?, and each stays null when the element is missing.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Disk
{
    /// <summary>
    /// One disk of the controller as disk-list-info reports it.
    /// </summary>
    [XmlRoot("disk-detail-info")]
    public class DiskDetailInfo : NaSerializable
    {
        /// <summary>
        /// The only member marked Required, and so the one identifier a caller can rely on being
        /// present.
        /// </summary>
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("secondary-name")]
        public string SecondaryName { get; set; }

        [XmlElement("disk-uid")]
        public string DiskUid { get; set; }

        [XmlElement("disk-type")]
        public string DiskType { get; set; }

        /// <summary>
        /// The aggregate that holds the disk, if any; it can be matched against AggrInfo.Name.
        /// </summary>
        [XmlElement("aggregate")]
        public string Aggregate { get; set; }

        [XmlElement("raid-state")]
        public string RaidState { get; set; }

        [XmlElement("raid-type")]
        public string RaidType { get; set; }

        [XmlElement("serial-number")]
        public string SerialNumber { get; set; }

        [XmlElement("disk-model")]
        public string DiskModel { get; set; }

        [XmlElement("pool")]
        public string Pool { get; set; }

        [XmlElement("bay")]
        public string Bay { get; set; }

        [XmlElement("shelf")]
        public string Shelf { get; set; }

        /// <summary>
        /// The owning controller as reported; DiskSanownListInfo is the separate request for
        /// listing ownership.
        /// </summary>
        [XmlElement("owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Raw sizes with no unit conversion here.
        /// </summary>
        [XmlElement("physical-space")]
        public decimal? PhysicalSpace { get; set; }

        [XmlElement("used-space")]
        public decimal? UsedSpace { get; set; }

        /// <summary>
        /// Null means the reply left the flag out, which is not the same as false.
        /// </summary>
        [XmlElement("is-offline")]
        public bool? IsOffline { get; set; }

        [XmlElement("is-prefailed")]
        public bool? IsPrefailed { get; set; }

        [XmlElement("is-replacing")]
        public bool? IsReplacing { get; set; }

        [XmlElement("is-zeroed")]
        public bool? IsZeroed { get; set; }
    }
}
