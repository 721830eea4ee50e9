namespace GaldaLor.Ontapi.Filer.Cf {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///Enables the Cluster Monitor.</summary>
    [XmlRoot("cf-service-enable")]
    public class CfServiceEnable : NaApi<CfServiceEnableResult> {
    }
    /// <summary>
    ///Result object for cf-service-enable</summary>
    [XmlRoot("results")]
    public class CfServiceEnableResult : ApiResult {
    }
}
