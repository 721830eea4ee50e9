using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Snapshot {
    /// <summary type="request">
    /// <para>
    /// The snapshot-delta-info API returns the changed block
    /// count between two versions of the same snapshot or
    /// between a snapshot and the active file system.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("snapshot-delta-info")]
    public class SnapshotDeltaInfo : NaApi<SnapshotDeltaInfoResult> { 
        /// <param name="snapshot1">
        /// <para>
        /// The first snapshot to use to calculate deltas.
        /// If this is the sole snapshot name provided, it
        /// will be compared against the active file system.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("snapshot1")]
        [Required]
        public string Snapshot1 { get; set; }


        /// <param name="snapshot2">
        /// <para>
        /// The second snapshot to use to calculate deltas.
        /// If provided, neither snapshot can be the active
        /// file system.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("snapshot2")]
        public string Snapshot2 { get; set; }


        /// <param name="volume">
        /// The volume in which these snapshots reside.
        /// </param>
        ///
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }



    }
}
