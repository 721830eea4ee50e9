/*
 * Request body for lun-create-from-file, paired with LunCreateFromFileResult. It needs file-name
 * and path, both marked Required. Ostype is optional and is omitted when null. The space
 * reservation flag uses the Specified pattern.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Lun73 {
    [XmlRoot("lun-create-from-file")]
    public class LunCreateFromFile : NaApi<LunCreateFromFileResult> {
        private string FileNameField;
        private string OstypeField;
        private string PathField;
        private bool? SpaceReservationEnabledField;
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML; XmlSerializer uses it to decide whether
        /// space-reservation-enabled is written, and the property setter turns it on.
        /// </summary>
        [XmlIgnore()]        public bool SpaceReservationEnabledSpecified;
        [XmlElement("file-name")]
        [Required]
        public string FileName {
            get {
                return FileNameField;
            }
            set {
                FileNameField = value;
            }
        }
        /// <summary>
        /// Not Required; a null value leaves the ostype element out.
        /// </summary>
        [XmlElement("ostype")]
        public string Ostype {
            get {
                return OstypeField;
            }
            set {
                OstypeField = value;
            }
        }
        /// <summary>
        /// Required, next to file-name.
        /// </summary>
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
        [XmlElement("space-reservation-enabled")]
        public bool? SpaceReservationEnabled {
            get {
                return SpaceReservationEnabledField;
            }
            set {
                SpaceReservationEnabledField = value;
                // Any assignment counts as supplied, including null.
                SpaceReservationEnabledSpecified = true;
            }
        }
    }
}
