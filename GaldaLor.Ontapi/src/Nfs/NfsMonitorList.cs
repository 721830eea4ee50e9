/*
 * Sends nfs-monitor-list with no parameters; the host list comes back in NfsMonitorListResult.
 */
namespace GaldaLor.Ontapi.Filer.Nfs;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("nfs-monitor-list")]
public class NfsMonitorList : NaApi<NfsMonitorListResult> {
}
