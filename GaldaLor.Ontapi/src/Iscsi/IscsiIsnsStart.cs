namespace GaldaLor.Ontapi.Filer.Iscsi {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///Start iSCSI iSNS service.</summary>
    [XmlRoot("iscsi-isns-start")]
    public class IscsiIsnsStart : NaApi<IscsiIsnsStartResult> {
    }
    /// <summary>
    ///Result object for iscsi-isns-start</summary>
    [XmlRoot("results")]
    public class IscsiIsnsStartResult : ApiResult {
    }
}
