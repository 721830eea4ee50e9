using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// An initiator that is in initiator groups of different OS types.
    /// </summary>
    [XmlRoot("mixed-ostype-initiator-info")]
    public class MixedOstypeInitiatorInfo : NaSerializable
    {
        [XmlElement("initiator-name")]
        [Required]
        public string InitiatorName { get; set; }

        [XmlArray("initiator-groups")]
        [XmlArrayItem("initiator-group-name")]
        public string[] InitiatorGroups { get; set; }
    }
}
