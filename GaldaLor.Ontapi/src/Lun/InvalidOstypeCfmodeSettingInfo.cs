using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// An initiator group whose OS type does not suit the cfmode.
    /// </summary>
    [XmlRoot("invalid-ostype-cfmode-setting-info")]
    public class InvalidOstypeCfmodeSettingInfo : NaSerializable
    {
        [XmlElement("initiator-group-name")]
        [Required]
        public string InitiatorGroupName { get; set; }

        [XmlElement("initiator-group-os-type")]
        public string InitiatorGroupOsType { get; set; }
    }
}
