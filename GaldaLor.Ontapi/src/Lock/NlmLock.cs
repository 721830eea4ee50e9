/*
 * Binds one nlm-lock element to properties by element name. Pid and the string fields stay null
 * when the element leaves them out.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lock
{
    /// <summary>
    /// An NFS (NLM) lock.
    /// </summary>
    [XmlRoot("nlm-lock")]
    public class NlmLock : NaSerializable
    {
        [XmlElement("client-name")]
        public string ClientName { get; set; }

        /// <summary>
        /// Parsed as a 64-bit integer, and null when pid is missing.
        /// </summary>
        [XmlElement("pid")]
        public long? Pid { get; set; }

        [XmlElement("path")]
        public string Path { get; set; }

        [XmlElement("owner")]
        public string Owner { get; set; }

        [XmlElement("lock-state")]
        public string LockState { get; set; }
    }
}
