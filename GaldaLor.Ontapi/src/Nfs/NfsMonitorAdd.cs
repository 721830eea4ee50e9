/*
 * Sends nfs-monitor-add; Hosts is written as a hosts wrapper with one hostaddr child per array
 * entry.
 */
namespace GaldaLor.Ontapi.Filer.Nfs;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("nfs-monitor-add")]
public class NfsMonitorAdd : NaApi<NfsMonitorAddResult> {
    [XmlArray("hosts")]
    [XmlArrayItem("hostaddr")]
    [Required]
    public Hostaddr[] Hosts {

        get;
        set;

    }
}
