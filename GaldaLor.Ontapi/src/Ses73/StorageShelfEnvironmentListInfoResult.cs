using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ses73 {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the storage-shelf-environment-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class StorageShelfEnvironmentListInfoResult : ApiResult {
        [XmlArray("shelf-environ-channel-list")]
        [XmlArrayItem("shelf-environ-channel-info")]
        [Required]
        public ShelfEnvironChannelInfo[] ShelfEnvironChannelList { get; set; }
    }
}
