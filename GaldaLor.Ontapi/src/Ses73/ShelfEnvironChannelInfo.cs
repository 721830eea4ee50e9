/*
 * Binds one shelf-environ-channel-info item of StorageShelfEnvironmentListInfoResult, which groups
 * the shelf readings under a channel name.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
    /// <summary>
    /// The shelves on one channel with their environment readings.
    /// </summary>
    [XmlRoot("shelf-environ-channel-info")]
    public class ShelfEnvironChannelInfo : NaSerializable
    {
        [XmlElement("channel-name")]
        [Required]
        public string ChannelName { get; set; }

        /// <summary>
        /// Filled from the shelf-environ-shelf-list wrapper, with one ShelfEnvironShelfInfo for
        /// each child. It is null if the wrapper is absent.
        /// </summary>
        [XmlArray("shelf-environ-shelf-list")]
        [XmlArrayItem("shelf-environ-shelf-info")]
        [Required]
        public ShelfEnvironShelfInfo[] ShelfEnvironShelfList { get; set; }
    }
}
