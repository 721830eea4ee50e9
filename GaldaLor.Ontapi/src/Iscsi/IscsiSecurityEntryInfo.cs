using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
    /// <summary>
    /// Authentication settings of one initiator.
    /// </summary>
    [XmlRoot("iscsi-security-entry-info")]
    public class IscsiSecurityEntryInfo : NaSerializable
    {
        [XmlElement("initiator")]
        [Required]
        public string Initiator { get; set; }

        [XmlElement("auth-type")]
        public string AuthType { get; set; }

        [XmlElement("user-name")]
        public string UserName { get; set; }

        [XmlElement("outbound-user-name")]
        public string OutboundUserName { get; set; }
    }
}
