using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.SystemApi
{
    /// <summary>
    /// One type used by the APIs, with its elements.
    /// </summary>
    [XmlRoot("system-api-type-entry-info")]
    public class SystemApiTypeEntryInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlArray("type-elements")]
        [XmlArrayItem("system-api-element-info")]
        public SystemApiElementInfo[] TypeElements { get; set; }
    }
}
