using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// An initiator group whose ALUA setting differs from its partner's.
    /// </summary>
    [XmlRoot("alua-setting-mismatch-initiator-group")]
    public class AluaSettingMismatchInitiatorGroup : NaSerializable
    {
        [XmlElement("initiator-group-name")]
        [Required]
        public string InitiatorGroupName { get; set; }

        [XmlElement("is-alua-enabled")]
        public bool? IsAluaEnabled { get; set; }

        [XmlElement("partner-is-alua-enabled")]
        public bool? PartnerIsAluaEnabled { get; set; }
    }
}
