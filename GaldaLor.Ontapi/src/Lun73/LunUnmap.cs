using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    /// <summary>
    /// Removes the mapping of a LUN to an initiator group.
    /// </summary>
    [XmlRoot("lun-unmap")]
    public class LunUnmap : NaApi<LunUnmapResult>
    {
        [XmlElement("initiator-group")]
        [Required]
        public string InitiatorGroup { get; set; }

        [XmlElement("path")]
        [Required]
        public string Path { get; set; }
    }
}
