using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Igroup
{
    /// <summary>
    /// Creates an initiator group of type "fcp" or "iscsi".
    /// </summary>
    [XmlRoot("igroup-create")]
    public class IgroupCreate : NaApi<IgroupCreateResult>
    {
        [XmlElement("initiator-group-name")]
        [Required]
        public string InitiatorGroupName { get; set; }

        [XmlElement("initiator-group-type")]
        [Required]
        public string InitiatorGroupType { get; set; }

        [XmlElement("os-type")]
        public string OsType { get; set; }
    }
}
