using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
    /// <summary>
    /// An FCP adapter that is down.
    /// </summary>
    [XmlRoot("fcp-down-hba-info")]
    public class FcpDownHbaInfo : NaSerializable
    {
        [XmlElement("adapter")]
        [Required]
        public string Adapter { get; set; }

        [XmlElement("state")]
        public string State { get; set; }
    }
}
