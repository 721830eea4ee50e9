/*
 * Asks for the cfmode value and for the invalid cfmode settings on all initiator groups, and the
 * request has no parameters. The result splits its findings into four arrays, one for each kind of
 * problem: invalid cfmode settings, invalid ostype cfmode settings, invalid use partner cfmode
 * settings and invalid use partner ostype settings. None of the five result members is marked
 * Required, so any array may be null when its wrapper element is absent, and callers need to check
 * before iterating.
 */
namespace GaldaLor.Ontapi.Filer.Lun {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API returns the cfmode value and all the invalid cfmode settings on all of the initiator groups on the filer.</summary>
    [XmlRoot("lun-config-check-cfmode-info")]
    public class LunConfigCheckCfmodeInfo : NaApi<LunConfigCheckCfmodeInfoResult> {
    }
    /// <summary>
    ///Result object for lun-config-check-cfmode-info</summary>
    [XmlRoot("results")]
    public class LunConfigCheckCfmodeInfoResult : ApiResult {
        
        /// <summary>
        /// Holds the cfmode string exactly as returned, and no list of allowed values is enforced
        /// here.
        /// </summary>
        private string FcpCfmodeField;
        
        private InvalidCfmodeSettingInfo[] InvalidCfmodeSettingsField;
        
        private InvalidOstypeCfmodeSettingInfo[] InvalidOstypeCfmodeSettingsField;
        
        private InvalidUsePartnerCfmodeSettingInfo[] InvalidUsePartnerCfmodeSettingsField;
        
        private InvalidUsePartnerOstypeSettingInfo[] InvalidUsePartnerOstypeSettingsField;
        
        /// <summary>
        ///Configuration mode. The current configuration settings determine the default cfmode value.
        ///                     The cfmode value configured on the filer should be set as the cfmode value on
        ///                     the Host Utilities.</summary>
        [XmlElement("fcp-cfmode")]
        public string FcpCfmode {
            get {
                return this.FcpCfmodeField;
            }
            set {
                this.FcpCfmodeField = value;
            }
        }
        
        /// <summary>
        /// Lists initiator groups whose cfmode setting is invalid, one entry for each
        /// invalid-cfmode-setting-info child.
        /// </summary>
        [XmlArrayItem("invalid-cfmode-setting-info")]
        [XmlArray("invalid-cfmode-settings")]
        public InvalidCfmodeSettingInfo[] InvalidCfmodeSettings {
            get {
                return this.InvalidCfmodeSettingsField;
            }
            set {
                this.InvalidCfmodeSettingsField = value;
            }
        }
        
        /// <summary>
        /// Collects ostype-related cfmode problems from the invalid-ostype-cfmode-settings wrapper.
        /// </summary>
        [XmlArrayItem("invalid-ostype-cfmode-setting-info")]
        [XmlArray("invalid-ostype-cfmode-settings")]
        public InvalidOstypeCfmodeSettingInfo[] InvalidOstypeCfmodeSettings {
            get {
                return this.InvalidOstypeCfmodeSettingsField;
            }
            set {
                this.InvalidOstypeCfmodeSettingsField = value;
            }
        }
        
        /// <summary>
        /// Collects initiator groups flagged for their use partner setting, one entry for each
        /// invalid-use-partner-cfmode-setting-info child.
        /// </summary>
        [XmlArrayItem("invalid-use-partner-cfmode-setting-info")]
        [XmlArray("invalid-use-partner-cfmode-settings")]
        public InvalidUsePartnerCfmodeSettingInfo[] InvalidUsePartnerCfmodeSettings {
            get {
                return this.InvalidUsePartnerCfmodeSettingsField;
            }
            set {
                this.InvalidUsePartnerCfmodeSettingsField = value;
            }
        }
        
        /// <summary>
        /// Reads the invalid-use-partner-ostype-settings wrapper, and each child becomes one array
        /// entry in order.
        /// </summary>
        [XmlArrayItem("invalid-use-partner-ostype-setting-info")]
        [XmlArray("invalid-use-partner-ostype-settings")]
        public InvalidUsePartnerOstypeSettingInfo[] InvalidUsePartnerOstypeSettings {
            get {
                return this.InvalidUsePartnerOstypeSettingsField;
            }
            set {
                this.InvalidUsePartnerOstypeSettingsField = value;
            }
        }
    }
}
