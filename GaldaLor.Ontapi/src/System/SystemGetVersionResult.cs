using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// Reply to system-get-version: the release text of the controller's operating system.
    /// </summary>
    [XmlRoot("results")]
    public class SystemGetVersionResult : ApiResult
    {
        [XmlElement("version")]
        [Required]
        public string Version { get; set; }
    }
}
