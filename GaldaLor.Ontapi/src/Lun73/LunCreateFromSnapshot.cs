/*
 * Request body for lun-create-from-snapshot, paired with LunCreateFromSnapshotResult. Path and
 * snapshot-lun-path are marked Required. Type is optional and is omitted when null. The space
 * reservation flag is sent only once the property has been set.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Lun73 {
    [XmlRoot("lun-create-from-snapshot")]
    public class LunCreateFromSnapshot : NaApi<LunCreateFromSnapshotResult> {
        private string PathField;
        private string SnapshotLunPathField;
        private bool? SpaceReservationEnabledField;
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML; XmlSerializer uses it to decide whether
        /// space-reservation-enabled is written.
        /// </summary>
        [XmlIgnore()]        public bool SpaceReservationEnabledSpecified;
        private string TypeField;
        [XmlElement("path")]
        [Required]
        public string Path {
            get {
                return PathField;
            }
            set {
                PathField = value;
            }
        }
        /// <summary>
        /// Required; it is a second path element next to path.
        /// </summary>
        [XmlElement("snapshot-lun-path")]
        [Required]
        public string SnapshotLunPath {
            get {
                return SnapshotLunPathField;
            }
            set {
                SnapshotLunPathField = value;
            }
        }
        [XmlElement("space-reservation-enabled")]
        public bool? SpaceReservationEnabled {
            get {
                return SpaceReservationEnabledField;
            }
            set {
                SpaceReservationEnabledField = value;
                // Any assignment, null included, makes space-reservation-enabled part of the
                // request.
                SpaceReservationEnabledSpecified = true;
            }
        }
        /// <summary>
        /// Optional, with no validation marks; a null value leaves the type element out.
        /// </summary>
        [XmlElement("type")]
        public string Type {
            get {
                return TypeField;
            }
            set {
                TypeField = value;
            }
        }
    }
}
