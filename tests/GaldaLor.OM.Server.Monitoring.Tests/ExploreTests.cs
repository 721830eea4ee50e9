using System;
using System.Diagnostics;
using Xunit;
using Xunit.Abstractions;

namespace GaldaLor.OM.Server.Monitoring.Tests
{
    public class ExploreTests : IClassFixture<MonitoringFixture>
    {
        private readonly MonitoringFixture fx; private readonly ITestOutputHelper o;
        public ExploreTests(MonitoringFixture fx, ITestOutputHelper o) { this.fx = fx; this.o = o; }

        [Fact]
        public void Explore()
        {
            var m = new SCOMMonitoringClass();
            foreach (string name in new[] { "LogGlobalSystemHealth", "LogControllerClusterStatus", "LogControllerConnectionProtocol", "LogAggregateState", "LogVolumeState", "LogQuotaHealth", "LogLunState", "LogDiskState", "LogShelfState", "LogSnapMirrorState" })
            {
                bool r = false; var evs = fx.Events(() => { r = m.InvokeMonitoringMethod(MonitoringFixture.Server, name); return true; });
                o.WriteLine("== " + name + " -> " + r);
                foreach (EventLogEntry e in evs) o.WriteLine(e.InstanceId + " " + e.EntryType + " cat" + e.CategoryNumber + " | " + e.Message.Replace("\n", " / "));
            }
            foreach (string name in new[] { "LogAggregateUsedSpace", "LogVolumeUsedSpace", "LogVolumeUsedInodes" })
            {
                bool r = false; var evs = fx.Events(() => { r = m.InvokeDoubleThresholdMonitoringMethod(MonitoringFixture.Server, name, 80, 90); return true; });
                o.WriteLine("== " + name + " -> " + r);
                foreach (EventLogEntry e in evs) o.WriteLine(e.InstanceId + " " + e.EntryType + " cat" + e.CategoryNumber + " | " + e.Message.Replace("\n", " / "));
            }
            {
                bool r = false; var evs = fx.Events(() => { r = m.LogControllerConnectionProtocolAll(MonitoringFixture.Server); return true; });
                o.WriteLine("== all -> " + r);
                foreach (EventLogEntry e in evs) o.WriteLine(e.InstanceId + " " + e.EntryType + " cat" + e.CategoryNumber + " | " + e.Message.Replace("\n", " / "));
            }
        }
    }
}
