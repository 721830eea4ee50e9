using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using FilerSim;
using GaldaLor.OM.Server.MetroCluster.Library;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;
using GaldaLor.Ontapi.Filer;
using Microsoft.EnterpriseManagement;
using Xunit;

namespace GaldaLor.OM.Server.MetroCluster.Tests
{
    /// <summary>
    /// FilerSim serving its sample HA pair (moved to 127.0.10.1/2), a store with both controllers, their
    /// credentials and the pair's tie-breaker settings (fencing with a wrong RLM login), the pair as
    /// discovery leaves it, and the AppWatch event log written to files.
    /// </summary>
    public sealed class MetroClusterFixture : IDisposable
    {
        public const string Server = "MS1";
        public const string Uuid = "700000101700000102";
        public static readonly string[] Addresses = { "127.0.10.1", "127.0.10.2" };
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "mc-test-" + Guid.NewGuid().ToString("N"));
        public readonly string StatePath;
        private readonly Simulator simulator;

        public MetroClusterFixture()
        {
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Dir, "eventlog"));
            Environment.SetEnvironmentVariable("OPSMGR_STORE", Path.Combine(Dir, "store.xml"));

            XDocument state = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-state.xml"));
            List<XElement> controllers = state.Root.Elements("controller").ToList();
            for (int i = 0; i < controllers.Count; i++) controllers[i].SetAttributeValue("address", Addresses[i]);
            StatePath = Path.Combine(Dir, "state.xml");
            state.Save(StatePath);
            simulator = new Simulator(StatePath);
            simulator.Start();

            string[] config = { "uuid", Uuid, "Enable", "true", "IntervalSeconds", "1", "RpoSeconds", "300", "RequireFencing", "true",
                "Username1", "rlmadmin", "Password1", "wrong", "Username2", "rlmadmin", "Password2", "wrong" };
            new XDocument(new XElement("store", new XAttribute("name", "GaldaLor"),
                new XAttribute("managementPacks", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldaLor.ManagementPack.xml")),
                new XElement("managementServer", new XAttribute("name", Server)),
                Addresses.Select(a => StoreObject("DataONTAP.Controller", "ipAddress", a)),
                StoreObject(MCTB_ConfigManager.CONFIG_CLASS, config)))
                .Save(Path.Combine(Dir, "store.xml"));
            new CredentialsManager().SaveCredentials(SCOMUtilsClass.ConnectToManagementGroup(Server), controllers.ToDictionary(
                c => (string)c.Attribute("address"),
                c => new FilerCreds((string)c.Descendants("system-name").First(), "root", "secret", "", false)));
            Assert.True(new SCOMDiscoveryClass().DoDiscovery(Server));
        }

        private static XElement StoreObject(string className, params string[] properties)
        {
            return new XElement("object", new XAttribute("class", className),
                Enumerable.Range(0, properties.Length / 2).Select(i =>
                    new XElement("property", new XAttribute("name", properties[2 * i]), properties[2 * i + 1])));
        }

        /// <summary>Runs a check and returns the ids of the AppWatch entries it wrote.</summary>
        public string EventIds(Func<bool> check)
        {
            int before = EventLog.Exists("AppWatch") ? new EventLog("AppWatch").Entries.Count : 0;
            Assert.True(check());
            return string.Join(" ", new EventLog("AppWatch").Entries.Cast<EventLogEntry>().Skip(before).Select(e => e.InstanceId));
        }

        public void Dispose()
        {
            simulator.Dispose();
            Directory.Delete(Dir, true);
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

        [Fact]
        public void DiscoveryStoresThePairWithBothControllers()
        {
            Assert.True(new SCOMDiscoveryClass().DoDiscovery(Server));

            XDocument store = XDocument.Load(Path.Combine(fx.Dir, "store.xml"));
            XElement pair = store.Root.Elements("object").Single(o => (string)o.Attribute("class") == "DataONTAP.MetroCluster.ControllerPair");
            Func<string, string> property = name => (string)pair.Elements("property").Single(p => (string)p.Attribute("name") == name);
            Assert.Equal(MetroClusterFixture.Uuid, property("uuid"));
            Assert.Equal("127.0.10.1<-->127.0.10.2", property("ipAddresses"));
            Assert.Equal("filer1<-->filer2", property("names"));
            Assert.Equal("127.0.1.12<-->127.0.1.13", property("rlmAddresses"));
            Assert.Equal("Stretch", property("type"));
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
            Assert.Equal(ids, fx.EventIds(() => new SCOMMonitoringClass().InvokeMonitoringMethod(Server, check)));
        }

        // The tie-breaker's decision: with both controllers answering there is no takeover; when filer2 stops
        // answering (down in FilerSim, its pings dropped) filer1 is the survivor and is made to take over.
        [Fact]
        public void TakeoverOnlyWhenOneSideIsLost()
        {
            Assembly service = Assembly.Load("MCTB_Service");
            Type masterType = service.GetType("GaldaLor.OM.Server.MetroCluster.TieBreakerService.MCMasterMonitor");
            Type monitorType = service.GetType("GaldaLor.OM.Server.MetroCluster.TieBreakerService.MCMonitor");
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            object master = masterType.GetProperty("Instance").GetValue(null);
            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            masterType.GetMethod("RefreshMCTBConfigData", flags).Invoke(master, new object[] { mg });
            masterType.GetMethod("RefreshCredentials", flags).Invoke(master, new object[] { mg });
            MetroClusterPair pair = SCOMMonitoringClass.GetMetroClusters(mg).Single();
            object monitor = Activator.CreateInstance(monitorType, pair.uuid, pair.names, pair.addresses, pair.rlmAddresses);
            monitorType.GetField("config", flags).SetValue(monitor, ((dynamic)master).GetMCTBConfigData(pair.uuid));
            MethodInfo decide = monitorType.GetMethod("GetFilerForCFOD", flags);
            object[] args = { null, -1 };

            Assert.False((bool)decide.Invoke(monitor, args));

            string original = File.ReadAllText(fx.StatePath);
            XDocument state = XDocument.Parse(original);
            state.Root.Elements("controller").Last().SetAttributeValue("up", "false");
            state.Save(fx.StatePath);
            Iptables("-I", MetroClusterFixture.Addresses[1]);
            try
            {
                Assert.True((bool)decide.Invoke(monitor, args));
                Assert.Equal(1, args[1]);
                Assert.True((bool)monitorType.GetMethod("IssueClusterFailoverOnDisaster", flags).Invoke(monitor, new[] { args[0] }));
                Assert.Equal("TAKEN OVER", (string)XDocument.Load(fx.StatePath).Descendants("cf-status").First().Element("state"));
            }
            finally
            {
                Iptables("-D", MetroClusterFixture.Addresses[1]);
                File.WriteAllText(fx.StatePath, original);
                // FilerSim serves filer2 again within a second of the change.
                for (int i = 0; i < 50 && !Listening(MetroClusterFixture.Addresses[1]); i++) System.Threading.Thread.Sleep(100);
            }
        }

        private static bool Listening(string address)
        {
            try { using (new System.Net.Sockets.TcpClient(address, 80)) return true; }
            catch (System.Net.Sockets.SocketException) { return false; }
        }

        /// <summary>Drops (-I) or again answers (-D) the pings to an address, as a controller gone from the network.</summary>
        private static void Iptables(string op, string address)
        {
            Process p = Process.Start(new ProcessStartInfo("iptables", op + " INPUT -d " + address + " -p icmp --icmp-type echo-request -j DROP") { UseShellExecute = false });
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
    }
}
