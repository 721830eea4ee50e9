using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Clone
{
    /// <summary>
    /// Request for clone-list-status. Without CloneId every clone operation is listed.
    /// </summary>
    [XmlRoot("clone-list-status")]
    public class CloneListStatus : NaApi<CloneListStatusResult>
    {
        [XmlElement("clone-id")]
        public CloneId CloneId { get; set; }
    }
}
