using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Server.Discovery;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using Xunit;

namespace GaldaLor.OM.Server.Discovery.Tests
{
    /// <summary>
    /// Discovery (009) against FilerSim's sample state, moved to 127.0.0.42/.43, plus a copy of
    /// the first controller on 127.0.0.44 (same serial number), and a store that has the three as
    /// network devices of management server MS1 with their credentials.
    /// </summary>
    public class DiscoveryTests : IDisposable
    {
        private const string Server = "MS1";
        private static readonly string[] Addresses = { "127.0.0.42", "127.0.0.43", "127.0.0.44" };
        private readonly string dir = Path.Combine(Path.GetTempPath(), "discovery-test-" + Guid.NewGuid().ToString("N"));
        private readonly string statePath;
        private readonly FilerSim.Simulator simulator;

        public DiscoveryTests()
        {
            Directory.CreateDirectory(dir);
            XDocument state = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-state.xml"));
            List<XElement> controllers = state.Root.Elements("controller").ToList();
            XElement copy = new XElement(controllers[0]);
            state.Root.Add(copy);
            controllers.Add(copy);
            XElement store = new XElement("store", new XAttribute("managementPacks", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldaLor.ManagementPack.xml")),
                new XElement("managementServer", new XAttribute("name", Server)));
            for (int i = 0; i < Addresses.Length; i++)
            {
                controllers[i].SetAttributeValue("address", Addresses[i]);
                store.Add(new XElement("object", new XAttribute("class", "Microsoft.SystemCenter.NetworkDevice"), new XAttribute("managedBy", Server),
                    new XAttribute("lastModified", DateTime.UtcNow.AddHours(i == 1 ? -2 : 0).ToString("o")),
                    Property("IPAddress", Addresses[i]), Property("Name", "filer" + (i + 1)),
                    Property("CommunityString", "public"), Property("SystemOID", "1.3.6.1.4.1.789.2.1")));
            }
            statePath = Path.Combine(dir, "state.xml");
            state.Save(statePath);
            store.Save(Path.Combine(dir, "store.xml"));
            Environment.SetEnvironmentVariable("OPSMGR_STORE", Path.Combine(dir, "store.xml"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(dir, "events"));

            // the Credentials Manager's way of storing what it was given
            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            new CredentialsManager().SaveCredentials(mg, Addresses.ToDictionary(a => a, a => new FilerCreds(a, "root", "secret", "", false)));
            simulator = new FilerSim.Simulator(statePath);
            simulator.Start();
        }

        public void Dispose()
        {
            simulator.Dispose();
            Directory.Delete(dir, true);
        }

        private static XElement Property(string name, string value)
        {
            return new XElement("property", new XAttribute("name", name), value);
        }

        private static List<MonitoringObject> Objects(ManagementGroup mg, string className)
        {
            return mg.GetMonitoringObjects(SCOMUtilsClass.GetMonitoringClass(mg, className)).ToList();
        }

        private static string Value(ManagementGroup mg, MonitoringObject o, string className, string property)
        {
            return Convert.ToString(o.GetMonitoringPropertyValue(SCOMUtilsClass.GetMonitoringClass(mg, className).GetMonitoringProperty(property)));
        }

        [Fact]
        public void DiscoveryCommitsEachControllerTreeOnceAndSkipsTheDuplicateSerial()
        {
            Assert.True(new SCOMDiscoveryClass().DoDiscovery(SCOMDiscoveryClass.COMPLETE_DISCOVERY, Server));

            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            var counts = new Dictionary<string, int>
            {
                { "DataONTAP.ManagementServer", 1 }, { "DataONTAP.Controller", 2 }, { "DataONTAP.Controller.Vfilers", 1 },
                { "DataONTAP.Controller.Vfiler", 1 }, { "DataONTAP.Controller.Storage", 2 }, { "DataONTAP.Controller.Storage.Aggregate", 2 },
                { "DataONTAP.Controller.Storage.Volume", 6 }, { "DataONTAP.Controller.Storage.QTree", 1 },
                { "DataONTAP.Controller.Storage.QTree.LUN", 1 }, { "DataONTAP.Controller.Storage.Volume.LUN", 1 },
                { "DataONTAP.Controller.Hardware", 2 }, { "DataONTAP.Controller.Hardware.Enclosure", 2 },
                { "DataONTAP.Controller.Hardware.Enclosure.Disks", 2 }, { "DataONTAP.Controller.Hardware.Enclosure.Disk", 4 },
                { "DataONTAP.Controller.Hardware.Enclosure.Fans", 1 }, { "DataONTAP.Controller.Hardware.Enclosure.Fan", 2 },
                { "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies", 1 }, { "DataONTAP.Controller.Hardware.Enclosure.PowerSupply", 2 },
            };
            Assert.Equal(counts, counts.ToDictionary(c => c.Key, c => Objects(mg, c.Key).Count));

            MonitoringObject controller = Objects(mg, "DataONTAP.Controller").Single(o => Value(mg, o, "DataONTAP.Controller", "ipAddress") == Addresses[0]);
            Assert.Equal("700000101", Value(mg, controller, "DataONTAP.Controller", "serialNumber"));
            Assert.Equal("True", Value(mg, controller, "DataONTAP.Controller", "clustered"));
            MonitoringObject volume = Objects(mg, "DataONTAP.Controller.Storage.Volume").Single(o => Value(mg, o, "DataONTAP.Controller.Storage.Volume", "name") == "vol1");
            Assert.Equal(Addresses[0], Value(mg, volume, "DataONTAP.Controller", "ipAddress"));
            MonitoringObject lun = Objects(mg, "DataONTAP.Controller.Storage.QTree.LUN").Single();
            Assert.Equal("/vol/vol1/q1/lun0", Value(mg, lun, "DataONTAP.Controller.Storage.LUN", "path"));

            // the EMS message went to each discovered controller, not to the duplicate
            XElement[] controllers = XDocument.Load(statePath).Root.Elements("controller").ToArray();
            Assert.Equal(new[] { 1, 1, 0 }, controllers.Select(c => c.Descendants("ems-message").Count()));
        }
    }
}
