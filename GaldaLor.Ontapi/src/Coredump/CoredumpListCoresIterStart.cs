namespace GaldaLor.Ontapi.Filer.Coredump {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API returns the start of the list processing sequence.</summary>
    [XmlRoot("coredump-list-cores-iter-start")]
    public class CoredumpListCoresIterStart : NaApi<CoredumpListCoresIterStartResult> {
    }
    /// <summary>
    ///Result object for coredump-list-cores-iter-start</summary>
    [XmlRoot("results")]
    public class CoredumpListCoresIterStartResult : ApiResult {
        
        /// <summary>
        /// This tag must be passed to later list-cores calls in the iteration.
        /// </summary>
        private string NextTagField;
        
        /// <summary>
        ///Tag to pass into the re-entrant API</summary>
        [XmlElement("next-tag")]
        [GaldaLor.Ontapi.Validate.Required]
        public string NextTag {
            get {
                return this.NextTagField;
            }
            set {
                this.NextTagField = value;
            }
        }
    }
}
