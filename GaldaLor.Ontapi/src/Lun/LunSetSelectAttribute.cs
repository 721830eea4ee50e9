namespace GaldaLor.Ontapi.Filer.Lun {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API sets the requested resource on the requested LUN.</summary>
    [XmlRoot("lun-set-select-attribute")]
    public class LunSetSelectAttribute : NaApi<LunSetSelectAttributeResult> {
        
        /// <summary>
        /// Sent as a plain string. No format check is made here on the LUN path or on the value.
        /// </summary>
        private string PathField;
        
        private string SelectValueField;
        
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
        
        /// <summary>
        ///Value of the resource to set.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [XmlElement("select-value")]
        public string SelectValue {
            get {
                return this.SelectValueField;
            }
            set {
                this.SelectValueField = value;
            }
        }
    }
    /// <summary>
    ///Result object for lun-set-select-attribute</summary>
    [XmlRoot("results")]
    public class LunSetSelectAttributeResult : ApiResult {
    }
}
