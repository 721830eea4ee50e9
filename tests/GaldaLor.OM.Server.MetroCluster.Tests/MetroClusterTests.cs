/*
 * Tests the MetroCluster code against the simulated HA pair that MetroClusterFixture sets up:
 * discovery of the controller pair, the event ids each pair check writes, and the tie-breaker's
 * takeover decision. The fixture's constructor runs discovery once, so every test starts with the
 * pair already in the store. Its StoreObjects adds the tie-breaker settings object under the
 * pair's uuid. The takeover test reaches the tie-breaker service's non-public types through
 * reflection and loads their settings and credentials from the management group. It then makes
 * filer2 vanish by marking it down in FilerSim and dropping its pings with iptables, and removes
 * the rule in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using GaldaLor.OM.Server.MetroCluster.Library;
using GaldaLor.OM.Server.Utility;
using GaldaLor.Ontapi.Filer;
using Microsoft.EnterpriseManagement;
using TestSupport;
using Xunit;

namespace GaldaLor.OM.Server.MetroCluster.Tests
{
    /// <summary>
    /// The sample's HA pair on 127.0.10.1/2, the pair's tie-breaker settings (fencing with a wrong
    /// RLM login) and the pair as discovery leaves it.
    /// </summary>
    public sealed class MetroClusterFixture : ControllerFixture
    {
        /// <summary>
        /// Expected uuid of the discovered pair; the settings object below is stored under the same
        /// value, so the tie-breaker finds these settings for this pair.
        /// </summary>
        public const string Uuid = "700000101700000102";

        public MetroClusterFixture() : base("127.0.10.1", "127.0.10.2")
        {
            // Discovery runs here so the pair exists before any test.
            // DiscoveryStoresThePairWithBothControllers runs it again and still expects a single
            // pair object, so a second discovery must not add a duplicate.
            Assert.True(new SCOMDiscoveryClass().DoDiscovery(Server));
        }

        protected override IEnumerable<XElement> StoreObjects(XDocument state, List<XElement> controllers)
        {
            // Appends one object of the tie-breaker settings class as name/value pairs: enabled, a
            // 1 s interval, a 300 s RPO, fencing required, and the same RLM user with the password
            // "wrong" for both controllers. Any fencing login through the RLMs therefore fails,
            // and LogMCTBSettingsState is expected to write 21071 with these settings.
            return base.StoreObjects(state, controllers).Concat(new[] { StoreObject(MCTB_ConfigManager.CONFIG_CLASS, "uuid", Uuid, "Enable", "true",
                "IntervalSeconds", "1", "RpoSeconds", "300", "RequireFencing", "true",
                "Username1", "rlmadmin", "Password1", "wrong", "Username2", "rlmadmin", "Password2", "wrong") });
        }
    }

    public class MetroClusterTests : IClassFixture<MetroClusterFixture>
    {
        private const string Server = MetroClusterFixture.Server;
        private readonly MetroClusterFixture fx;

        public MetroClusterTests(MetroClusterFixture fx)
        {
            this.fx = fx;
        }

        // Runs a check and returns the ids of the AppWatch entries it wrote.
        private string EventIds(Func<bool> check)
        {
            // Ids are joined with single spaces in the order fx.Events returns them, so the
            // theory's expected strings depend on order. The check must return true, or the assert
            // inside the callback fails the test.
            return string.Join(" ", fx.Events(() => Assert.True(check())).Select(e => e.InstanceId));
        }

        [Fact]
        public void DiscoveryStoresThePairWithBothControllers()
        {
            Assert.True(new SCOMDiscoveryClass().DoDiscovery(Server));

            XDocument store = XDocument.Load(fx.StorePath);
            // Single throws when the store holds zero or several pair objects, so this also proves
            // that the second discovery left exactly one.
            XElement pair = store.Root.Elements("object").Single(o => (string)o.Attribute("class") == "DataONTAP.MetroCluster.ControllerPair");
            Func<string, string> property = name => (string)pair.Elements("property").Single(p => (string)p.Attribute("name") == name);
            Assert.Equal(MetroClusterFixture.Uuid, property("uuid"));
            // Paired properties join the first and second controller's values with "<-->", in the
            // order the fixture was given the addresses.
            Assert.Equal("127.0.10.1<-->127.0.10.2", property("ipAddresses"));
            Assert.Equal("filer1<-->filer2", property("names"));
            Assert.Equal("127.0.1.12<-->127.0.1.13", property("rlmAddresses"));
            Assert.Equal("Stretch", property("type"));
            // Exactly two Contains.Controllers relationships must have the pair's id as their
            // source, one for each controller.
            Assert.Equal(2, store.Root.Elements("relationship").Count(r => (string)r.Attribute("source") == (string)pair.Attribute("id")
                && (string)r.Attribute("class") == "DataONTAP.MetroCluster.Contains.Controllers"));
        }

        // The sample pair: mirrored aggregates, both controllers and RLMs configured and answering, cf connected,
        // one unowned disk, not fabric; the tie-breaker settings require fencing with an RLM login that fails.
        [Theory]
        [InlineData("LogAggregateMirrorState", "21010 21020")]
        [InlineData("LogNetworkInterfacePingState", "21030")]
        [InlineData("LogRlmInterfaceConfigState", "21050")]
        [InlineData("LogClusterState", "21060")]
        [InlineData("LogMCTBSettingsState", "21071")]
        [InlineData("LogDiskOwnership", "21081")]
        [InlineData("LogDiskFabricConnections", "21093")]
        public void EachCheckWritesThePairsEvent(string check, string ids)
        {
            Assert.Equal(ids, EventIds(() => new SCOMMonitoringClass().InvokeMonitoringMethod(Server, check)));
        }

        // The tie-breaker's decision: with both controllers answering there is no takeover; when filer2 stops
        // answering (down in FilerSim, its pings dropped) filer1 is the survivor and is made to take over.
        [Fact]
        public void TakeoverOnlyWhenOneSideIsLost()
        {
            // The service types are looked up by name in the loaded assembly; the master monitor
            // is a singleton read from its static Instance property, and the rest are non-public
            // instance members reached with these flags.
            Assembly service = Assembly.Load("MCTB_Service");
            Type masterType = service.GetType("GaldaLor.OM.Server.MetroCluster.TieBreakerService.MCMasterMonitor");
            Type monitorType = service.GetType("GaldaLor.OM.Server.MetroCluster.TieBreakerService.MCMonitor");
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            object master = masterType.GetProperty("Instance").GetValue(null);
            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            // Both refreshes load the master's data from the management group before
            // GetMCTBConfigData is read for the pair below.
            masterType.GetMethod("RefreshMCTBConfigData", flags).Invoke(master, new object[] { mg });
            masterType.GetMethod("RefreshCredentials", flags).Invoke(master, new object[] { mg });
            MetroClusterPair pair = SCOMMonitoringClass.GetMetroClusters(mg).Single();
            object monitor = Activator.CreateInstance(monitorType, pair.uuid, pair.names, pair.addresses, pair.rlmAddresses);
            // The monitor's config field is set directly to the master's settings for this uuid.
            // The dynamic cast lets the call be made without a compiled reference to the master's
            // type.
            monitorType.GetField("config", flags).SetValue(monitor, ((dynamic)master).GetMCTBConfigData(pair.uuid));
            MethodInfo decide = monitorType.GetMethod("GetFilerForCFOD", flags);
            // Invoke copies out and ref results back into this array. After a call that decides on
            // a takeover, args[0] holds the filer that GetFilerForCFOD chose and args[1] a number,
            // which is expected to be 1 when filer1 survives.
            object[] args = { null, -1 };

            // Both controllers answer, so no takeover is chosen.
            Assert.False((bool)decide.Invoke(monitor, args));

            try
            {
                // For the length of the callback, WithState marks the last controller in
                // FilerSim's state, filer2, as down.
                fx.WithState(state => state.Root.Elements("controller").Last().SetAttributeValue("up", "false"), () =>
                {
                    // Pings to filer2's address still get answered while FilerSim only marks it
                    // down, so an iptables rule drops them as well. The inner finally deletes the
                    // rule even when an assert fails.
                    Iptables("-I", fx.Addresses[1]);
                    try
                    {
                        Assert.True((bool)decide.Invoke(monitor, args));
                        Assert.Equal(1, args[1]);
                        // The filer chosen above is passed to the failover call, which must report
                        // success; FilerSim's saved cf-status then reads TAKEN OVER.
                        Assert.True((bool)monitorType.GetMethod("IssueClusterFailoverOnDisaster", flags).Invoke(monitor, new[] { args[0] }));
                        Assert.Equal("TAKEN OVER", (string)XDocument.Load(fx.StatePath).Descendants("cf-status").First().Element("state"));
                    }
                    finally { Iptables("-D", fx.Addresses[1]); }
                });
            }
            finally
            {
                // FilerSim serves filer2 again within a second of the change.
                for (int i = 0; i < 50 && !Listening(fx.Addresses[1]); i++) System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Returns true when a TCP connection to port 80 succeeds; a refused or unreachable
        /// connection throws SocketException and gives false. The outer finally polls it up to 50
        /// times, 100 ms apart (5 s at most), so later tests don't reach filer2 before FilerSim
        /// serves it again.
        /// </summary>
        private static bool Listening(string address)
        {
            try { using (new System.Net.Sockets.TcpClient(address, 80)) return true; }
            catch (System.Net.Sockets.SocketException) { return false; }
        }

        /// <summary>Drops (-I) or again answers (-D) the pings to an address, as a controller gone from the network.</summary>
        private static void Iptables(string op, string address)
        {
            // Runs iptables without a shell. -I inserts the DROP rule at the head of INPUT and -D
            // deletes a rule with the same spec, so both calls must build identical arguments.
            Process p = Process.Start(new ProcessStartInfo("iptables", op + " INPUT -d " + address + " -p icmp --icmp-type echo-request -j DROP") { UseShellExecute = false });
            p.WaitForExit();
            // A nonzero exit, for example from missing privileges, fails the test.
            Assert.Equal(0, p.ExitCode);
        }
    }
}
