// Example host: does what the management pack's scripts and modules do. It creates the
// COM-visible class that a command names, calls its entry point and prints what it returns.
using System;
using System.Collections.Generic;

namespace MpHost
{
    public static class Program
    {
        private static readonly Dictionary<string, Func<string[], object>> commands =
            new Dictionary<string, Func<string[], object>>(StringComparer.OrdinalIgnoreCase)
        {
            // 002

            // 003

            // 004

            // 009
            { "discover", a => new GaldaLor.OM.Server.Discovery.SCOMDiscoveryClass().DoDiscovery(GaldaLor.OM.Server.Discovery.SCOMDiscoveryClass.COMPLETE_DISCOVERY, a[0]) },
            { "pro-discover", a => new GaldaLor.OM.Server.Discovery.SCOMDiscoveryClass().DoSCVMMProDiscovery(a[0]) },
            { "disk-info", a => string.Join(Environment.NewLine, Array.ConvertAll(new GaldaLor.OM.Server.Discovery.DiskDiscoveryClass().GetDiskInfo(),
                vm => { var t = (System.Collections.Hashtable)vm; return t["VmName"] + " " + t["VmGuid"] + ": " + ((object[])t["VmDisks"]).Length + " controller disk(s)"; })) },
            { "trigger", a => new GaldaLor.OM.Server.Discovery.NetworkDeviceDiscovery().TriggerDiscovery(a[0], a[2], a[1]) },
            { "recent-devices", a => new GaldaLor.OM.Server.Discovery.NetworkDeviceDiscovery().CheckRecentNetworkDevices(a[0]) },

            // 010

        };

        public static int Main(string[] args)
        {
            Func<string[], object> command;
            if (args.Length == 0 || !commands.TryGetValue(args[0], out command))
            {
                Console.Error.WriteLine("usage: MpHost <command> <args...>; commands: " + string.Join(", ", commands.Keys));
                return 2;
            }
            string[] rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            object result = command(rest);
            Console.WriteLine(result);
            return result is bool && !(bool)result ? 1 : 0;
        }
    }
}
