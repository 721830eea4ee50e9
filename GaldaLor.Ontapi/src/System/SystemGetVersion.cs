using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// Request for system-get-version; it takes no parameters.
    /// </summary>
    [XmlRoot("system-get-version")]
    public class SystemGetVersion : NaApi<SystemGetVersionResult>
    {
    }
}
