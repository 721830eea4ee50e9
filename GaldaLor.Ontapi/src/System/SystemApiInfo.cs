/*
 * Maps one system-api-info element: the API's required name and an optional license string, which
 * is null when absent.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// One API the controller serves.
    /// </summary>
    [XmlRoot("system-api-info")]
    public class SystemApiInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlElement("license")]
        public string License { get; set; }
    }
}
