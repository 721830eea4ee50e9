namespace GaldaLor.Ontapi.Filer.Fc {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API disables a Fibre Channel (FC) adapter port.</summary>
    [XmlRoot("fc-config-adapter-disable")]
    public class FcConfigAdapterDisable : NaApi<FcConfigAdapterDisableResult> {
        
        /// <summary>
        /// Required adapter identifier. Forms such as '3', 'c0' and 'x0a' are all accepted as
        /// strings.
        /// </summary>
        private string AdapterNameField;

        /// <summary>
        ///The name of the FC adapter to be disabled; eg. '3', 'c0', or 'x0a' etc.</summary>
        [XmlElement("adapter-name")]
        [GaldaLor.Ontapi.Validate.Required]
        public string AdapterName {
            get {
                return this.AdapterNameField;
            }
            set {
                this.AdapterNameField = value;
            }
        }
    }
    /// <summary>
    ///Result object for fc-config-adapter-disable</summary>
    [XmlRoot("results")]
    public class FcConfigAdapterDisableResult : ApiResult {
    }
}
