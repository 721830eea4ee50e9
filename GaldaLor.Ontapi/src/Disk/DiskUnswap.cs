namespace GaldaLor.Ontapi.Filer.Disk {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///Undo an in-progress use of the spare disk replacement command.</summary>
    [XmlRoot("disk-unswap")]
    public class DiskUnswap : NaApi<DiskUnswapResult> {
    }
    /// <summary>
    ///Result object for disk-unswap</summary>
    [XmlRoot("results")]
    public class DiskUnswapResult : ApiResult {
    }
}
