using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Igroup
{
    /// <summary>
    /// Reply to igroup-create; it carries no payload.
    /// </summary>
    [XmlRoot("results")]
    public class IgroupCreateResult : ApiResult
    {
    }
}
