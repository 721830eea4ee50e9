/*
 * Reply to nfs-monitor-list; each hostaddr child of the hosts wrapper becomes one entry of the
 * Hosts array.
 */
namespace GaldaLor.Ontapi.Filer.Nfs;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class NfsMonitorListResult : ApiResult {
    [XmlArray("hosts")]
    [XmlArrayItem("hostaddr")]
    [Required]
    public Hostaddr[] Hosts {

        get;
        set;

    }
}
