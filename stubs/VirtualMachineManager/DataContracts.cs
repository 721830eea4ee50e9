// Stands in for the virtual-machine manager API (Microsoft.Hosting.VirtualMachineManagement.DataContracts):
// templates, hosts and virtual machines as the manager service hands them out.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Microsoft.SystemCenter.VirtualMachineManager;

namespace Microsoft.Hosting.VirtualMachineManagement.DataContracts
{
    /// <summary>
    /// Bus type of a disk as the service's calls take it.
    /// </summary>
    [Serializable]
    public enum VHDBusTypeInfo
    {
        Unknown = 0,
        IDE = 1,
        SCSI = 2
    }

    /// <summary>
    /// A VM template: its name, memory (MB) and the hard disks it is made of.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TemplateInfo
    {
        [DataMember]
        public string Name { get; set; }

        /// <summary>Memory of a VM made from the template, in MB.</summary>
        [DataMember]
        public int Memory { get; set; }

        [DataMember]
        public List<VirtualHardDisk> VirtualHardDisks { get; set; }
    }

    /// <summary>
    /// A virtualization host managed by the manager.
    /// </summary>
    [Serializable]
    [DataContract]
    public class HostInfo
    {
        [DataMember]
        public string Name { get; set; }
    }

    /// <summary>
    /// A virtual machine on a host.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VirtualMachineInfo
    {
        [DataMember]
        public string Name { get; set; }
    }
}
