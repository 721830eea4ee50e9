using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.SystemApi {
    /// <summary type="request">
    /// <para>
    /// Returns the global health status of the controller and its message.
    /// </para>
    /// </summary>
    [XmlRoot("system-get-global-status")]
    public class SystemGetGlobalStatus : NaApi<SystemGetGlobalStatusResult> {

    }
}
