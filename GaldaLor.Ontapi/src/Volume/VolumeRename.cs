/*
 * Request for volume-rename, carrying the current volume name and the new one; both are Required
 * and the call is paired with an empty result.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("volume-rename")]
    public class VolumeRename : NaApi<VolumeRenameResult> {
        private string NewVolumeNameField;
        private string VolumeField;
        /// <summary>
        /// The name to assign. The class does not compare it with volume, so equal values are sent
        /// unchanged.
        /// </summary>
        [XmlElement("new-volume-name")]
        [Required]
        public string NewVolumeName {
            get {
                return NewVolumeNameField;
            }
            set {
                NewVolumeNameField = value;
            }
        }
        /// <summary>
        /// The existing volume, read from the volume element.
        /// </summary>
        [XmlElement("volume")]
        [Required]
        public string Volume {
            get {
                return VolumeField;
            }
            set {
                VolumeField = value;
            }
        }
    }
}
