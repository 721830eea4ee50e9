using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Disk {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the disk-sanown-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class DiskSanownListInfoResult : ApiResult {
        [XmlArray("disk-details")]
        [XmlArrayItem("disk-sanown-detail-info")]
        [Required]
        public DiskSanownDetailInfo[] DiskDetails { get; set; }
    }
}
