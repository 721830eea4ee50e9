using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Clone
{
    /// <summary>
    /// Reply to clone-clear; it carries no payload.
    /// </summary>
    [XmlRoot("results")]
    public class CloneClearResult : ApiResult
    {
    }
}
