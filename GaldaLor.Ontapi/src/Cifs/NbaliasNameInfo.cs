using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs
{
    /// <summary>
    /// One NetBIOS alias of the CIFS server.
    /// </summary>
    [XmlRoot("nbalias-name-info")]
    public class NbaliasNameInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }
    }
}
