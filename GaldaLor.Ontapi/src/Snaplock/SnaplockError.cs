using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snaplock
{
    /// <summary>
    /// Why the retention time of a file could not be read or set.
    /// </summary>
    [XmlRoot("snaplock-error")]
    public class SnaplockError : NaSerializable
    {
        [XmlElement("errno")]
        public int? Errno { get; set; }

        [XmlElement("reason")]
        public string Reason { get; set; }
    }
}
