// Stands in for the virtual-machine manager API (Microsoft.SystemCenter.VirtualMachineManager):
// a virtual disk drive of a template or VM and the hard disk file behind it.
using System;
using System.Runtime.Serialization;
using Microsoft.VirtualManager.Remoting;

namespace Microsoft.SystemCenter.VirtualMachineManager
{
    /// <summary>
    /// A virtual hard disk file as the manager knows it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VirtualHardDisk
    {
        /// <summary>The manager's id of the disk.</summary>
        [DataMember]
        public Guid ID { get; set; }

        /// <summary>File name of the disk, e.g. base.vhd.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>Full path of the file as the manager sees it (a share path for library disks).</summary>
        [DataMember]
        public string Location { get; set; }

        /// <summary>Size of the disk in bytes.</summary>
        [DataMember]
        public long Size { get; set; }

        [DataMember]
        public VHDType VHDType { get; set; }
    }

    /// <summary>
    /// A disk drive: where on the VM's buses a virtual hard disk is attached.
    /// </summary>
    [Serializable]
    [DataContract]
    public class VirtualDiskDrive
    {
        [DataMember]
        public VHDBusType BusType { get; set; }

        [DataMember]
        public byte Bus { get; set; }

        [DataMember]
        public byte LUN { get; set; }

        [DataMember]
        public VirtualHardDisk VirtualHardDisk { get; set; }
    }
}
