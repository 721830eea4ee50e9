namespace GaldaLor.Ontapi.Filer.Lun73 {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///Returns a list of initiators that can see a particular LUN. </summary>
    [XmlRoot("lun-map-list-info")]
    public class LunMapListInfo : NaApi<LunMapListInfoResult> {
        
        /// <summary>
        /// Required LUN path whose mapped initiator groups are listed.
        /// </summary>
        private string PathField;
        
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
    }
    /// <summary>
    ///Result object for lun-map-list-info</summary>
    [XmlRoot("results")]
    public class LunMapListInfoResult : ApiResult {
        
        /// <summary>
        /// Required. An empty array means no igroup maps the LUN.
        /// </summary>
        private InitiatorGroupInfo[] InitiatorGroupsField;
        
        /// <summary>
        ///A list of initiator groups (igroups) which are mapped to this LUN</summary>
        [XmlArrayItem("initiator-group-info")]
        [XmlArray("initiator-groups")]
        [GaldaLor.Ontapi.Validate.Required]
        public InitiatorGroupInfo[] InitiatorGroups {
            get {
                return this.InitiatorGroupsField;
            }
            set {
                this.InitiatorGroupsField = value;
            }
        }
    }
}
