using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ses73 {
    /// <summary type="request">
    /// <para>
    /// Returns the environment (temperature, power supplies, cooling) of the shelves on a channel.
    /// </para>
    /// </summary>
    [XmlRoot("storage-shelf-environment-list-info")]
    public class StorageShelfEnvironmentListInfo : NaApi<StorageShelfEnvironmentListInfoResult> {
        [XmlElement("channel-name")]
        public string ChannelName { get; set; }

        [XmlElement("shelf-id")]
        public long? ShelfId { get; set; }
    }
}
