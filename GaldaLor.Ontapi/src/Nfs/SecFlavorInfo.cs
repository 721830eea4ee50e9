using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Nfs
{
    /// <summary>
    /// One security flavour (sys, krb5, ...).
    /// </summary>
    [XmlRoot("sec-flavor-info")]
    public class SecFlavorInfo : NaSerializable
    {
        [XmlElement("flavor")]
        [Required]
        public string Flavor { get; set; }
    }
}
