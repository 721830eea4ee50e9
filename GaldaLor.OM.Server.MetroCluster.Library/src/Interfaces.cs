using System.Runtime.InteropServices;

namespace GaldaLor.OM.Server.MetroCluster.Library
{
    /// <summary>
    /// COM interface of the MetroCluster discovery (SCOMDiscoveryClass), called by the management pack.
    /// </summary>
    [ComVisible(true)]
    [Guid("3B8E2C51-6F0A-4D7E-9A41-52C7E8D1F0A3")]
    public interface IGaldaLorSCOMMetroClusterDiscovery
    {
        bool DoDiscovery(string managementServerName);
    }

    /// <summary>
    /// COM interface of the MetroCluster monitoring (SCOMMonitoringClass), called by the management pack.
    /// </summary>
    [ComVisible(true)]
    [Guid("9D4F7A20-1C83-4B56-8E2D-0A6B3F9C7E15")]
    public interface IGaldaLorSCOMMetroClusterMonitoring
    {
        bool InvokeMonitoringMethod(string managementServerName, string methodName);
        bool LogMetroClusterHealth(string clusterAddresses);
        bool LogMetroClusterMemberTakenOverProTip(string managementServerName);
    }

    /// <summary>
    /// COM interface of the MetroCluster tasks (SCOMTaskClass), called by the management pack.
    /// </summary>
    [ComVisible(true)]
    [Guid("E6A1C3F8-57B2-4D09-B3E4-8F2D6A0C1B77")]
    public interface IGaldaLorSCOMMetroClusterTask
    {
        bool InitiateClusterFailoverOnDisaster(string managementServerName, string uuid, bool fencing);
        bool TestRlmConnection(string address, string username, string password);
        bool SetRlmPowerOff(string address, string username, string password);
        bool SetRlmPowerOn(string address, string username, string password);
        string GetRlmPowerStatus(string address, string username, string password);
    }
}
