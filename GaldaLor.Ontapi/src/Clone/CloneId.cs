using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Clone
{
    /// <summary>
    /// Wraps the clone-id-info that names one clone operation.
    /// </summary>
    [XmlRoot("clone-id")]
    public class CloneId : NaSerializable
    {
        [XmlElement("clone-id-info")]
        [Required]
        public CloneIdInfo CloneIdInfo { get; set; }
    }
}
