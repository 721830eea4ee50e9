namespace GaldaLor.Ontapi.Filer.Ses73 {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    
    
    /// <summary>
    ///Enclosure Electronics specific data for all physical devices.</summary>
    [System.Xml.Serialization.XmlRoot("es-electronics-info")]
    public class EsElectronicsInfo : NaSerializable {
        
        /// <summary>
        /// A zero-based index. For example, the third element has the number 2.
        /// </summary>
        private Nullable<long> EsElectronicsElementNoField;
        
        private Nullable<bool> EsElectronicsIsErrorField;
        
        /// <summary>
        /// These Specified flags are set by the setters. They let the serializer leave out values
        /// the caller never assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EsElectronicsIsErrorSpecified;
        
        /// <summary>
        /// Despite its name this is a string, not a bool. Null means the element is installed, and
        /// text gives the reason it is not.
        /// </summary>
        private string EsElectronicsIsNotInstalledField;
        
        private Nullable<bool> EsElectronicsIsReportingElementField;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EsElectronicsIsReportingElementSpecified;
        
        /// <summary>
        /// The serial number and the ESH list are optional and may be null when the element is
        /// absent.
        /// </summary>
        private string EsElectronicsSerialNoField;
        
        private EshInfo[] EshListField;
        
        /// <summary>
        ///index of physical element in the user configuration page (first element is 0)</summary>
        [System.Xml.Serialization.XmlElementAttribute("es-electronics-element-no")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<long> EsElectronicsElementNo {
            get {
                return this.EsElectronicsElementNoField;
            }
            set {
                this.EsElectronicsElementNoField = value;
            }
        }
        
        /// <summary>
        ///true if the "Electronics" component is in an error condition.</summary>
        [System.Xml.Serialization.XmlElementAttribute("es-electronics-is-error")]
        public Nullable<bool> EsElectronicsIsError {
            get {
                return this.EsElectronicsIsErrorField;
            }
            set {
                this.EsElectronicsIsErrorField = value;
                // Setting the value also marks it for output, even when the value is null.
                this.EsElectronicsIsErrorSpecified = true;
            }
        }
        
        /// <summary>
        ///NULL if the slot has an "Electronics" element installed.  Otherwise a brief description of why the the element is not installed (such as empty, unplugged, hardware unavailable, etc).</summary>
        [System.Xml.Serialization.XmlElementAttribute("es-electronics-is-not-installed")]
        public string EsElectronicsIsNotInstalled {
            get {
                return this.EsElectronicsIsNotInstalledField;
            }
            set {
                this.EsElectronicsIsNotInstalledField = value;
            }
        }
        
        /// <summary>
        ///true if the "Electronics" element is the reporting element.</summary>
        [System.Xml.Serialization.XmlElementAttribute("es-electronics-is-reporting-element")]
        public Nullable<bool> EsElectronicsIsReportingElement {
            get {
                return this.EsElectronicsIsReportingElementField;
            }
            set {
                this.EsElectronicsIsReportingElementField = value;
                // Same pattern as the error flag above: assigning the value marks it for
                // serialization.
                this.EsElectronicsIsReportingElementSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("es-electronics-serial-no")]
        public string EsElectronicsSerialNo {
            get {
                return this.EsElectronicsSerialNoField;
            }
            set {
                this.EsElectronicsSerialNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("esh-info")]
        [System.Xml.Serialization.XmlArrayAttribute("esh-list")]
        public EshInfo[] EshList {
            get {
                return this.EshListField;
            }
            set {
                this.EshListField = value;
            }
        }
    }
}
