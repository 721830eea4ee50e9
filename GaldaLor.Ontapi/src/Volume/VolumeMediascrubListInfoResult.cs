/*
 * Reply to volume-mediascrub-list-info, holding media scrub details under the shared results root.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("results")]    public class VolumeMediascrubListInfoResult : ApiResult {
        private MediascrubDetailInfo[] MediascrubDetailsField;
        /// <summary>
        /// Required list; each mediascrub-detail-info child inside mediascrub-details becomes one
        /// MediascrubDetailInfo item.
        /// </summary>
        [XmlArray("mediascrub-details")]
        [XmlArrayItem("mediascrub-detail-info")]
        [Required]
        public MediascrubDetailInfo[] MediascrubDetails {
            get {
                return MediascrubDetailsField;
            }
            set {
                MediascrubDetailsField = value;
            }
        }
    }
}
