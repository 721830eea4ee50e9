using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
    /// <summary>
    /// Default and maximum RAID group size of one RAID type.
    /// </summary>
    [XmlRoot("raidgroup-size-info")]
    public class RaidgroupSizeInfo : NaSerializable
    {
        [XmlElement("raidtype")]
        [Required]
        public string Raidtype { get; set; }

        [XmlElement("default")]
        public int? Default { get; set; }

        [XmlElement("maximum")]
        public int? Maximum { get; set; }

        [XmlElement("minimum")]
        public int? Minimum { get; set; }
    }
}
