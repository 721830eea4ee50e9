/*
 * Maps one snapmirror-status-info XML element to a plain data object for XmlSerializer, holding a
 * relationship's source and destination, state, status, lag, and details of the current and last
 * transfer. Most members carry the Required attribute from the validation namespace;
 * base-snapshot, current-transfer-error, current-transfer-type and last-transfer-type do not.
 */
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Snapmirror {
    /// <summary type="complexType">
    /// <para>
    /// Status description of a single SnapMirror relationship.
    /// DEPRECATED:  replaced by SnapmirrorGetMonitorStatusInfo.
    /// </para>
    /// </summary>
    [XmlRoot("snapmirror-status-info")]
    public class SnapmirrorStatusInfo : NaSerializable {

        #region Instance Data
        /// <summary>
        /// Unlike most members here, this one is optional and has no Required attribute.
        /// </summary>
        [XmlElement("base-snapshot")]
        public string BaseSnapshot { get; set; }


        [Required]
        [XmlElement("contents")]
        public string Contents { get; set; }


        [XmlElement("current-transfer-error")]
        public string CurrentTransferError { get; set; }


        [XmlElement("current-transfer-type")]
        public string CurrentTransferType { get; set; }


        [Required]
        [XmlElement("destination-location")]
        public string DestinationLocation { get; set; }


        /// <summary>
        /// Numeric members are nullable, so an element absent from the response leaves null rather
        /// than zero.
        /// </summary>
        [XmlElement("lag-time")]
        [Required]
        public long? LagTime { get; set; }


        [Required]
        [XmlElement("last-transfer-duration")]
        public long? LastTransferDuration { get; set; }


        [Required]
        [XmlElement("last-transfer-from")]
        public string LastTransferFrom { get; set; }


        [Required]
        [XmlElement("last-transfer-size")]
        public long? LastTransferSize { get; set; }


        [XmlElement("last-transfer-type")]
        public string LastTransferType { get; set; }


        [Required]
        [XmlElement("mirror-timestamp")]
        public long? MirrorTimestamp { get; set; }


        [XmlElement("source-location")]
        [Required]
        public string SourceLocation { get; set; }


        /// <summary>
        /// State and status are kept as raw strings; no set of allowed values is enforced in this
        /// class.
        /// </summary>
        [Required]
        [XmlElement("state")]
        public string State { get; set; }


        [Required]
        [XmlElement("status")]
        public string Status { get; set; }


        [XmlElement("transfer-progress")]
        [Required]
        public long? TransferProgress { get; set; }

        #endregion
    }
}
