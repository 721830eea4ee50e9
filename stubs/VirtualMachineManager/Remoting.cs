// Stands in for the virtual-machine manager API (Microsoft.VirtualManager.*): the disk enums the
// callers use. Only what the callers name is here.
using System;

namespace Microsoft.VirtualManager.Remoting
{
    /// <summary>
    /// Kind of a virtual hard disk. Cloning accepts FixedSize only; the state file writes the
    /// member name (FixedSize, DynamicallyExpanding).
    /// </summary>
    [Serializable]
    public enum VHDType
    {
        FixedSize = 0,
        DynamicallyExpanding = 1
    }

    /// <summary>
    /// Bus a virtual disk drive is attached to.
    /// </summary>
    [Serializable]
    public enum VHDBusType
    {
        IDE = 0,
        SCSI = 1
    }
}
