/*
 * Sends one Required LUN path with lun-offline. The result type carries no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Lun73
{
    [XmlRoot("lun-offline")]
    public class LunOffline : NaApi<LunOfflineResult>
    {
        [XmlElement("path")]
        [Required]
        public string Path {get; set;}
    }
    [XmlRoot("results")]
    public class LunOfflineResult : ApiResult
    {
    }
}
