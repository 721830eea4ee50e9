using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.SystemApi {
    /// <summary type="request">
    /// <para>
    /// Returns the vendor support contact of the controller.
    /// </para>
    /// </summary>
    [XmlRoot("system-get-vendor-info")]
    public class SystemGetVendorInfo : NaApi<SystemGetVendorInfoResult> {

    }
}
