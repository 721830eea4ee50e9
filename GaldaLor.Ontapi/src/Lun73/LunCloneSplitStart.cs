namespace GaldaLor.Ontapi.Filer.Lun73 {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///Deprecated.  Starts a LUN clone split operation.</summary>
    [XmlRoot("lun-clone-split-start")]
    public class LunCloneSplitStart : NaApi<LunCloneSplitStartResult> {
        
        /// <summary>
        /// The class summary marks this operation as deprecated. The path is the only input.
        /// </summary>
        private string PathField;
        

        /// <summary>
        ///LUN path.</summary>
        [XmlElement("path")]
        [GaldaLor.Ontapi.Validate.Required]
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
    ///Result object for lun-clone-split-start</summary>
    [XmlRoot("results")]
    public class LunCloneSplitStartResult : ApiResult {
    }
}
