namespace GaldaLor.Ontapi.Filer.Lun {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API gets the value corresponding to the select resource on the requested LUN.</summary>
    [XmlRoot("lun-get-select-attribute")]
    public class LunGetSelectAttribute : NaApi<LunGetSelectAttributeResult> {
        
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
    ///Result object for lun-get-select-attribute</summary>
    [XmlRoot("results")]
    public class LunGetSelectAttributeResult : ApiResult {
        
        /// <summary>
        /// The creation time stays a string. It is not parsed into a DateTime, so callers convert
        /// it themselves.
        /// </summary>
        private string CreationTimeField;
        
        /// <summary>
        /// Optional. It may be null when the LUN has no clone ancestry to report.
        /// </summary>
        private string PreviousSerialField;
        
        /// <summary>
        /// Returned as text whatever type the selected resource has.
        /// </summary>
        private string SelectAttributeField;
        
        /// <summary>
        ///Unix date and time of LUN creation.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [XmlElement("creation-time")]
        public string CreationTime {
            get {
                return this.CreationTimeField;
            }
            set {
                this.CreationTimeField = value;
            }
        }
        
        /// <summary>
        ///Indicates if the LUN has 
        ///been cloned and is still a descendant of another LUN</summary>
        [XmlElement("previous-serial")]
        public string PreviousSerial {
            get {
                return this.PreviousSerialField;
            }
            set {
                this.PreviousSerialField = value;
            }
        }
        
        /// <summary>
        ///Value of the resource requested.</summary>
        [XmlElement("select-attribute")]
        [GaldaLor.Ontapi.Validate.Required]
        public string SelectAttribute {
            get {
                return this.SelectAttributeField;
            }
            set {
                this.SelectAttributeField = value;
            }
        }
    }
}
