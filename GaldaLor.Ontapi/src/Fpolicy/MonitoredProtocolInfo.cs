using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fpolicy
{
    /// <summary>
    /// One protocol (cifs, nfs) whose file operations a policy screens.
    /// </summary>
    [XmlRoot("monitored-protocol-info")]
    public class MonitoredProtocolInfo : NaSerializable
    {
        [XmlElement("protocol-name")]
        [Required]
        public string ProtocolName { get; set; }
    }
}
