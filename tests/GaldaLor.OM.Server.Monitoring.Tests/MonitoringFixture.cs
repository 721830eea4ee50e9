using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FilerSim;
using GaldaLor.OM.Server.Utility.Credentials;
using Microsoft.EnterpriseManagement;
using Xunit;

namespace GaldaLor.OM.Server.Monitoring.Tests
{
    /// <summary>
    /// FilerSim serving its sample state (the two controllers moved to 127.0.3.1/2), a store with
    /// both controllers and their credentials plus a third controller (127.0.3.3) without, and the
    /// AppWatch event log written to files.
    /// </summary>
    public sealed class MonitoringFixture : IDisposable
    {
        public const string Server = "MS1";
        public static readonly string[] Addresses = { "127.0.3.1", "127.0.3.2", "127.0.3.3" };
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "mon-test-" + Guid.NewGuid().ToString("N"));
        public readonly string StatePath;
        private readonly Simulator simulator;

        public MonitoringFixture()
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

            // The controllers and aggregates as discovery leaves them; credentials as the credentials manager saves them.
            new XDocument(new XElement("store", new XAttribute("name", "GaldaLor"),
                new XAttribute("managementPacks", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldaLor.ManagementPack.xml")),
                new XElement("managementServer", new XAttribute("name", Server)),
                Addresses.Select(a => StoreObject("DataONTAP.Controller", "ipAddress", a)),
                state.Descendants("aggr-info").Select(a => StoreObject("DataONTAP.Controller.Storage.Aggregate", "uuid", (string)a.Element("uuid"))),
                state.Descendants("volume-info").Select(v => StoreObject("DataONTAP.Controller.Storage.Volume", "uuid", (string)v.Element("uuid"))),
                // Two Hyper-V VMs of the PRO classes: vm1 on an online volume and LUN, vm2 on offline ones.
                Vm("vm1", "vol1", "/vol/vol1/q1/lun0"), Vm("vm2", "vol2", "/vol/vol1/lun1")))
                .Save(Path.Combine(Dir, "store.xml"));
            ManagementGroup mg = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(Server);
            new CredentialsManager().SaveCredentials(mg, controllers.ToDictionary(
                c => (string)c.Attribute("address"),
                c => new FilerCreds((string)c.Descendants("system-name").First(), "root", "secret", "", false)));
        }

        private static XElement StoreObject(string className, params string[] properties)
        {
            return new XElement("object", new XAttribute("class", className),
                Enumerable.Range(0, properties.Length / 2).Select(i =>
                    new XElement("property", new XAttribute("name", properties[2 * i]), properties[2 * i + 1])));
        }

        private static IEnumerable<XElement> Vm(string name, string volume, string lunPath)
        {
            string[] vm = { "VmGuid", name + "-guid", "VmName", name, "VmFqdn", name + ".example.com", "HostFqdn", "host1.example.com" };
            string[] disk = { "VmDiskResourceName", name + "-disk", "VmGuid", name + "-guid", "ControllerAddress", Addresses[0], "ControllerName", "filer1",
                "ControllerVolumeName", volume, "ControllerLunPath", lunPath, "WinDiskName", @"\\.\PHYSICALDRIVE1" };
            yield return StoreObject("DataONTAP.PRO.VirtualMachine.Public", vm);
            yield return StoreObject("DataONTAP.PRO.HyperV.VirtualMachine", vm);
            yield return StoreObject("DataONTAP.PRO.HyperV.VirtualMachine.Storage", disk);
            yield return StoreObject("DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping", disk.Concat(vm.Skip(2)).ToArray());
        }

        /// <summary>Runs a check and returns the AppWatch entries it wrote.</summary>
        public List<EventLogEntry> Events(Func<bool> check, bool expected = true)
        {
            int before = EventLog.Exists("AppWatch") ? new EventLog("AppWatch").Entries.Count : 0;
            Assert.Equal(expected, check());
            return new EventLog("AppWatch").Entries.Cast<EventLogEntry>().Skip(before).ToList();
        }

        /// <summary>Runs an action with the simulated controllers' state changed (FilerSim reloads the file), then restores it.</summary>
        public void WithState(Action<XDocument> change, Action action)
        {
            string original = File.ReadAllText(StatePath);
            XDocument state = XDocument.Parse(original);
            change(state);
            state.Save(StatePath);
            try { action(); }
            finally { File.WriteAllText(StatePath, original); }
        }

        public void Dispose()
        {
            simulator.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
