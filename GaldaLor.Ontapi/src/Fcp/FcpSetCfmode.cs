namespace GaldaLor.Ontapi.Filer.Fcp {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API sets the configuration mode (cfmode) for the FC license.<para><p> CFmodes:</p><ol> <li>single_image</li> <li>standby</li> 
    /// <li>partner</li> <li>dual_fabric </li></ol></para></summary>
    [XmlRoot("fcp-set-cfmode")]
    public class FcpSetCfmode : NaApi<FcpSetCfmodeResult> {
        
        /// <summary>
        /// Any value listed in the class summary is accepted as an unchecked string.
        /// </summary>
        private string FcpCfmodeField;
        
        private Nullable<bool> ForceField;
        
        /// <summary>
        /// Controls serialization of force. The setter sets it to true even when the value is null.
        /// </summary>
        [XmlIgnore()]
        public bool ForceSpecified;

        /// <summary>
        ///Configuration mode.</summary>
        [XmlElement("fcp-cfmode")]
        [GaldaLor.Ontapi.Validate.Required]
        public string FcpCfmode {
            get {
                return this.FcpCfmodeField;
            }
            set {
                this.FcpCfmodeField = value;
            }
        }
        
        /// <summary>
        ///This parameter allows the cfmode to be changed without the usual consistency checks.
        ///The LUNs may not be accessible after the change if this parameter is used.
        ///This parameter need to be used with care.</summary>
        [XmlElement("force")]
        public Nullable<bool> Force {
            get {
                return this.ForceField;
            }
            set {
                this.ForceField = value;
                // Setting Force at all, even to false, causes the element to be sent.
                this.ForceSpecified = true;
            }
        }
    }
    /// <summary>
    ///Result object for fcp-set-cfmode</summary>
    [XmlRoot("results")]
    public class FcpSetCfmodeResult : ApiResult {
    }
}
