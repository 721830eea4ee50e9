namespace GaldaLor.Ontapi.Filer.Igroup {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API binds an FC initiator group to a portset.
    ///             All initiators in this group will only be able to access the LUNs via the filer interfaces
    ///             that belong to this portset.</summary>
    [XmlRoot("igroup-bind-portset")]
    public class IgroupBindPortset : NaApi<IgroupBindPortsetResult> {
        
        /// <summary>
        /// Both names are required. The binding limits LUN access to the interfaces of the named
        /// portset.
        /// </summary>
        private string InitiatorGroupNameField;
        
        private string PortsetNameField;
        
        /// <summary>
        ///Name of the initiator group to be bound to a portset.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [XmlElement("initiator-group-name")]
        public string InitiatorGroupName {
            get {
                return this.InitiatorGroupNameField;
            }
            set {
                this.InitiatorGroupNameField = value;
            }
        }
        
        /// <summary>
        ///Name of the portset to which the FC initiator group is bound to.</summary>
        [GaldaLor.Ontapi.Validate.Required]
        [XmlElement("portset-name")]
        public string PortsetName {
            get {
                return this.PortsetNameField;
            }
            set {
                this.PortsetNameField = value;
            }
        }
    }
    /// <summary>
    ///Result object for igroup-bind-portset</summary>
    [XmlRoot("results")]
    public class IgroupBindPortsetResult : ApiResult {
    }
}
