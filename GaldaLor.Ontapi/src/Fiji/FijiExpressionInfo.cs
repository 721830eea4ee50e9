namespace GaldaLor.Ontapi.Filer.Fiji {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    
    
    /// <summary>
    ///Information about a fiji expression.</summary>
    [System.Xml.Serialization.XmlRoot("fiji-expression-info")]
    public class FijiExpressionInfo : NaSerializable {
        
        /// <summary>
        /// All three parts are required to describe one expression.
        /// </summary>
        private Nullable<bool> FijiFilterIsPersistentField;
        
        private string FijiFilterStringField;
        
        /// <summary>
        /// Range validation limits the tag to 0 through 15 inclusive, which is 16 possible tags.
        /// </summary>
        private Nullable<int> FijiFilterTagField;
        
        /// <summary>
        ///The is persistent flag is used to determine whether a fiji expression should go away after a reboot or not. If set to true then the fiji expression will be persisted across all reboots.</summary>
        [System.Xml.Serialization.XmlElementAttribute("fiji-filter-is-persistent")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<bool> FijiFilterIsPersistent {
            get {
                return this.FijiFilterIsPersistentField;
            }
            set {
                this.FijiFilterIsPersistentField = value;
            }
        }
        
        /// <summary>
        ///The actual filter string referred to by this expression.</summary>
        [System.Xml.Serialization.XmlElementAttribute("fiji-filter-string")]
        [GaldaLor.Ontapi.Validate.Required]
        public string FijiFilterString {
            get {
                return this.FijiFilterStringField;
            }
            set {
                this.FijiFilterStringField = value;
            }
        }
        
        /// <summary>
        ///A fiji expression has a numeric tag associated with it. This numeric tag is used for converting a tag to a filter string back and forth. Currently this numeric tag is limited to the values 0-15.</summary>
        [System.Xml.Serialization.XmlElementAttribute("fiji-filter-tag")]
        [GaldaLor.Ontapi.Validate.Range(0L, 15L)]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<int> FijiFilterTag {
            get {
                return this.FijiFilterTagField;
            }
            set {
                this.FijiFilterTagField = value;
            }
        }
    }
}
