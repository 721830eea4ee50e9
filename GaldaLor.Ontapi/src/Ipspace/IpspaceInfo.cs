using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ipspace
{
    /// <summary>
    /// One IP space with its interfaces.
    /// </summary>
    [XmlRoot("ipspace-info")]
    public class IpspaceInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        [XmlArray("interfaces")]
        [XmlArrayItem("interface-name")]
        public string[] Interfaces { get; set; }

        [XmlArray("vfilers")]
        [XmlArrayItem("vfiler-name")]
        public string[] Vfilers { get; set; }
    }
}
