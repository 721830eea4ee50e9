using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// One iSCSI initiator logged in to the target.
    /// </summary>
    [XmlRoot("iscsi-initiator-list-entry-info")]
    public class IscsiInitiatorListEntryInfo : NaSerializable
    {
        [XmlElement("initiator-nodename")]
        [Required]
        public string InitiatorNodename { get; set; }

        [XmlElement("initiator-aliasname")]
        public string InitiatorAliasname { get; set; }

        [XmlElement("isid")]
        public string Isid { get; set; }

        [XmlElement("target-session-id")]
        public int? TargetSessionId { get; set; }

        [XmlElement("tpgroup-tag")]
        public int? TpgroupTag { get; set; }
    }
}
