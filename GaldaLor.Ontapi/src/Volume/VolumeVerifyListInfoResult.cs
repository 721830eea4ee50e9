using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the volume-verify-list-info
    /// response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class VolumeVerifyListInfoResult : ApiResult {
        /// <param name="verify_details">
        /// <para>
        /// This parameter provides information
        /// about volume verify.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlArray("verify-details")]
        [XmlArrayItem("verify-detail-info")]
        [Required]
        public VerifyDetailInfo[] VerifyDetails { get; set; }



    }
}
