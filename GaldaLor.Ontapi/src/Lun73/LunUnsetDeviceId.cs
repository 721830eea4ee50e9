/*
 * Sends one Required LUN path with lun-unset-device-id. The result type carries no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-unset-device-id")]
    public class LunUnsetDeviceId : NaApi<LunUnsetDeviceIdResult>
    {
        [XmlElement("path")]
        [Required]
        public string Path {get; set;}
    }
    [XmlRoot("results")]
    public class LunUnsetDeviceIdResult : ApiResult
    {
    }
}
