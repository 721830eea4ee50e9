/*
 * Request for volume-verify-resume, with an optional volume name.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("volume-verify-resume")]
    public class VolumeVerifyResume : NaApi<VolumeVerifyResumeResult> {
        private string VolumeField;
        /// <summary>
        /// Not Required; if it is null, the volume element is left out of the request.
        /// </summary>
        [XmlElement("volume")]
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
