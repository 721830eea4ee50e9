using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Snapshot {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the snapshot-delta-info response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class SnapshotDeltaInfoResult : ApiResult {
        /// <param name="consumed_size">
        /// Number of bytes on disk consumed between snapshot1
        /// and snapshot2 (in bytes).
        /// </param>
        ///
        [Required]
        [XmlElement("consumed-size")]
        public long? ConsumedSize { get; set; }


        /// <param name="elapsed_time">
        /// <para>
        /// Number of seconds required to calculate the change.
        /// API will fail if this value exceeds the value
        /// passed in the &lt;api-process-timeout&gt; element.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("elapsed-time")]
        [Required]
        public long? ElapsedTime { get; set; }



    }
}
