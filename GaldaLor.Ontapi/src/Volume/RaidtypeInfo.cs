using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// A RAID type the controller allows.
    /// </summary>
    [XmlRoot("raidtype-info")]
    public class RaidtypeInfo : NaSerializable
    {
        [XmlElement("raidtype")]
        [Required]
        public string Raidtype { get; set; }
    }
}
