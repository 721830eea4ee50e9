using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Disk {
    /// <summary type="request">
    /// <para>
    /// Lists the disks; Disk narrows the list to one.
    /// </para>
    /// </summary>
    [XmlRoot("disk-list-info")]
    public class DiskListInfo : NaApi<DiskListInfoResult> {
        [XmlElement("disk")]
        public string Disk { get; set; }
    }
}
