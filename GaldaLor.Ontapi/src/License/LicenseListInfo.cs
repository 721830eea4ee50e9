using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.License
{
    /// <summary>
    /// Request for license-list-info; it takes no parameters.
    /// </summary>
    [XmlRoot("license-list-info")]
    public class LicenseListInfo : NaApi<LicenseListInfoResult>
    {
    }
}
