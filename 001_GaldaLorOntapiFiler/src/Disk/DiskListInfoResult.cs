using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Disk {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the disk-list-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class DiskListInfoResult : ApiResult {
        [XmlArray("disk-details")]
        [XmlArrayItem("disk-detail-info")]
        [Required]
        public DiskDetailInfo[] DiskDetails { get; set; }
    }
}
