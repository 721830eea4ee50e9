/*
 * Binds one shelf-info item of StorageShelfListInfoResult.Shelves. No member carries Required, so
 * any element may be missing; the strings are then null, and so are the two long? fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
    /// <summary>
    /// One disk shelf as storage-shelf-list-info reports it.
    /// </summary>
    [XmlRoot("shelf-info")]
    public class ShelfInfo : NaSerializable
    {
        [XmlElement("shelf-name")]
        public string ShelfName { get; set; }

        [XmlElement("shelf-uid")]
        public string ShelfUid { get; set; }

        [XmlElement("shelf-id")]
        public long? ShelfId { get; set; }

        [XmlElement("shelf-type")]
        public string ShelfType { get; set; }

        [XmlElement("shelf-state")]
        public string ShelfState { get; set; }

        [XmlElement("module-state")]
        public string ModuleState { get; set; }

        [XmlElement("channel-name")]
        public string ChannelName { get; set; }

        /// <summary>
        /// Parsed as a 64-bit integer. Non-numeric text makes deserialization fail.
        /// </summary>
        [XmlElement("bay-count")]
        public long? BayCount { get; set; }
    }
}
