/*
 * Request for volume-charmap-get, naming the volume whose charmap is returned.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("volume-charmap-get")]
    public class VolumeCharmapGet : NaApi<VolumeCharmapGetResult> {
        private string VolumeField;
        /// <summary>
        /// Required; the volume name is written as the volume element.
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
