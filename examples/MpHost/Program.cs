// Example host: does what the management pack's scripts and modules do. It creates the
// COM-visible class that a command names, calls its entry point and prints what it returns.
using System;
using System.Collections.Generic;

namespace MpHost
{
    /// <summary>
    /// Runs one management-pack entry point from the command line. The first argument picks a
    /// lambda from the commands table. That lambda creates the named class, converts the remaining
    /// arguments by position into the method's parameter types and returns the method's result.
    /// Main then prints that result and turns it into the exit code. Entries whose method returns
    /// nothing wrap the call in a block and return null, so they print an empty line and exit 0.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The lookup uses OrdinalIgnoreCase, so "Monitor" and "monitor" find the same entry. Each
        /// lambda indexes its argument array without checking its length. Too few arguments throws
        /// IndexOutOfRangeException, and text that int.Parse, ulong.Parse or bool.Parse reject
        /// throws FormatException. Main catches neither, so the process ends with an unhandled
        /// exception, not exit code 2. Not every entry passes its arguments in order: "trigger x y
        /// z" calls TriggerDiscovery(x, z, y). "discover" supplies the COMPLETE_DISCOVERY constant
        /// itself, and "disk-info" reads no arguments at all.
        /// </summary>
        private static readonly Dictionary<string, Func<string[], object>> commands =
            new Dictionary<string, Func<string[], object>>(StringComparer.OrdinalIgnoreCase)
        {
            // GaldaLor.OM.Server
            { "group-performance", a => new GaldaLor.OM.Server.Counters.GroupPerformance().CommitGroupPerformance(a[0]) },
            { "storage-rate", a => { new GaldaLor.OM.Server.Counters.GroupPerformance().CommitControllerStorageRateCounter(a[0]); return null; } },
            { "snapmirror-status", a => new GaldaLor.OM.Server.SnapMirror.SnapMirror().GetAllControllerSnapMirrorStatus(a[0], ulong.Parse(a[1]), ulong.Parse(a[2])) },
            { "snapmirror-lag", a => { new GaldaLor.OM.Server.SnapMirror.SnapMirror().pushSnapMirrorLagTimeForReportToDB(a[0]); return null; } },

            // GaldaLor.OM.Server.Monitoring
            { "monitor", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().InvokeMonitoringMethod(a[0], a[1]) },
            { "monitor-thresholds", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().InvokeDoubleThresholdMonitoringMethod(a[0], a[1], int.Parse(a[2]), int.Parse(a[3])) },
            { "monitor-connections", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogControllerConnectionProtocolAll(a[0]) },
            { "trap", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogControllerTrap(a[0], a[1], a[2], a[3]) },
            { "protip-volume-dedupe", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogVolumeDedupeStatusProTips(a[0]) },
            { "protip-volume-grow", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogVolumeUsedSpaceForGrowProTip(a[0], int.Parse(a[1]), int.Parse(a[2])) },
            { "protip-volume-online", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogVolumeOnlineStatusProTip(a[0]) },
            { "protip-lun-online", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogLunOnlineStatusProTip(a[0]) },
            { "protip-vm-space-rate", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogVMUsedSpaceRateProTip(a[0], int.Parse(a[1]), int.Parse(a[2]), int.Parse(a[3])) },
            { "protip-vm-thin", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogVMThinProvisioningStatusProTip(a[0]) },
            { "protip-lun-igroup", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogLunIgroupTypeStatusProTip(a[0]) },
            { "protip-lun-space", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogLunUsedSpaceProtip(a[0], int.Parse(a[1]), int.Parse(a[2])) },
            { "protip-vm-replication", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogVMReplicationProtip(a[0], int.Parse(a[1]), int.Parse(a[2])) },
            { "protip-lun-reservation", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogLunSpaceReservationProTip(a[0]) },
            { "protip-snapshot-autodelete", a => new GaldaLor.OM.Server.Monitoring.SCOMMonitoringClass().LogVolumeSnapshotAutoDeleteProTip(a[0]) },

            // GaldaLor.OM.Storage.Tasks
            { "task", a => new GaldaLor.OM.Storage.Tasks.SCOMTaskClass().Execute(a[0], int.Parse(a[1]), a[2], int.Parse(a[3]), bool.Parse(a[4])) },
            { "protip", a => new GaldaLor.OM.Storage.Tasks.SCOMTaskClass().ImplementProTip(a[0], a[1], a[2]) },

            // GaldaLor.OM.Server.Discovery
            { "discover", a => new GaldaLor.OM.Server.Discovery.SCOMDiscoveryClass().DoDiscovery(GaldaLor.OM.Server.Discovery.SCOMDiscoveryClass.COMPLETE_DISCOVERY, a[0]) },
            { "pro-discover", a => new GaldaLor.OM.Server.Discovery.SCOMDiscoveryClass().DoSCVMMProDiscovery(a[0]) },
            { "disk-info", a => string.Join(Environment.NewLine, Array.ConvertAll(new GaldaLor.OM.Server.Discovery.DiskDiscoveryClass().GetDiskInfo(),
                vm => { var t = (System.Collections.Hashtable)vm; return t["VmName"] + " " + t["VmGuid"] + ": " + ((object[])t["VmDisks"]).Length + " controller disk(s)"; })) },
            { "trigger", a => new GaldaLor.OM.Server.Discovery.NetworkDeviceDiscovery().TriggerDiscovery(a[0], a[2], a[1]) },
            { "recent-devices", a => new GaldaLor.OM.Server.Discovery.NetworkDeviceDiscovery().CheckRecentNetworkDevices(a[0]) },

            // GaldaLor.OM.Server.MetroCluster.Library
            { "mc-discover", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMDiscoveryClass().DoDiscovery(a[0]) },
            { "mc-monitor", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMMonitoringClass().InvokeMonitoringMethod(a[0], a[1]) },
            { "mc-protip", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMMonitoringClass().LogMetroClusterMemberTakenOverProTip(a[0]) },
            { "rlm-test", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMTaskClass().TestRlmConnection(a[0], a[1], a[2]) },
            { "rlm-off", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMTaskClass().SetRlmPowerOff(a[0], a[1], a[2]) },
            { "rlm-on", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMTaskClass().SetRlmPowerOn(a[0], a[1], a[2]) },
            { "rlm-status", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMTaskClass().GetRlmPowerStatus(a[0], a[1], a[2]) },
            { "mc-failover", a => new GaldaLor.OM.Server.MetroCluster.Library.SCOMTaskClass().InitiateClusterFailoverOnDisaster(a[0], a[1], bool.Parse(a[2])) },

        };

        /// <summary>
        /// Exit codes: 2 for a missing or unknown command, 1 when the method returned the bool
        /// false, and 0 for anything else, including null and non-bool results.
        /// </summary>
        public static int Main(string[] args)
        {
            Func<string[], object> command;
            // The || short-circuits, so args[0] is read only when at least one argument exists.
            // TryGetValue then leaves command set only for a known name.
            if (args.Length == 0 || !commands.TryGetValue(args[0], out command))
            {
                // The usage text lists the command names in the table's enumeration order.
                Console.Error.WriteLine("usage: MpHost <command> <args...>; commands: " + string.Join(", ", commands.Keys));
                return 2;
            }
            // The array drops the command name and keeps the rest in order. For "task v 1 w 2
            // true", args has 6 entries and rest gets 5: v, 1, w, 2, true.
            string[] rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            // Any exception from argument parsing or from the called class propagates out of Main
            // from here.
            object result = command(rest);
            // WriteLine(object) prints an empty line for null and ToString() otherwise, so a bool
            // shows as True or False.
            Console.WriteLine(result);
            // Only a boxed bool equal to false gives 1. A string "false" or a zero number still
            // gives 0.
            return result is bool && !(bool)result ? 1 : 0;
        }
    }
}
