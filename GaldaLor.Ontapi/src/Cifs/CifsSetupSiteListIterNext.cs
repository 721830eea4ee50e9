namespace GaldaLor.Ontapi.Filer.Cifs {
    using System;
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///API to fetch CIFS site names one-by-one.</summary>
    [XmlRoot("cifs-setup-site-list-iter-next")]
    public class CifsSetupSiteListIterNext : NaApi<CifsSetupSiteListIterNextResult> {
        
        /// <summary>
        /// Required. It caps the size of each batch, and the filer may return fewer records.
        /// </summary>
        private Nullable<long> MaximumField;
        
        /// <summary>
        /// Must come from a matching iter-start call. It is passed through unchanged.
        /// </summary>
        private string TagField;
        
        /// <summary>
        ///The maximum number of site names that the iterator should return.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [XmlElement("maximum")]
        public Nullable<long> Maximum {
            get {
                return this.MaximumField;
            }
            set {
                this.MaximumField = value;
            }
        }
        
        /// <summary>
        ///Tag obtained from a cifs-setup-site-list-iter-start call.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [XmlElement("tag")]
        public string Tag {
            get {
                return this.TagField;
            }
            set {
                this.TagField = value;
            }
        }
    }
    /// <summary>
    ///Result object for cifs-setup-site-list-iter-next</summary>
    [XmlRoot("results")]
    public class CifsSetupSiteListIterNextResult : ApiResult {
        
        /// <summary>
        /// Holds only this batch. Records gives its length, which may be 0 when iteration has
        /// ended.
        /// </summary>
        private string[] CifsSetupSitesField;
        
        /// <summary>
        /// Optional and may be null.
        /// </summary>
        private string DefaultSiteField;
        
        private Nullable<long> RecordsField;
        
        /// <summary>
        ///All the site name known to the CIFS server</summary>
        [XmlArrayItem("cifs-setup-site")]
        [GaldaLor.Ontapi.Validate.Required]
        [XmlArray("cifs-setup-sites")]
        public string[] CifsSetupSites {
            get {
                return this.CifsSetupSitesField;
            }
            set {
                this.CifsSetupSitesField = value;
            }
        }
        
        /// <summary>
        ///Default Site name</summary>
        [XmlElement("default-site")]
        public string DefaultSite {
            get {
                return this.DefaultSiteField;
            }
            set {
                this.DefaultSiteField = value;
            }
        }
        
        /// <summary>
        ///Number of records returned in this iteration.</summary>
        [XmlElement("records")]
        [GaldaLor.Ontapi.Validate.Required]
        public Nullable<long> Records {
            get {
                return this.RecordsField;
            }
            set {
                this.RecordsField = value;
            }
        }
    }
}
