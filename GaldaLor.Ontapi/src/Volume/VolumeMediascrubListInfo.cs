/*
 * Request for volume-mediascrub-list-info, with an optional volume name.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("volume-mediascrub-list-info")]
    public class VolumeMediascrubListInfo : NaApi<VolumeMediascrubListInfoResult> {
        private string VolumeField;
        /// <summary>
        /// Not Required; if it is null, the volume element is omitted from the request.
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
