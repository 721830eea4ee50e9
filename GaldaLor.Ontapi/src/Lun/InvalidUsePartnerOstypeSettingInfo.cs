using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// An initiator group whose use-partner setting does not suit its OS type.
    /// </summary>
    [XmlRoot("invalid-use-partner-ostype-setting-info")]
    public class InvalidUsePartnerOstypeSettingInfo : NaSerializable
    {
        [XmlElement("initiator-group-name")]
        [Required]
        public string InitiatorGroupName { get; set; }

        [XmlElement("initiator-group-os-type")]
        public string InitiatorGroupOsType { get; set; }
    }
}
