/*
 * Declares a COM-visible interface with a fixed GUID; its one method returns disk information as
 * an untyped object array.
 */
using System;
using System.Runtime.InteropServices;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Server.Discovery
{
    /// <summary>
    /// Interface: INETAPPDiskDiscovery
    /// </summary>
    /// 
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("E0E5E4B2-9ABE-4ae1-8C8F-B8B79663D313")]
    public interface IGaldaLorDiskDiscovery
    {
        object[] GetDiskInfo();
    }
}
