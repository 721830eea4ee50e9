/*
 * Sends nfs-monitor-remove, shaped like NfsMonitorAdd: a required hosts wrapper of hostaddr
 * entries.
 */
namespace GaldaLor.Ontapi.Filer.Nfs;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("nfs-monitor-remove")]
public class NfsMonitorRemove : NaApi<NfsMonitorRemoveResult> {
    [XmlArray("hosts")]
    [XmlArrayItem("hostaddr")]
    [Required]
    public Hostaddr[] Hosts {

        get;
        set;

    }
}
