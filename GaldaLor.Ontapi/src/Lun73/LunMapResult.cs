using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    /// <summary>
    /// Reply to lun-map: the LUN id used.
    /// </summary>
    [XmlRoot("results")]
    public class LunMapResult : ApiResult
    {
        [XmlElement("lun-id-assigned")]
        public long? LunIdAssigned { get; set; }
    }
}
