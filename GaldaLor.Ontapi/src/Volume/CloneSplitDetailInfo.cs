/*
 * Maps a clone-split-detail-info XML element to a clone split's name and progress counters for
 * blocks and inodes, all marked Required.
 */
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="complexType">
    /// <para>
    /// Information about the clone split operation.
    /// </para>
    /// </summary>
    [XmlRoot("clone-split-detail-info")]
    public class CloneSplitDetailInfo : NaSerializable {

        #region Instance Data
        /// <summary>
        /// Counters are nullable longs, so a missing element leaves null instead of zero.
        /// </summary>
        [XmlElement("blocks-scanned")]
        [Required]
        public long? BlocksScanned { get; set; }


        [Required]
        [XmlElement("blocks-updated")]
        public long? BlocksUpdated { get; set; }


        /// <summary>
        /// Kept as received; it is not derived here from inodes-processed and inodes-total.
        /// </summary>
        [Required]
        [XmlElement("inode-percentage-complete")]
        public long? InodePercentageComplete { get; set; }


        [XmlElement("inodes-processed")]
        [Required]
        public long? InodesProcessed { get; set; }


        [XmlElement("inodes-total")]
        [Required]
        public long? InodesTotal { get; set; }


        [Required]
        [XmlElement("name")]
        public string Name { get; set; }

        #endregion
    }
}
