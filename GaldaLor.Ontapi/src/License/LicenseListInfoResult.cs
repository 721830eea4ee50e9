using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.License
{
    /// <summary>
    /// Reply to license-list-info: one license-info per service.
    /// </summary>
    [XmlRoot("results")]
    public class LicenseListInfoResult : ApiResult
    {
        [XmlArray("licenses")]
        [XmlArrayItem("license-info")]
        [Required]
        public LicenseInfo[] Licenses { get; set; }
    }
}
