using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Disk {
    /// <summary type="request">
    /// <para>
    /// Lists disk ownership; OwnershipType is "all", "owned" or "unowned".
    /// </para>
    /// </summary>
    [XmlRoot("disk-sanown-list-info")]
    public class DiskSanownListInfo : NaApi<DiskSanownListInfoResult> {
        [XmlElement("disk")]
        public string Disk { get; set; }

        [XmlElement("ownership-type")]
        public string OwnershipType { get; set; }
    }
}
