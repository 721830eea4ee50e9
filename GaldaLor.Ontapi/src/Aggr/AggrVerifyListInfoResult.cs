/*
 * Reply to aggr-verify-list-info, read from the shared results root element.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Aggr {
    [XmlRoot("results")]    public class AggrVerifyListInfoResult : ApiResult {
        private GaldaLor.Ontapi.Filer.Volume.VerifyDetailInfo[] VerifyDetailsField;
        /// <summary>
        /// Each verify-detail-info child inside the verify-details wrapper becomes one array item;
        /// the item type comes from the Volume namespace, not from Aggr.
        /// </summary>
        [XmlArray("verify-details")]
        [XmlArrayItem("verify-detail-info")]
        [Required]
        public GaldaLor.Ontapi.Filer.Volume.VerifyDetailInfo[] VerifyDetails {
            get {
                return VerifyDetailsField;
            }
            set {
                VerifyDetailsField = value;
            }
        }
    }
}
