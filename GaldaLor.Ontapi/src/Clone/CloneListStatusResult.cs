using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Clone
{
    /// <summary>
    /// Reply to clone-list-status: one ops-info per clone operation.
    /// </summary>
    [XmlRoot("results")]
    public class CloneListStatusResult : ApiResult
    {
        [XmlArray("status")]
        [XmlArrayItem("ops-info")]
        [Required]
        public OpsInfo[] Status { get; set; }
    }
}
