using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// One command outstanding on an iSCSI session (the triple "s" is the wire spelling).
    /// </summary>
    [XmlRoot("iscsi-sesssion-cmd-list-entry-info")]
    public class IscsiSesssionCmdListEntryInfo : NaSerializable
    {
        [XmlElement("cmd-sn")]
        public decimal? CmdSn { get; set; }

        [XmlElement("lun")]
        public string Lun { get; set; }

        [XmlElement("state")]
        public string State { get; set; }
    }
}
