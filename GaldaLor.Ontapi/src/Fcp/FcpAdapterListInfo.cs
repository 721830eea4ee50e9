namespace GaldaLor.Ontapi.Filer.Fcp {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API lists FC adapter ports.</summary>
    [XmlRoot("fcp-adapter-list-info")]
    public class FcpAdapterListInfo : NaApi<FcpAdapterListInfoResult> {
        
        /// <summary>
        /// Optional. Null leaves the choice to the filer default, which covers all adapter ports.
        /// </summary>
        private string FcpAdapterField;
        
        private Nullable<bool> PartnerOnlyField;
        
        /// <summary>
        /// The filer default only applies while this flag stays false, so assign PartnerOnly only
        /// when you mean it.
        /// </summary>
        [XmlIgnore()]
        public bool PartnerOnlySpecified;
        
        private Nullable<bool> VerboseField;
        
        [XmlIgnore()]
        public bool VerboseSpecified;
        
        /// <summary>
        ///Specifies the name of the FC adapter port (such as 'c0') or all to specify all the FC adapter ports.Default is all.</summary>
        [XmlElement("fcp-adapter")]
        public string FcpAdapter {
            get {
                return this.FcpAdapterField;
            }
            set {
                this.FcpAdapterField = value;
            }
        }
        
        /// <summary>
        ///Specifies whether the returned information should be limited to the partner FC adapter ports.
        ///Default is false.</summary>
        [XmlElement("partner-only")]
        public Nullable<bool> PartnerOnly {
            get {
                return this.PartnerOnlyField;
            }
            set {
                this.PartnerOnlyField = value;
                // Any assignment, including false, sends the element explicitly.
                this.PartnerOnlySpecified = true;
            }
        }
        
        /// <summary>
        ///Boolean specifying whether or not the information about the logical interface
        ///that uses this adapter should be included in the return set</summary>
        [XmlElement("verbose")]
        public Nullable<bool> Verbose {
            get {
                return this.VerboseField;
            }
            set {
                this.VerboseField = value;
                // As with PartnerOnly, assigning a value makes it appear in the request.
                this.VerboseSpecified = true;
            }
        }
    }
    /// <summary>
    ///Result object for fcp-adapter-list-info</summary>
    [XmlRoot("results")]
    public class FcpAdapterListInfoResult : ApiResult {
        
        /// <summary>
        /// Required in the reply, so a null here means the response lacked the element.
        /// </summary>
        private FcpConfigAdapterInfo[] FcpConfigAdaptersField;
        
        [XmlArrayItem("fcp-config-adapter-info")]
        [GaldaLor.Ontapi.Validate.Required]
        [XmlArray("fcp-config-adapters")]
        public FcpConfigAdapterInfo[] FcpConfigAdapters {
            get {
                return this.FcpConfigAdaptersField;
            }
            set {
                this.FcpConfigAdaptersField = value;
            }
        }
    }
}
