/*
 * Declares the COM-visible contract for the storage-monitoring calls, and every member returns a
 * bool. Members fall into three groups by their first argument. Some take a management server
 * name, including the three InvokeXxx entry points that receive the operation to run as a string.
 * Per-filer Log calls take a filer address and a ManagementGroup. ProTip calls take only a server
 * name. Threshold variants add warning and critical integers.
 */
using System.Runtime.InteropServices;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace GaldaLor.OM.Server.Monitoring
{
    /// <summary>
    /// The fixed GUID gives the interface a stable COM identity, so clients registered against it
    /// stop binding if it changes.
    /// </summary>
    [GuidAttribute("30DE312C-705F-416e-9F93-A650D898E173")]
    [ComVisible(true)]
    public interface IGaldaLorSCOMMonitoring
    {
        /// <summary>
        /// The operation is chosen by the methodName string rather than by a typed member, so a
        /// misspelt name surfaces only at run time.
        /// </summary>
        bool InvokeMonitoringMethod(string managementServerName, string methodName);

        bool InvokeSingleThresholdMonitoringMethod(string managementServerName, string methodName, int threshold);

        /// <summary>
        /// The double-threshold form passes separate warning and critical limits, the pairing
        /// repeated by the space, inode and ProTip members below.
        /// </summary>
        bool InvokeDoubleThresholdMonitoringMethod(string managementServerName, string methodName, int warningThreshold, int criticalThreshold);

        bool LogControllerConnectionProtocolAll(string managementServerName);

        bool LogGlobalSystemHealth(string filerAddress, ManagementGroup managementGroup);

        bool LogControllerClusterStatus(string filerAddress, ManagementGroup managementGroup);

        /// <summary>
        /// Unlike its siblings, this call receives the trap's identity and text as plain strings
        /// and takes no ManagementGroup.
        /// </summary>
        bool LogControllerTrap(string filerAddress, string filerName, string trapOID, string trapMessage);

        bool LogControllerConnectionProtocol(string filerAddress, ManagementGroup managementGroup);

        bool LogAggregateState(string filerAddress, ManagementGroup managementGroup);

        bool LogAggregateUsedSpace(string filerAddress, ManagementGroup managementGroup, int warningThreshold, int criticalThreshold);

        bool LogVolumeState(string filerAddress, ManagementGroup managementGroup);

        bool LogVolumeUsedSpace(string filerAddress, ManagementGroup managementGroup, int warningThreshold, int criticalThreshold);

        bool LogVolumeUsedInodes(string filerAddress, ManagementGroup managementGroup, int warningThreshold, int criticalThreshold);

        bool LogQuotaHealth(string filerAddress, ManagementGroup managementGroup);

        bool LogLunState(string filerAddress, ManagementGroup managementGroup);

        bool LogDiskState(string filerAddress, ManagementGroup managementGroup);

        bool LogShelfState(string filerAddress, ManagementGroup managementGroup);

        bool LogSnapMirrorState(string filerAddress, ManagementGroup managementGroup);

        bool LogVolumeDedupeStatusProTips(string managementServerName);

        bool LogVolumeUsedSpaceForGrowProTip(string managementServerName, int warningThreshold, int criticalThreshold);

        bool LogVolumeOnlineStatusProTip(string managementServerName);

        bool LogLunOnlineStatusProTip(string managementServerName);

        /// <summary>
        /// rateWindowDays is the only argument besides the thresholds that sets a time span.
        /// </summary>
        bool LogVMUsedSpaceRateProTip(string managementServerName, int warningThreshold, int criticalThreshold, int rateWindowDays);

        bool LogVMThinProvisioningStatusProTip(string managementServerName);

        bool LogLunIgroupTypeStatusProTip(string managementServerName);

        bool LogLunUsedSpaceProtip(string managementServerName, int warningThreshold, int criticalThreshold);

        /// <summary>
        /// The parameter names put these lag limits in hours, unlike the other threshold pairs.
        /// </summary>
        bool LogVMReplicationProtip(string managementServerName, int LagWarningThresholdHours, int LagCriticalThresholdHours);

        bool LogLunSpaceReservationProTip(string managementServerName);

        bool LogVolumeSnapshotAutoDeleteProTip(string managementServerName);
    }
}
