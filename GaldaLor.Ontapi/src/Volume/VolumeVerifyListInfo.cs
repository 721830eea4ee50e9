using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Volume {
    /// <summary type="request">
    /// <para>
    /// The volume-verify-list-info API returns information for
    /// volume verify on a volume.
    /// DEPRECATED: in Data ONTAP 9.0 and later versions. Use
    /// system-node-run instead.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("volume-verify-list-info")]
    public class VolumeVerifyListInfo : NaApi<VolumeVerifyListInfoResult> { 
        /// <param name="volume">
        /// This parameter controls for which volumes the volume verify
        /// results will be displayed. If unspecified, will return
        /// information for all volumes.
        /// </param>
        ///
        [XmlElement("volume")]
        public string Volume { get; set; }



    }
}
