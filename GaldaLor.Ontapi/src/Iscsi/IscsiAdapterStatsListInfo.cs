namespace GaldaLor.Ontapi.Filer.Iscsi {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///Display the statistic counters for one or all iSCSI adapters.</summary>
    [XmlRoot("iscsi-adapter-stats-list-info")]
    public class IscsiAdapterStatsListInfo : NaApi<IscsiAdapterStatsListInfoResult> {
        
        /// <summary>
        /// Optional. Null asks for counters on every iSCSI adapter, not just one.
        /// </summary>
        private string IscsiAdapterField;

        /// <summary>
        ///An iSCSI virtual adapter name. If not specified, all iSCSI adapters will be returned.</summary>
        [XmlElement("iscsi-adapter")]
        public string IscsiAdapter {
            get {
                return this.IscsiAdapterField;
            }
            set {
                this.IscsiAdapterField = value;
            }
        }
    }
    /// <summary>
    ///Result object for iscsi-adapter-stats-list-info</summary>
    [XmlRoot("results")]
    public class IscsiAdapterStatsListInfoResult : ApiResult {
    }
}
