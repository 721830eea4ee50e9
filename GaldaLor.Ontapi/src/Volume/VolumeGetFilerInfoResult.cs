/*
 * Reply to volume-get-filer-info, describing the volume-related capabilities of the system. It
 * mixes two lists, four strings and one bounded int, and every member is marked Required. Checksum
 * types and disk types come back as single strings, not as lists. Any splitting of those strings
 * is left to the caller.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("results")]    public class VolumeGetFilerInfoResult : ApiResult {
        private RaidtypeInfo[] AllowedRaidtypesField;
        private string ChecksumTypesField;
        private string DefaultRaidtypeField;
        private string DiskTypesField;
        private RaidgroupSizeInfo[] RaidgroupSizeField;
        private string RootVolumeField;
        private global::System.Nullable<int> SnapshotsMaxField;
        /// <summary>
        /// Each raidtype-info child inside allowed-raidtypes becomes one RaidtypeInfo item.
        /// </summary>
        [XmlArray("allowed-raidtypes")]
        [XmlArrayItem("raidtype-info")]
        [Required]
        public RaidtypeInfo[] AllowedRaidtypes {
            get {
                return AllowedRaidtypesField;
            }
            set {
                AllowedRaidtypesField = value;
            }
        }
        /// <summary>
        /// One raw string; this class does not split it into separate types.
        /// </summary>
        [XmlElement("checksum-types")]
        [Required]
        public string ChecksumTypes {
            get {
                return ChecksumTypesField;
            }
            set {
                ChecksumTypesField = value;
            }
        }
        /// <summary>
        /// A single string, separate from the allowed-raidtypes list; the code does not check that
        /// it appears in that list.
        /// </summary>
        [XmlElement("default-raidtype")]
        [Required]
        public string DefaultRaidtype {
            get {
                return DefaultRaidtypeField;
            }
            set {
                DefaultRaidtypeField = value;
            }
        }
        /// <summary>
        /// One raw string, like checksum-types.
        /// </summary>
        [XmlElement("disk-types")]
        [Required]
        public string DiskTypes {
            get {
                return DiskTypesField;
            }
            set {
                DiskTypesField = value;
            }
        }
        /// <summary>
        /// The wrapper is raidgroup-size and each child is raidgroup-size-info. The property name
        /// is singular, but it holds an array.
        /// </summary>
        [XmlArray("raidgroup-size")]
        [XmlArrayItem("raidgroup-size-info")]
        [Required]
        public RaidgroupSizeInfo[] RaidgroupSize {
            get {
                return RaidgroupSizeField;
            }
            set {
                RaidgroupSizeField = value;
            }
        }
        /// <summary>
        /// The name of the root volume, read as plain text.
        /// </summary>
        [XmlElement("root-volume")]
        [Required]
        public string RootVolume {
            get {
                return RootVolumeField;
            }
            set {
                RootVolumeField = value;
            }
        }
        [XmlElement("snapshots-max")]
        [Required]
        [Range(0L, 2147483647L)]
        public global::System.Nullable<int> SnapshotsMax {
            get {
                return SnapshotsMaxField;
            }
            set {
                SnapshotsMaxField = value;
            }
        }
    }
}
