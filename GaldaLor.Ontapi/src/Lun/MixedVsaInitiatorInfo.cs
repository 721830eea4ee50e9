namespace GaldaLor.Ontapi.Filer.Lun {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    
    
    /// <summary>
    /// Describes one initiator that belongs to two initiator groups whose VSA settings are
    /// compared. Every member is marked Required, so a validator checks that each is set, even
    /// though the existing comments speak of the VSA flags only in terms of equal names.
    /// </summary>
    [System.Xml.Serialization.XmlRoot("mixed-vsa-initiator-info")]
    public class MixedVsaInitiatorInfo : NaSerializable {
        
        /// <summary>
        /// The name suffixes 1 and 2 pair each group name with the VSA flag of the same number.
        /// </summary>
        private string InitiatorGroupName1Field;
        
        private string InitiatorGroupName2Field;
        
        private string InitiatorNameField;
        
        /// <summary>
        /// Nullable so that "not set" is kept apart from false. Required validation can only detect
        /// a missing value this way.
        /// </summary>
        private Nullable<bool> IsVsaEnabled1Field;
        
        private Nullable<bool> IsVsaEnabled2Field;
        
        /// <summary>
        /// The XML element name keeps the numeric suffix with a hyphen, as in
        /// initiator-group-name-1.
        /// </summary>
        [GaldaLor.Ontapi.Validate.Required]
        [System.Xml.Serialization.XmlElementAttribute("initiator-group-name-1")]
        public string InitiatorGroupName1 {
            get {
                return this.InitiatorGroupName1Field;
            }
            set {
                this.InitiatorGroupName1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("initiator-group-name-2")]
        [GaldaLor.Ontapi.Validate.Required]
        public string InitiatorGroupName2 {
            get {
                return this.InitiatorGroupName2Field;
            }
            set {
                this.InitiatorGroupName2Field = value;
            }
        }
        
        /// <summary>
        ///If both initiator group names are equal to this value, then
        ///                     both vsa flags must be provided.
        ///</summary>
        [System.Xml.Serialization.XmlElementAttribute("initiator-name")]
        [GaldaLor.Ontapi.Validate.Required]
        public string InitiatorName {
            get {
                return this.InitiatorNameField;
            }
            set {
                this.InitiatorNameField = value;
            }
        }
        
        /// <summary>
        ///This must be set if
        ///                     the initiator group name is equal to the initiator name.
        ///</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [System.Xml.Serialization.XmlElementAttribute("is-vsa-enabled-1")]
        public Nullable<bool> IsVsaEnabled1 {
            get {
                return this.IsVsaEnabled1Field;
            }
            set {
                this.IsVsaEnabled1Field = value;
            }
        }
        
        /// <summary>
        ///This must be set if
        ///                     the initiator group name is equal to the initiator name.
        ///</summary>
        [System.Xml.Serialization.XmlElementAttribute("is-vsa-enabled-2")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<bool> IsVsaEnabled2 {
            get {
                return this.IsVsaEnabled2Field;
            }
            set {
                this.IsVsaEnabled2Field = value;
            }
        }
    }
}
