using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Vfiler
{
    /// <summary>
    /// An IP address, written as the element's text (server-ip, host-ip, isns-ip-addr).
    /// </summary>
    [XmlRoot("ip-address")]
    public class IpAddress : NaSerializable
    {
        [XmlText]
        public string Address { get; set; }
    }
}
