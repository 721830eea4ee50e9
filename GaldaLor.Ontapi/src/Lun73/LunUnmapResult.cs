using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
    /// <summary>
    /// Reply to lun-unmap; it carries no payload.
    /// </summary>
    [XmlRoot("results")]
    public class LunUnmapResult : ApiResult
    {
    }
}
