using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Vfiler
{
    /// <summary>
    /// One storage unit (volume or qtree path) of a vfiler.
    /// </summary>
    [XmlRoot("vfstore-info")]
    public class VfstoreInfo : NaSerializable
    {
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }

        [XmlElement("status")]
        public string Status { get; set; }

        [XmlElement("is-etc")]
        public bool? IsEtc { get; set; }
    }
}
