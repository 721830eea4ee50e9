/*
 * Runs SCOMMonitoringClass's checks against MonitoringFixture's controllers and asserts on the
 * event log entries each run writes: their instance ids, levels and message text. Most runs are
 * expected to return false because the store holds a third controller without credentials, so the
 * tests pass false as the expected result to fx.Events. Tests that need other controller data
 * change FilerSim's state through fx.WithState and run the check inside its callback. xUnit builds
 * a new test class instance for each test, so each test gets a fresh SCOMMonitoringClass.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace GaldaLor.OM.Server.Monitoring.Tests
{
    public class MonitoringTests : IClassFixture<MonitoringFixture>
    {
        private const string Server = MonitoringFixture.Server;
        private readonly MonitoringFixture fx;
        private readonly SCOMMonitoringClass monitoring = new SCOMMonitoringClass();

        public MonitoringTests(MonitoringFixture fx)
        {
            this.fx = fx;
        }

        /// <summary>
        /// Ids are joined in the order given; callers sort first wherever the order of writing is
        /// not what the assertion compares.
        /// </summary>
        private static string Ids(IEnumerable<EventLogEntry> events)
        {
            return string.Join(" ", events.Select(e => e.InstanceId));
        }

        // The controller without credentials makes the run false; the others are still checked (1001 is filer2's).
        [Theory]
        [InlineData("LogGlobalSystemHealth", "1000 1001")]
        [InlineData("LogControllerClusterStatus", "1010")]
        [InlineData("LogControllerConnectionProtocol", "1021")]
        [InlineData("LogAggregateState", "3010")]
        [InlineData("LogVolumeState", "4010 4012")]
        [InlineData("LogQuotaHealth", "4033 5033")]
        [InlineData("LogLunState", "6010 6012")]
        [InlineData("LogDiskState", "8000 8002")]
        [InlineData("LogShelfState", "7000 9000 10000 10002")]
        [InlineData("LogSnapMirrorState", "4040 4043 5040")]
        public void EachCheckWritesEachControllersStateEvents(string check, string ids)
        {
            // Entries are grouped by id, one kept per id, and sorted numerically, so the expected
            // string lists each distinct id once, however many objects wrote it. For example,
            // writes of 4012, 4010, 4010 compare as "4010 4012".
            List<EventLogEntry> events = fx.Events(() => monitoring.InvokeMonitoringMethod(Server, check), false);
            Assert.Equal(ids, Ids(events.GroupBy(e => e.InstanceId).Select(g => g.First()).OrderBy(e => e.InstanceId)));
        }

        [Fact]
        public void ChangedControllerStateChangesTheEvent()
        {
            // vol2 is switched online in FilerSim's state. The one entry whose message holds the
            // id b0000001-…003 must now carry 4010.
            fx.WithState(s => s.Descendants("volume-info").First(v => (string)v.Element("name") == "vol2").SetElementValue("state", "online"),
                () => Assert.Equal(4010, fx.Events(() => monitoring.InvokeMonitoringMethod(Server, "LogVolumeState"), false)
                    .Single(e => e.Message.Contains("b0000001-0000-0000-0000-000000000003")).InstanceId));
        }

        // Used space equal to a threshold counts as reaching it, critical first; each value is stored as performance data.
        [Fact]
        public void ThresholdsAreInclusiveAndTheValueIsStored()
        {
            // aggr0 of filer1 is 60 % used, of filer2 90 %.
            Assert.Equal("3002 3002", Ids(fx.Events(() => monitoring.InvokeDoubleThresholdMonitoringMethod(Server, "LogAggregateUsedSpace", 50, 60), false)));
            // The arguments are the lower and the higher threshold. With 60 and 61, filer1's 60 %
            // is below 61 but equals 60, giving 3001, and filer2's 90 % reaches 61, giving 3002.
            // The run before shows that equality with the higher threshold also counts: 60 of 60
            // gives 3002.
            Assert.Equal("3001 3002", Ids(fx.Events(() => monitoring.InvokeDoubleThresholdMonitoringMethod(Server, "LogAggregateUsedSpace", 60, 61), false)));
            // With 61 and 91, filer1's 60 % reaches neither threshold (3000), and filer2's 90 %
            // reaches only 61 (3001).
            Assert.Equal("3000 3001", Ids(fx.Events(() => monitoring.InvokeDoubleThresholdMonitoringMethod(Server, "LogAggregateUsedSpace", 61, 91), false)));
            // Each run adds perf elements to the store; Last takes this instance's most recent
            // one, from the third run. Its value is the used percentage, which doesn't depend on
            // the thresholds.
            XElement perf = XDocument.Load(fx.StorePath).Descendants("perf")
                .Last(p => (string)p.Attribute("instance") == "a0000001-0000-0000-0000-000000000001");
            Assert.Equal(60.0, (double)perf.Attribute("value"));
        }

        // One quota over its hard limit and another only over its threshold, on the volume and on qtree q1 (whose
        // quota is over its soft limit): each event keeps the critical id beside the Error level.
        [Fact]
        public void QuotaThresholdHitAfterAnOverrunKeepsTheCriticalId()
        {
            fx.WithState(s =>
            {
                XElement controller = s.Root.Elements("controller").First();
                // vol1, the volume the added quotas name, gets its quota-init element set in the
                // changed state.
                controller.Descendants("volume-info").First(v => (string)v.Element("name") == "vol1").SetElementValue("quota-init", 100);
                // The arguments are qtree, hard disk limit, threshold and disk used; an empty
                // qtree is the volume's own quota and "-" means no limit. The first quota uses
                // 1000 of a 1000 limit, and the other two use 600 against a threshold of 500.
                controller.Element("quotas").Add(Quota("", "1000", "-", "1000"), Quota("", "-", "500", "600"), Quota("q1", "-", "500", "600"));
            }, () =>
            {
                List<EventLogEntry> events = fx.Events(() => monitoring.InvokeMonitoringMethod(Server, "LogQuotaHealth"), false);
                // Integer division drops the last digit to select the family, e.g. 4032 / 10 = 403
                // for the volume and 5032 / 10 = 503 for the qtree; the message filter keeps the
                // entries for one id.
                EventLogEntry volume = events.Single(e => e.InstanceId / 10 == 403 && e.Message.Contains("b0000001-0000-0000-0000-000000000002"));
                EventLogEntry qtree = events.Single(e => e.InstanceId / 10 == 503 && e.Message.Contains("b0000001-0000-0000-0000-000000000002"));
                // Both entries must keep the 2 id at Error level, even though a threshold hit is
                // also found after the overrun.
                Assert.Equal("4032 Error, 5032 Error", volume.InstanceId + " " + volume.EntryType + ", " + qtree.InstanceId + " " + qtree.EntryType);
            });
        }

        /// <summary>
        /// Builds one user quota-info record for vol1 in FilerSim's layout; soft and file limits
        /// are "-" and files-used is 1.
        /// </summary>
        private static XElement Quota(string qtree, string diskLimit, string threshold, string diskUsed)
        {
            return new XElement("quota-info", new XElement("quota-type", "user"), new XElement("volume", "vol1"), new XElement("qtree", qtree),
                new XElement("disk-limit", diskLimit), new XElement("soft-disk-limit", "-"), new XElement("threshold", threshold),
                new XElement("file-limit", "-"), new XElement("soft-file-limit", "-"), new XElement("disk-used", diskUsed), new XElement("files-used", "1"));
        }

        // The trap number's last digit is the severity: 1-4 error, 5 warning, 6-8 information, else unknown.
        [Fact]
        public void TrapSeverityIsTheLastDigitOfTheTrapNumber()
        {
            string address = fx.Addresses[0];
            // Each key is the trap number appended to the prefix, and each value is the expected
            // id and level. 13 ends in 3: 20003 Error. 25: 20005 Warning. 87: 20007 Information.
            // 90 ends in 0, outside 1-8: 20000, still logged as Information.
            var traps = new Dictionary<string, string> { { "13", "20003 Error" }, { "25", "20005 Warning" }, { "87", "20007 Information" }, { "90", "20000 Information" } };
            foreach (var trap in traps)
            {
                // Assert.Single requires exactly one entry for each trap.
                EventLogEntry entry = Assert.Single(fx.Events(() => monitoring.LogControllerTrap(address, "filer1", "1.3.6.1.4.1.789.0." + trap.Key, "m")));
                Assert.Equal(trap.Value, entry.InstanceId + " " + entry.EntryType);
            }
            // A trap under a different prefix writes nothing and makes the call return false.
            Assert.Empty(fx.Events(() => monitoring.LogControllerTrap(address, "filer1", "1.3.6.1.4.1.9.0.13", "m"), false));
        }

        [Fact]
        public void ControllerWithoutCredentialsGetsTheConnectionFailedEvent()
        {
            List<EventLogEntry> events = fx.Events(() => monitoring.LogControllerConnectionProtocolAll(Server));
            Assert.Equal("1021 1021 1022", Ids(events));
            Assert.Contains(MonitoringFixture.WithoutCredentials, events[2].Message);
        }

        // One event per VM of the store's PRO classes: vm1's volume is online, vm2's offline.
        [Fact]
        public void ProTipWritesOneEventPerVm()
        {
            List<EventLogEntry> events = fx.Events(() => monitoring.LogVolumeOnlineStatusProTip(Server));
            Assert.Equal("330 331", Ids(events.OrderBy(e => e.InstanceId)));
            // vm2's storage is on vol2, which is offline, so its 331 entry carries the "Storage:
            // address,name,volume" line that ImplementProTip later parses.
            Assert.Contains("Storage: 127.0.3.1,filer1,vol2", events.Single(e => e.InstanceId == 331).Message);
        }

        // Both VMs' storage is on filer1: once it is found unreachable, the second VM's LUNs are unknown too, not online.
        [Fact]
        public void EveryVmOnAnUnreachableControllerIsUnknown()
        {
            // Marking the first controller down in FilerSim must give one 343 entry for each of
            // the two VMs.
            fx.WithState(s => s.Root.Elements("controller").First().SetAttributeValue("up", "false"),
                () => Assert.Equal("343 343", Ids(fx.Events(() => monitoring.LogLunOnlineStatusProTip(Server)))));
        }
    }
}
