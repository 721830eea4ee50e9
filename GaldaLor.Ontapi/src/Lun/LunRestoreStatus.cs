/*
 * Queries whether a restore of the LUN at the given path is in progress. The request sends the
 * required path element, and the result returns one is-running flag.
 */
namespace GaldaLor.Ontapi.Filer.Lun {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///Reports the status of a LUN restore</summary>
    [XmlRoot("lun-restore-status")]
    public class LunRestoreStatus : NaApi<LunRestoreStatusResult> {
        
        private string PathField;
        
        /// <summary>
        ///LUN path.</summary>
        [GaldaLor.Ontapi.Validate.Required]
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
    ///Result object for lun-restore-status</summary>
    [XmlRoot("results")]
    public class LunRestoreStatusResult : ApiResult {
        
        /// <summary>
        /// The flag is nullable, so a result that lacks is-running leaves it null instead of false,
        /// and HasValue must be checked before the flag is treated as a yes or no answer.
        /// </summary>
        private Nullable<bool> IsRunningField;
        
        /// <summary>
        ///running</summary>
        [XmlElement("is-running")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<bool> IsRunning {
            get {
                return this.IsRunningField;
            }
            set {
                this.IsRunningField = value;
            }
        }
    }
}
