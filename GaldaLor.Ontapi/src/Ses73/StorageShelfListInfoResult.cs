using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ses73 {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the storage-shelf-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class StorageShelfListInfoResult : ApiResult {
        [XmlArray("shelves")]
        [XmlArrayItem("shelf-info")]
        [Required]
        public ShelfInfo[] Shelves { get; set; }
    }
}
