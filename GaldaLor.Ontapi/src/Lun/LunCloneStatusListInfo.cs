/*
 * Requests the list of LUN clones with their status and progress, and receives the answer as an
 * array of CloneStatusInfo entries taken from the imported Lun73 namespace. The optional Path
 * narrows the listing to LUNs whose path starts with it.
 */
namespace GaldaLor.Ontapi.Filer.Lun {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using GaldaLor.Ontapi.Filer.Lun73;
    using System.Web;
    
    
    /// <summary>
    ///Returns a list of LUN clones with their status and progress</summary>
    [XmlRoot("lun-clone-status-list-info")]
    public class LunCloneStatusListInfo : NaApi<LunCloneStatusListInfoResult> {
        
        private string PathField;
        
        /// <summary>
        ///Path to prefix-match against.</summary>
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
    ///Result object for lun-clone-status-list-info</summary>
    [XmlRoot("results")]
    public class LunCloneStatusListInfoResult : ApiResult {
        
        private CloneStatusInfo[] CloneStatusField;
        
        /// <summary>
        /// Each clone-status-info child inside the clone-status wrapper becomes one entry, in
        /// document order.
        /// </summary>
        [XmlArrayItem("clone-status-info")]
        [GaldaLor.Ontapi.Validate.Required]
        [XmlArray("clone-status")]
        public CloneStatusInfo[] CloneStatus {
            get {
                return this.CloneStatusField;
            }
            set {
                this.CloneStatusField = value;
            }
        }
    }
}
