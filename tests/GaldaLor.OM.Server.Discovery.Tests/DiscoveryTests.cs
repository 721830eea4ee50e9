/*
 * Runs server-side discovery against FilerSim controllers and checks the objects it commits to the
 * management group. The class derives from ControllerFixture itself, so every test gets a freshly
 * built fixture. Sample adds a third controller that copies the first, and StoreObjects gives each
 * address a network device of the server. Tests run a complete discovery and check object counts,
 * property values and EMS messages. They also cover a controller whose credentials fail,
 * LUN-to-volume matching, incremental discovery from event 1030, and parsing of event
 * descriptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Server.Discovery;
using GaldaLor.OM.Server.Utility;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using TestSupport;
using Xunit;

namespace GaldaLor.OM.Server.Discovery.Tests
{
    /// <summary>
    /// Discovery (GaldaLor.OM.Server.Discovery) against FilerSim's sample state, moved to 127.0.0.42/.43, plus a copy of
    /// the first controller on 127.0.0.44 (same serial number), and a store that has the three as
    /// network devices of management server MS1 with their credentials.
    /// </summary>
    public class DiscoveryTests : ControllerFixture
    {
        public DiscoveryTests() : base("127.0.0.42", "127.0.0.43", "127.0.0.44")
        {
        }

        protected override void Sample(XDocument state)
        {
            // The copy keeps the first controller's serial number, so the third address serves a
            // duplicate serial.
            state.Root.Add(new XElement(state.Root.Element("controller")));
        }

        protected override IEnumerable<XElement> StoreObjects(XDocument state, List<XElement> controllers)
        {
            return Addresses.Select((address, i) =>
            {
                // Devices are named filer1 to filer3, in the same order as Addresses.
                XElement device = StoreObject("Microsoft.SystemCenter.NetworkDevice", "IPAddress", address, "Name", "filer" + (i + 1),
                    "CommunityString", "public", "SystemOID", "1.3.6.1.4.1.789.2.1");
                device.Add(new XAttribute("managedBy", Server), new XAttribute("lastModified", DateTime.UtcNow.AddHours(i == 1 ? -2 : 0).ToString("o")));
                return device;
            });
        }

        private static List<MonitoringObject> Objects(ManagementGroup mg, string className)
        {
            return mg.GetMonitoringObjects(SCOMUtilsClass.GetMonitoringClass(mg, className)).ToList();
        }

        private static string Value(ManagementGroup mg, MonitoringObject o, string className, string property)
        {
            // The property is looked up on the named class and converted to a string so it can be
            // compared with the expected text.
            return Convert.ToString(o.GetMonitoringPropertyValue(SCOMUtilsClass.GetMonitoringClass(mg, className).GetMonitoringProperty(property)));
        }

        [Fact]
        public void DiscoveryCommitsEachControllerTreeOnceAndSkipsTheDuplicateSerial()
        {
            Assert.True(new SCOMDiscoveryClass().DoDiscovery(SCOMDiscoveryClass.COMPLETE_DISCOVERY, Server));

            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            // Expected counts across the two distinct controllers. The duplicate adds nothing, so
            // there are 2 Controllers, not 3.
            var counts = new Dictionary<string, int>
            {
                { "DataONTAP.ManagementServer", 1 }, { "DataONTAP.Controller", 2 }, { "DataONTAP.Controller.Vfilers", 1 },
                { "DataONTAP.Controller.Vfiler", 1 }, { "DataONTAP.Controller.Storage", 2 }, { "DataONTAP.Controller.Storage.Aggregate", 2 },
                { "DataONTAP.Controller.Storage.Volume", 6 }, { "DataONTAP.Controller.Storage.QTree", 1 },
                { "DataONTAP.Controller.Storage.QTree.LUN", 1 }, { "DataONTAP.Controller.Storage.Volume.LUN", 1 },
                { "DataONTAP.Controller.Hardware", 2 }, { "DataONTAP.Controller.Hardware.Enclosure", 2 },
                { "DataONTAP.Controller.Hardware.Enclosure.Disks", 2 }, { "DataONTAP.Controller.Hardware.Enclosure.Disk", 4 },
                { "DataONTAP.Controller.Hardware.Enclosure.Fans", 1 }, { "DataONTAP.Controller.Hardware.Enclosure.Fan", 1 },
                { "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies", 1 }, { "DataONTAP.Controller.Hardware.Enclosure.PowerSupply", 2 },
            };
            // Both sides are joined into one string in the dictionary's own order, so a failure
            // shows every count at once.
            Assert.Equal(string.Join(", ", counts), string.Join(", ", counts.Select(c => new KeyValuePair<string, int>(c.Key, Objects(mg, c.Key).Count))));

            // one object of each kind, with the state's names, sizes and keys
            var samples = new[]
            {
                new[] { "DataONTAP.Controller", "serialNumber", "700000101" }, new[] { "DataONTAP.Controller.Vfiler", "name", "vfiler0" },
                new[] { "DataONTAP.Controller.Storage", "volCount", "4" }, new[] { "DataONTAP.Controller.Storage.Aggregate", "totalSize", "1 TB" },
                new[] { "DataONTAP.Controller.Storage.Volume", "uuid", "b0000001-0000-0000-0000-000000000002" },
                new[] { "DataONTAP.Controller.Storage.QTree", "qtree", "q1" }, new[] { "DataONTAP.Controller.Storage.QTree.LUN", "path", "/vol/vol1/q1/lun0" },
                new[] { "DataONTAP.Controller.Storage.Volume.LUN", "serialNumber", "GLlun1A0002x" },
                new[] { "DataONTAP.Controller.Hardware", "diskCount", "3" }, new[] { "DataONTAP.Controller.Hardware.Enclosure", "shelfUID", "50:0a:09:80:00:00:00:02" },
                new[] { "DataONTAP.Controller.Hardware.Enclosure.Disk", "totalSize", "558.79 GB" },
                new[] { "DataONTAP.Controller.Hardware.Enclosure.Fan", "fanUID", "50:0a:09:80:00:00:00:01_1" },
                new[] { "DataONTAP.Controller.Hardware.Enclosure.PowerSupply", "serialNumber", "PSU0002" },
            };
            foreach (string[] sample in samples)
            {
                // The value only has to appear on one object of the class, since the second
                // controller's objects are mixed in.
                Assert.Contains(sample[2], Objects(mg, sample[0]).Select(o => Value(mg, o, sample[0], sample[1])));
            }

            // the EMS message went to each discovered controller, not to the duplicate
            XElement[] controllers = XDocument.Load(StatePath).Root.Elements("controller").ToArray();
            // The third controller, the duplicate, must get no EMS message.
            Assert.Equal(new[] { 1, 1, 0 }, controllers.Select(c => c.Descendants("ems-message").Count()));
        }

        [Fact]
        public void ControllerRefusingItsStoredCredentialsStaysBareAndTheOthersAreDiscovered()
        {
            // Discovery runs while the second controller's password differs from its stored
            // credentials.
            WithState(state => state.Root.Elements("controller").ElementAt(1).SetAttributeValue("password", "changed"), () =>
                Assert.True(new SCOMDiscoveryClass().DoDiscovery(SCOMDiscoveryClass.COMPLETE_DISCOVERY, Server)));

            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            // The controller that refused its login is kept with an empty serial, which sorts
            // ahead of "700000101".
            Assert.Equal(new[] { "", "700000101" }, Objects(mg, "DataONTAP.Controller").Select(o => Value(mg, o, "DataONTAP.Controller", "serialNumber")).OrderBy(s => s));
            // These are the first controller's 4 volumes and 3 disks only (its volCount "4" and
            // diskCount "3" above); the full run had 6 and 4.
            Assert.Equal(4, Objects(mg, "DataONTAP.Controller.Storage.Volume").Count);
            Assert.Equal(3, Objects(mg, "DataONTAP.Controller.Hardware.Enclosure.Disk").Count);
        }

        // vol10's LUN path starts with vol1's path too, but the LUN is vol10's alone.
        [Fact]
        public void LunIsDiscoveredOnlyUnderTheVolumeItIsIn()
        {
            WithState(state =>
            {
                XElement controller = state.Root.Elements("controller").First();
                // vol10 is a copy of the first controller's last volume, given a new name and
                // uuid.
                XElement volume = new XElement(controller.Descendants("volume-info").Last());
                volume.SetElementValue("name", "vol10");
                volume.SetElementValue("uuid", "b0000001-0000-0000-0000-000000000010");
                controller.Element("volumes").Add(volume);
                // The copied LUN is moved under vol10 with its own path and uuid.
                XElement lun = new XElement(controller.Descendants("lun-info").Last());
                lun.SetElementValue("path", "/vol/vol10/lun2");
                lun.SetElementValue("uuid", "c0000001-0000-0000-0000-000000000010");
                controller.Element("luns").Add(lun);
            }, () => Assert.True(new SCOMDiscoveryClass().DoDiscovery(SCOMDiscoveryClass.COMPLETE_DISCOVERY, Server)));

            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            // If LUNs were matched by path prefix, "/vol/vol10/lun2" would also land under vol1
            // and give two objects here.
            Assert.Single(Objects(mg, "DataONTAP.Controller.Storage.Volume.LUN"), o => Value(mg, o, "DataONTAP.Controller.Storage.Volume.LUN", "path") == "/vol/vol10/lun2");
        }

        [Fact]
        public void AddedControllerEventDiscoversItsTreeIncrementally()
        {
            // what Add Controller leaves: the controller object keyed by the address, then event 1030
            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            var device = GaldaLor.OM.Library.Generated.NetworkDevice.MicrosoftSystemCenterNetworkDevice.GetGeneratedObjects(mg).Single(d => d.MC_IPAddress == Addresses[1]);
            IncrementalMonitoringDiscoveryData data = new IncrementalMonitoringDiscoveryData();
            // The shallow discovery commits only the controller object for the second address, the
            // state Add Controller leaves.
            data.Add(ControllerDiscovery.ShallowDiscovery(device, mg));
            data.Commit(SCOMUtilsClass.CreateConnector(mg));

            // The description follows the Add Controller event text. TriggerDiscovery reads the
            // address from it and discovers only that controller's tree.
            Assert.True(new NetworkDeviceDiscovery().TriggerDiscovery(Server,
                "Controller.\nIP: " + Addresses[1] + " \nUser: default.\nPassword: default.\nType: .\n.", "1030"));
            mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            // Only the second controller's tree is discovered: its volumes vol0 and vol1m, one
            // disk and serial 700000102.
            Assert.Equal(new[] { "vol0", "vol1m" }, Objects(mg, "DataONTAP.Controller.Storage.Volume").Select(o => Value(mg, o, "DataONTAP.Controller.Storage.Volume", "name")).OrderBy(n => n));
            Assert.Equal("0b.16", Value(mg, Objects(mg, "DataONTAP.Controller.Hardware.Enclosure.Disk").Single(), "DataONTAP.Controller.Hardware.Enclosure.Disk", "name"));
            Assert.Equal("700000102", Value(mg, Objects(mg, "DataONTAP.Controller").Single(), "DataONTAP.Controller", "serialNumber"));
        }

        [Fact]
        public void EventDescriptionsGiveBackTheirAddresses()
        {
            NetworkDeviceDiscovery discovery = new NetworkDeviceDiscovery();
            // Add Controller (1030), Credentials Manager (1040) and the recent-devices check (1050)
            Assert.Equal(IPAddress.Parse(Addresses[0]), discovery.ParseIPAddressesNewAddedControllers(
                "Controller.\nIP: " + Addresses[0] + " \nUser: default.\nPassword: default.\nType: .\n."));
            // A description without an IP line gives null.
            Assert.Null(discovery.ParseIPAddressesNewAddedControllers("Controller."));
            // Event 1040 lists one name:address pair per line after the header; with no pairs the
            // result is null.
            Assert.Equal(new[] { IPAddress.Parse(Addresses[0]), IPAddress.Parse(Addresses[1]) }, discovery.ParseIPAddressesControllersWithNewCredentials(
                "Controller credentials updated." + Environment.NewLine + "filer1:" + Addresses[0] + Environment.NewLine + "filer2:" + Addresses[1]));
            Assert.Null(discovery.ParseIPAddressesControllersWithNewCredentials("Controller credentials updated."));

            // the devices changed in the last hour (not 127.0.0.43) go into event 1050
            Assert.True(discovery.CheckRecentNetworkDevices(Server));
            // The check writes event 1050 to the AppWatch log, and it is taken here as the log's
            // last entry.
            EventLogEntry entry = new EventLog("AppWatch").Entries.Cast<EventLogEntry>().Last();
            Assert.Equal(1050, entry.InstanceId);
            Assert.Equal(new[] { IPAddress.Parse(Addresses[0]), IPAddress.Parse(Addresses[2]) }, discovery.ParseIPAddressesRecentNetworkDevices(entry.Message));
        }
    }
}
