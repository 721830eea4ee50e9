namespace GaldaLor.Ontapi.Filer.Lun {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API resets the statistics of the LUN path specified if supported, if none is specified reset for all LUN paths is requested from the filer</summary>
    [XmlRoot("lun-reset-stats")]
    public class LunResetStats : NaApi<LunResetStatsResult> {
        
        /// <summary>
        /// Optional with no Specified flag. Leaving it null resets the statistics of every LUN path
        /// rather than one.
        /// </summary>
        private string PathField;
        
        /// <summary>
        ///LUN path.</summary>
        [XmlElement("path")]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
    }
    /// <summary>
    ///Result object for lun-reset-stats</summary>
    [XmlRoot("results")]
    public class LunResetStatsResult : ApiResult {
    }
}
