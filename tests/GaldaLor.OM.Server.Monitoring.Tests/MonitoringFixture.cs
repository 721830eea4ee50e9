using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using TestSupport;
using Xunit;

namespace GaldaLor.OM.Server.Monitoring.Tests
{
    /// <summary>
    /// The sample's two controllers on 127.0.3.1/2, a third controller (127.0.3.3) in the store
    /// without credentials, and two Hyper-V VMs of the PRO classes.
    /// </summary>
    public sealed class MonitoringFixture : ControllerFixture
    {
        public const string WithoutCredentials = "127.0.3.3";

        public MonitoringFixture() : base("127.0.3.1", "127.0.3.2")
        {
        }

        // vm1 on an online volume and LUN, vm2 on offline ones.
        protected override IEnumerable<XElement> StoreObjects(XDocument state, List<XElement> controllers)
        {
            return base.StoreObjects(state, controllers).Concat(new[] { StoreObject("DataONTAP.Controller", "ipAddress", WithoutCredentials) })
                .Concat(Vm("vm1", "vol1", "/vol/vol1/q1/lun0")).Concat(Vm("vm2", "vol2", "/vol/vol1/lun1"));
        }

        private IEnumerable<XElement> Vm(string name, string volume, string lunPath)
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
            return Events(() => Assert.Equal(expected, check()));
        }
    }
}
