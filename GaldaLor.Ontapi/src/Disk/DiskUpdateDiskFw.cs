/*
 * Builds the disk-update-disk-fw request from a list of disk names. Its result type carries no
 * fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
namespace GaldaLor.Ontapi.Filer.Disk
{
    [XmlRoot("disk-update-disk-fw")]
    public class DiskUpdateDiskFw : NaApi<DiskUpdateDiskFwResult>
    {
        /// <summary>
        /// Serializes as a disk-list wrapper holding one disk-name element per entry. A null array
        /// omits the wrapper entirely.
        /// </summary>
        [XmlArray("disk-list")]
        [XmlArrayItem("disk-name")]
        public DiskName[] DiskList {get; set;}
    }
    [XmlRoot("results")]
    public class DiskUpdateDiskFwResult : ApiResult
    {
    }
}
