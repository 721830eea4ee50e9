using System;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-wafl-info response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class VolumeWaflInfoResult : ApiResult {
        /// <param name="checksum_types">
        /// <para>
        /// This element identifies the set of
        /// checksum types that may be supported
        /// by this volume.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [Required]
        [XmlElement("checksum-types")]
        public string ChecksumTypes { get; set; }


        /// <param name="disk_types">
        /// <para>
        /// This element identifies the set of
        /// disk types that the volume may be
        /// built out of.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [Required]
        [XmlElement("disk-types")]
        public string DiskTypes { get; set; }


        /// <param name="root_volume">
        /// <para>
        /// Returned.  True if this volume is the root
        /// volume for this WAFL system.  The root volume
        /// contains administrative information that does
        /// not belong in user space.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("root-volume")]
        [Required]
        public string RootVolume { get; set; }


        /// <param name="snapshots_max">
        /// Maximum number of snapshots allowed on this volume.
        /// </param>
        ///
        [Range(0, 2147483647)]
        [Required]
        [XmlElement("snapshots-max")]
        public int? SnapshotsMax { get; set; }

    }
}
