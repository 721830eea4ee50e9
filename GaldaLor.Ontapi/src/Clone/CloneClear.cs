using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Clone
{
    /// <summary>
    /// Request for clone-clear: forgets the status of a finished clone operation.
    /// </summary>
    [XmlRoot("clone-clear")]
    public class CloneClear : NaApi<CloneClearResult>
    {
        [XmlElement("clone-id")]
        [Required]
        public CloneId CloneId { get; set; }
    }
}
