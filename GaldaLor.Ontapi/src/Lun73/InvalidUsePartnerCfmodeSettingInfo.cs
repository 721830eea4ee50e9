namespace GaldaLor.Ontapi.Filer.Lun73 {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    
    
    /// <summary>
    ///Provides information about an initiator group using the partner attribute when it should not.</summary>
    [System.Xml.Serialization.XmlRoot("invalid-use-partner-cfmode-setting-info")]
    public class InvalidUsePartnerCfmodeSettingInfo : NaSerializable {
        
        /// <summary>
        /// Names one initiator group that uses the partner attribute in a cfmode where it is
        /// invalid.
        /// </summary>
        private string InitiatorGroupNameField;
        
        /// <summary>
        /// Nullable so that a missing element can be told apart from false during Required
        /// validation.
        /// </summary>
        private Nullable<bool> IsUsePartnerEnabledField;
        
        /// <summary>
        ///Name of the initiator group with an invalid use partner setting.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [System.Xml.Serialization.XmlElementAttribute("initiator-group-name")]
        public string InitiatorGroupName {
            get {
                return this.InitiatorGroupNameField;
            }
            set {
                this.InitiatorGroupNameField = value;
            }
        }
        
        /// <summary>
        ///Boolean value that indicates whether the use partner setting is enabled on the initiator group.</summary>
        [System.Xml.Serialization.XmlElementAttribute("is-use-partner-enabled")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<bool> IsUsePartnerEnabled {
            get {
                return this.IsUsePartnerEnabledField;
            }
            set {
                this.IsUsePartnerEnabledField = value;
            }
        }
    }
}
