using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lock
{
    /// <summary>
    /// A lock held by the file system itself.
    /// </summary>
    [XmlRoot("pfs-lock")]
    public class PfsLock : NaSerializable
    {
        [XmlElement("path")]
        public string Path { get; set; }

        [XmlElement("owner")]
        public string Owner { get; set; }

        [XmlElement("lock-state")]
        public string LockState { get; set; }
    }
}
