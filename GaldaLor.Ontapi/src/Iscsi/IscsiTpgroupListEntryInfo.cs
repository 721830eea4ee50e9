using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// One target portal group and its interfaces.
    /// </summary>
    [XmlRoot("iscsi-tpgroup-list-entry-info")]
    public class IscsiTpgroupListEntryInfo : NaSerializable
    {
        [XmlElement("tpgroup-name")]
        [Required]
        public string TpgroupName { get; set; }

        [XmlElement("tpgroup-tag")]
        public int? TpgroupTag { get; set; }

        [XmlElement("is-user-defined")]
        public bool? IsUserDefined { get; set; }

        [XmlArray("tpgroup-interface-list")]
        [XmlArrayItem("interface-name")]
        public string[] TpgroupInterfaces { get; set; }
    }
}
