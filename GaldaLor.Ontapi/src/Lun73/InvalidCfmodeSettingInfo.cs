/*
 * Holds the local and partner FCP cfmode strings, serialized as invalid-cfmode-setting-info. Both
 * are Required.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("invalid-cfmode-setting-info")]
    public class InvalidCfmodeSettingInfo : NaSerializable
    {
        [XmlElement("local-fcp-cfmode")]
        [Required]
        public string LocalFcpCfmode {get; set;}
        [XmlElement("partner-fcp-cfmode")]
        [Required]
        public string PartnerFcpCfmode {get; set;}
    }
}
