using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    /// <summary>
    /// An initiator that is in initiator groups with different ALUA settings.
    /// </summary>
    [XmlRoot("alua-setting-mismatch-initiator-info")]
    public class AluaSettingMismatchInitiatorInfo : NaSerializable
    {
        [XmlElement("initiator-name")]
        [Required]
        public string InitiatorName { get; set; }

        [XmlArray("initiator-groups")]
        [XmlArrayItem("initiator-group-name")]
        public string[] InitiatorGroups { get; set; }
    }
}
