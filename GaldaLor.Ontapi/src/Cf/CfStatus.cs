using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Cf {
    /// <summary type="request">
    /// <para>
    /// Returns the cluster failover status of the controller.
    /// </para>
    /// </summary>
    [XmlRoot("cf-status")]
    public class CfStatus : NaApi<CfStatusResult> {

    }
}
