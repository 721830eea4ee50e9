/*
 * Runs GaldaLor.OM.Server's group performance, storage rate and SnapMirror jobs against
 * ServerFixture's three stored controllers. The tests then read back what the jobs wrote:
 * performance samples through Values, and generated summary or SnapMirror objects. A test that
 * needs history seeds it with Insert, which stores a custom sample on a controller at a chosen
 * time before the job runs. The tests reconnect to the management group after a job before
 * reading. They compare the last sample of a series, because the tests share the fixture's store
 * and may add to the same counters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Server.Counters;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using TestSupport;
using Xunit;

namespace GaldaLor.OM.Server.Tests
{
    /// <summary>The sample's two controllers on 127.0.0.61/62; 127.0.0.63 is stored with a wrong password.</summary>
    public sealed class ServerFixture : ControllerFixture
    {
        /// <summary>
        /// Passing a third address stores it as a controller too, so the Controllers health summary
        /// counts 3 although the wrong password keeps it out of the storage figures.
        /// </summary>
        public ServerFixture() : base("127.0.0.61", "127.0.0.62", "127.0.0.63") { }
    }

    /// <summary>GaldaLor.OM.Server's jobs as the management pack host calls them, against FilerSim and the store.</summary>
    public class ServerTests : IClassFixture<ServerFixture>
    {
        private const string Server = ControllerFixture.Server;
        private readonly ServerFixture fx;

        public ServerTests(ServerFixture fx) { this.fx = fx; }

        /// <summary>
        /// Builds an equality criteria on object, counter and instance names, then flattens every
        /// matching series' samples from the last 24 hours into nullable values, in the order
        /// GetValues returns them.
        /// </summary>
        private static List<double?> Values(ManagementGroup mg, string objectName, string counter, string instance)
        {
            return mg.GetMonitoringPerformanceData(new MonitoringPerformanceDataCriteria(
                    "ObjectName = '" + objectName + "' AND CounterName = '" + counter + "' AND InstanceName = '" + instance + "'"))
                .SelectMany(p => p.GetValues(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow)).Select(v => v.SampleValue).ToList();
        }

        /// <summary>
        /// Stores one custom sample on the DataONTAP.Controller object found by IP; the chosen time
        /// lets a test place history before the job reads it.
        /// </summary>
        private static void Insert(ManagementGroup mg, string ip, string counter, double value, DateTime time)
        {
            CustomMonitoringPerformanceData data = new CustomMonitoringPerformanceData("DataONTAP.Controller", counter, value);
            data.InstanceName = ip;
            data.TimeSampled = time;
            ControllerUtils.GetSCOMController(mg, System.Net.IPAddress.Parse(ip)).InsertCustomMonitoringPerformanceData(data);
        }

        [Fact]
        public void GroupPerformanceStoresGroupControllerAndAggregateValuesAndSummaries()
        {
            ManagementGroup mg = Utils.ConnectToManagementGroup(Server);
            // Latencies of 2 and 4 five minutes ago must average to 3 for the group.
            Insert(mg, "127.0.0.61", "Controller average total latency (ms)", 2, DateTime.UtcNow.AddMinutes(-5));
            Insert(mg, "127.0.0.62", "Controller average total latency (ms)", 4, DateTime.UtcNow.AddMinutes(-5));

            Assert.True(new GroupPerformance().CommitGroupPerformance(Server));

            mg = Utils.ConnectToManagementGroup(Server);
            // The third argument of Assert.Equal is the precision, comparing to six decimal
            // places.
            Assert.Equal(3, Values(mg, "DataONTAP.Controller.Group", "Group Average Latency (ms)", "DataONTAP.Controller.Group").Last().Value, 6);
            // aggr0 of filer1 is 60% used, aggr0 of filer2 90%, both 1 TB; filer3 (wrong password) adds nothing.
            Assert.Equal(75, Values(mg, "DataONTAP.Controller.Group", "Group Storage Utilization (%)", "DataONTAP.Controller.Group").Last().Value, 6);
            Assert.Equal(60, Values(mg, "DataONTAP.Controller", "Controller Storage Utilization (%)", "127.0.0.61").Last().Value, 6);
            // The controller with the wrong password never gets a utilization sample.
            Assert.Empty(Values(mg, "DataONTAP.Controller", "Controller Storage Utilization (%)", "127.0.0.63"));
            // The aggregate's counter is stored under the aggregate's id rather than an address.
            Assert.Equal(90, Values(mg, "DataONTAP.Controller.Storage.Aggregate", "Controller Storage Utilization (%)", "a0000002-0000-0000-0000-000000000001").Last());

            // ToDictionary throws if two summaries share a name, so each name here is unique.
            Dictionary<string, SummaryStatsStorageUtilization> summaries = SummaryStatsStorageUtilization.GetGeneratedObjects(mg).ToDictionary(s => s.MC_ObjectName);
            Assert.Equal(new[] { "Aggregates", "Disks", "Disks (spare)", "LUNs", "Qtrees", "Volumes", "Volumes (dedup)" }, summaries.Keys.OrderBy(k => k));
            // Summary values are strings: a count of 2 aggregates and "75%", the same 75 as the
            // group utilization above.
            Assert.Equal("2", summaries["Aggregates"].MC_Total);
            Assert.Equal("75%", summaries["Aggregates"].MC_UsedPercentage);
            Assert.Equal("6", summaries["Volumes"].MC_Total);
            Assert.Equal("1", summaries["Volumes (dedup)"].MC_Total);
            // Unlike the storage summaries, the health summary's total is numeric and counts all
            // three stored controllers.
            Assert.Equal(3, SummaryStatsHealth.GetGeneratedObjects(mg).Single(s => s.MC_ObjectName == "Controllers").MC_Total);
        }

        [Fact]
        public void StorageRateIsTheChangeOfTheControllerUtilizationOverTheDay()
        {
            ManagementGroup mg = Utils.ConnectToManagementGroup(Server);
            // Worked through: a 50 % sample an hour ago, then the group job writes filer2's
            // current 90 %, so the rate job must store 90 − 50 = 40.
            Insert(mg, "127.0.0.62", "Controller Storage Utilization (%)", 50, DateTime.UtcNow.AddHours(-1));
            Assert.True(new GroupPerformance().CommitGroupPerformance(Server));

            new GroupPerformance().CommitControllerStorageRateCounter(Server);

            Assert.Equal(40, Values(Utils.ConnectToManagementGroup(Server), "DataONTAP.Controller", "Storage Rate Of Change On Controller (%)", "127.0.0.62").Last().Value, 6);
        }

        [Fact]
        public void SnapMirrorStatusDiscoversTheRelationshipsAndWarnsOfTheLag()
        {
            bool result = false;
            SnapMirror.SnapMirror snapMirror = new SnapMirror.SnapMirror();
            // result is set inside the callback because fx.Events receives the run as an action;
            // 4320 and 8640 are the warning and critical thresholds in minutes.
            List<EventLogEntry> events = fx.Events(() => result = snapMirror.GetAllControllerSnapMirrorStatus(Server, 4320, 8640));

            Assert.True(result);
            // Two relationships are discovered; their destination paths are sorted before
            // comparing.
            Assert.Equal(new[] { "filer2:/vol/vol1m/q1", "filer2:vol1m" },
                ControllerSnapMirror.GetGeneratedObjects(Utils.ConnectToManagementGroup(Server)).Select(m => m.MC_DestinationPath).OrderBy(d => d));
            // 400000 s of lag is 6666 minutes: past the warning threshold, short of the critical one.
            EventLogEntry warning = Assert.Single(events, e => e.InstanceId == 11001 && e.Message.Contains("Destination: filer2:vol1m"));
            Assert.Equal(EventLogEntryType.Warning, warning.EntryType);
            Assert.Contains("6666 minutes exceeds the warning threshold of 4320", warning.Message);
            // A successful transfer on vol1m writes a 4040 entry as well as the lag warning.
            Assert.Contains(events, e => e.InstanceId == 4040 && e.Message.Contains("Volume vol1m successfully transferred."));
            // run again, the same instance writes this run's events only
            Assert.Equal(events.Count, fx.Events(() => snapMirror.GetAllControllerSnapMirrorStatus(Server, 4320, 8640)).Count);
        }

        [Fact]
        public void SnapMirrorLagIsStoredPerRelationshipAndPerDestinationController()
        {
            // The status run comes first so that the relationships and their lag exist before the
            // lag push reads them.
            Assert.True(new SnapMirror.SnapMirror().GetAllControllerSnapMirrorStatus(Server, 4320, 8640));

            new SnapMirror.SnapMirror().pushSnapMirrorLagTimeForReportToDB(Server);

            ManagementGroup mg = Utils.ConnectToManagementGroup(Server);
            // The per-relationship value 111 matches the 400000 s lag in whole hours (400000 /
            // 3600 = 111.1); the per-controller average for filer2 is compared as 111.1 to six
            // places.
            Assert.Equal(111, Values(mg, "DataONTAP.Controller.SnapMirror", "SnapMirror Longest Lag Time", "Controller SnapMirror Object = filer1:vol1 -> filer2:vol1m").Last());
            Assert.Equal(111.1, Values(mg, "DataONTAP.Controller", "SnapMirror Average Lag Time Per Controller", "127.0.0.62").Last().Value, 6);
        }
    }
}
