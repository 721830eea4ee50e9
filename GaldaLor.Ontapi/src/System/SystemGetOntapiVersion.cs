using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.SystemApi {
    /// <summary type="request">
    /// <para>
    /// Returns the version of the controller API the controller serves.
    /// </para>
    /// </summary>
    [XmlRoot("system-get-ontapi-version")]
    public class SystemGetOntapiVersion : NaApi<SystemGetOntapiVersionResult> {

    }
}
