using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// One network interface and whether iSCSI is enabled on it.
    /// </summary>
    [XmlRoot("iscsi-interface-list-entry-info")]
    public class IscsiInterfaceListEntryInfo : NaSerializable
    {
        [XmlElement("interface-name")]
        [Required]
        public string InterfaceName { get; set; }

        [XmlElement("is-interface-enabled")]
        public bool? IsInterfaceEnabled { get; set; }

        [XmlElement("tpgroup-name")]
        public string TpgroupName { get; set; }

        [XmlElement("tpgroup-tag")]
        public int? TpgroupTag { get; set; }
    }
}
