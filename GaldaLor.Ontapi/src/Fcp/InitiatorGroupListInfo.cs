using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
    /// <summary>
    /// One initiator group that holds a connected initiator.
    /// </summary>
    [XmlRoot("initiator-group-list-info")]
    public class InitiatorGroupListInfo : NaSerializable
    {
        [XmlElement("initiator-group-name")]
        [Required]
        public string InitiatorGroupName { get; set; }
    }
}
