/*
 * Turns storage-controller SNMP traps and per-VM storage checks into Windows event log entries for
 * SCOM. LogControllerTrap takes the last number of a trap OID, maps it to an event type, event ID
 * and localised label, and writes one entry. The three ProTip methods share one shape. Each
 * connects to the management group, then walks every PRO virtual machine and the storage objects
 * matched to it by GUID. Controllers and volumes are resolved through caches that last for the
 * whole call, each volume is classified by a check method, and one event is written per VM with a
 * type and ID derived from the classes found. Each writing method calls InitEventLog before its
 * first WriteEntry.
 */
using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.Win32;
using static GaldaLor.OM.Library.EventLog.Events;
using GaldaLor.OM.Library.Generated.DataONTAPPRO;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utility;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Snapshot;
using GaldaLor.Ontapi.Filer.Volume;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GaldaLor.OM.Server.Monitoring
{
    /// <summary>
    /// A SCOM helper class for the GaldaLor SCOM management pack.
    /// </summary>
    public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring
    {
        #region IGaldaLorSCOMMonitoring Members

        /// <inheritdoc cref="IGaldaLorSCOMMonitoring.LogControllerTrap(string, string, string, string)"/>
        public bool LogControllerTrap(string filerAddress, string filerName, string trapOID, string trapMessage)
        {
            log.Debug("LogControllerTrap: " + filerAddress);

            // Only OIDs under this fixed enterprise prefix are handled. Any other trap returns
            // false before the event log is initialised, and the false result tells the caller
            // that nothing was written.
            if (!trapOID.StartsWith("1.3.6.1.4.1.789.0."))
            {
                log.Debug("Not a GaldaLor trap: " + trapOID);
                return false;
            }

            // Runs only for traps that passed the prefix check. eventLog must be ready before the
            // WriteEntry call at the end.
            InitEventLog();

            //Parse the trap severity
            Match m = Regex.Match(trapOID, @"1\.3\.6\.1\.4\.1\.789\.0\.([0-9]+)$");

            // The pattern allows only digits after the prefix, up to the end of the string. An OID
            // such as the prefix followed by "12.3" passes the StartsWith test but fails here, so
            // it returns false without writing.
            if (!m.Success)
            {
                log.Debug("Trap OID not well-formed: " + trapOID);
                return false;
            }

            // Zero is kept if parsing fails. The group always holds [0-9]+, so only a value too
            // large for int, for example eleven digits, throws. That case then lands on the
            // unknown severity, because 0 % 10 is 0.
            int oidCode = 0;

            try
            {
                oidCode = int.Parse(m.Groups[1].Value);
            }
            catch (Exception)
            { }

            // The last decimal digit of the trap code picks the severity. For code 95, 95 % 10 =
            // 5, which gives Warning. For code 60 the digit is 0, which hits the default unknown
            // case.
            int oidSeverity = oidCode % 10;

            EventLogEntryType eventType;
            AppWatchTrapEvent eventID;

            string severityName = "";

            // Digits 1 to 4 become Error entries, 5 becomes Warning, and 6, 7, 8 and any other
            // digit (0 or 9) become Information. Each case also sets its own AppWatchTrapEvent ID
            // and localised severity label, so all three values always change together.
            switch (oidSeverity)
            {
                case 1:
                    eventType = EventLogEntryType.Error;
                    eventID = AppWatchTrapEvent.EMERGENCY;
                    severityName = loc("trapSeverityEmergency");
                    break;
                case 2:
                    eventType = EventLogEntryType.Error;
                    eventID = AppWatchTrapEvent.ALERT;
                    severityName = loc("trapSeverityAlert");
                    break;
                case 3:
                    eventType = EventLogEntryType.Error;
                    eventID = AppWatchTrapEvent.CRITICAL;
                    severityName = loc("trapSeverityCritical");
                    break;
                case 4:
                    eventType = EventLogEntryType.Error;
                    eventID = AppWatchTrapEvent.ERROR;
                    severityName = loc("trapSeverityError");
                    break;
                case 5:
                    eventType = EventLogEntryType.Warning;
                    eventID = AppWatchTrapEvent.WARNING;
                    severityName = loc("trapSeverityWarning");
                    break;
                case 6:
                    eventType = EventLogEntryType.Information;
                    eventID = AppWatchTrapEvent.NOTIFICATION;
                    severityName = loc("trapSeverityNotification");
                    break;
                case 7:
                    eventType = EventLogEntryType.Information;
                    eventID = AppWatchTrapEvent.INFORMATION;
                    severityName = loc("trapSeverityInformation");
                    break;
                case 8:
                    eventType = EventLogEntryType.Information;
                    eventID = AppWatchTrapEvent.DEBUG;
                    severityName = loc("trapSeverityDebug");
                    break;
                default:
                    eventType = EventLogEntryType.Information;
                    eventID = AppWatchTrapEvent.UNKNOWN;
                    severityName = loc("trapSeverityUnknown");
                    break;
            }

            // The entry text lists message, OID, severity label, controller name and address in
            // that order, joined by eventSeparator with no trailing separator. Each loc key is a
            // format string that takes exactly one argument.
            StringBuilder eventLogData = new StringBuilder();
            eventLogData.Append(string.Format(loc("trapMessageArg"), trapMessage));
            eventLogData.Append(eventSeparator);
            eventLogData.Append(string.Format(loc("trapOidArg"), trapOID));
            eventLogData.Append(eventSeparator);
            eventLogData.Append(string.Format(loc("trapSeverityArg"), severityName));
            eventLogData.Append(eventSeparator);
            eventLogData.Append(string.Format(loc("controllerArg"), filerName));
            eventLogData.Append(eventSeparator);
            eventLogData.Append(string.Format(loc("addressArg"), filerAddress));

            // Trap entries use the FILER category, while the per-VM entries below use SCVMM_PRO.
            // The event ID is the enum value chosen in the severity switch.
            eventLog.WriteEntry(eventLogData.ToString(), eventType, (int)eventID, (short)AppWatchEventCategory.FILER);

            return true;
        }


        /// <inheritdoc cref="IGaldaLorSCOMMonitoring.LogVMThinProvisioningStatusProTip(string)"/>
        public bool LogVMThinProvisioningStatusProTip(string managementServerName)
        {
            log.Info("LogVMThinProvisioningStatusProTip: " + managementServerName);

            ManagementGroup managementGroup = null;

            // A failed connection is the only path that returns false. It is logged with the
            // server name and the exception, and the event log is not initialised.
            try
            {
                managementGroup = Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), ex);
                return false;
            }

            // Initialised only after the connection succeeds, and once per call rather than once
            // per VM.
            InitEventLog();

            // These caches last for the whole call and are shared by all VMs. filersByAddress
            // holds connected controllers keyed by the exact address string from the storage
            // object. filersByIP lists addresses whose connection already failed, so they are
            // never retried within this call.
            Dictionary<string, NaFiler> filersByAddress = new Dictionary<string, NaFiler>();
            List<string> filersByIP = new List<string>();

            // Volumes are cached under the combined "address,name,volume" key, so several VMs on
            // one volume cost a single GetVolumeList call.
            Dictionary<string, VolumeInfo> volumesByScopedName = new Dictionary<string, VolumeInfo>();

            // Monitor VMs
            List<PROVirtualMachinePublic> vms = PROVirtualMachinePublic.GetGeneratedObjects(managementGroup);

            // Each VM gets fresh result sets and exactly one event entry. Hash sets list a volume
            // only once even when several storage objects of the same VM point at it.
            foreach (PROVirtualMachinePublic vm in vms)
            {
                HashSet<string> vmWarningVolumes = new HashSet<string>();
                HashSet<string> vmUnknownVolumes = new HashSet<string>();
                HashSet<string> vmOKVolumes = new HashSet<string>();

                string vmGuid = vm.MC_VmGuid;
                string vmName = vm.MC_VmName;
                string vmFqdn = vm.MC_VmFqdn;
                string hostFqdn = vm.MC_HostFqdn;

                // Storage objects are filtered by their VmGuid property equal to this VM's GUID,
                // which yields the storage rows belonging to this VM only.
                MonitoringObjectCriteria vmStoragesByGuidCriteria = new MonitoringObjectCriteria(
                    "VmGuid = '" + vmGuid + "'",
                    PROHyperVVirtualMachineStorage.GetMonitoringClass(managementGroup));

                List<PROHyperVVirtualMachineStorage> vmStorages = PROHyperVVirtualMachineStorage.GetGeneratedObjects(
                    managementGroup,
                    vmStoragesByGuidCriteria);

                //  For each vm storage object in the list
                foreach (PROHyperVVirtualMachineStorage vmStorage in vmStorages)
                {
                    // Get volume info
                    string controllerAddress = vmStorage.MC_ControllerAddress;
                    string controllerName = vmStorage.MC_ControllerName;
                    string controllerVolume = vmStorage.MC_ControllerVolumeName;
                    // The scoped name keys the volume cache and is also the text shown in the
                    // event. For example, controller address "addr", name "ctrlA" and volume
                    // "vol1" give "addr,ctrlA,vol1".
                    string volumeScopedName = controllerAddress + "," + controllerName + "," + controllerVolume;

                    // Empty or null controller properties
                    if (string.IsNullOrEmpty(controllerName)
                        || string.IsNullOrEmpty(controllerAddress)
                        || string.IsNullOrEmpty(controllerVolume))
                    {
                        // e.g. VM in failed state
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        // A storage object missing any of the three values is skipped entirely and
                        // is not counted as unknown. A VM whose storage objects are all skipped
                        // therefore falls into the OK branch below.
                        continue;
                    }

                    NaFiler filer = null;

                    // Address was already found to be inaccessible
                    if (filersByIP.Contains(controllerAddress))
                    {
                        // An address that already failed marks this volume unknown without a
                        // second connection attempt.
                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    // Filer may have been obtained with a hostname, previously
                    if (!filersByAddress.TryGetValue(controllerAddress, out filer))
                    {
                        // If we got here, the filer isn't cached, so we need to connect
                        filer = Utils.ConnectToFiler(controllerAddress, managementGroup);

                        // A failed connection is recorded in filersByIP, so later storage objects
                        // and later VMs with this address take the shortcut above.
                        if (filer == null)
                        {
                            log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler, controllerAddress));

                            filersByIP.Add(controllerAddress);
                        }
                        else
                        {
                            filersByAddress.Add(controllerAddress, filer);
                        }
                    }
                    // Null here only when the connection just failed, because only non-null filers
                    // are stored in filersByAddress.
                    if (filer == null)
                    {
                        // Can't get the filer: UNKNOWN
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeScopedName));

                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    VolumeInfo volume = null;

                    // On a cache miss the volume is fetched by name, and exactly one match is
                    // required. Zero or several matches leave volume null and are not cached, so
                    // the lookup is repeated for the next storage object with the same key.
                    if (!volumesByScopedName.TryGetValue(volumeScopedName, out volume))
                    {
                        VolumeInfo[] volumes = ZAPIUtils.GetVolumeList(filer, controllerVolume);

                        if (volumes.Length == 1)
                        {
                            // Volume was obtained
                            volumesByScopedName.Add(volumeScopedName, volumes[0]);
                            volume = volumes[0];
                        }
                    }

                    if (volume == null)
                    {
                        // Can't get the volume: UNKNOWN
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeScopedName));
                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    // CheckVolumeAutosize returns OK, WARNING or UNKNOWN from the controller's
                    // autosize setting. The default branch also catches any other status, which
                    // counts as unknown.
                    MonitoringStatus volumeResult = CheckVolumeAutosize(managementGroup, filer, volume);

                    switch (volumeResult)
                    {
                        case MonitoringStatus.OK:
                            vmOKVolumes.Add(volumeScopedName);
                            break;
                        case MonitoringStatus.WARNING:
                            vmWarningVolumes.Add(volumeScopedName);
                            break;
                        default:
                            vmUnknownVolumes.Add(volumeScopedName);
                            break;
                    }

                }

                // Log event
                int eventID = 0;
                // Starts at Information. Each non-empty result set passes the current type through
                // WorstOf with its own level, so the final type depends on which sets are
                // non-empty.
                EventLogEntryType eventType = EventLogEntryType.Information;

                // Message layout is one section per non-empty status set, each followed by two
                // separators. Then come the PRO text when warnings exist, the VM name, GUID, FQDN
                // and host, the tip text, and finally the warned volumes.
                StringBuilder eventLogData = new StringBuilder();

                // Warning
                if (vmWarningVolumes.Count > 0)
                {
                    // The warned volumes are joined with "; " into the section's format argument.
                    // For sets {a, b} this gives "a; b", in HashSet enumeration order.
                    eventLogData.Append(string.Format(
                        MonitoringLibraryResources.vmThinProvisioningWarningArg,
                        string.Join("; ", vmWarningVolumes.ToArray())));
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);

                    eventType = WorstOf(eventType, EventLogEntryType.Warning);
                }

                // Unknown
                if (vmUnknownVolumes.Count > 0)
                {
                    // Unknown volumes get their own section after the warnings. Its level is
                    // Information, so it adds text to the entry whatever the resulting type.
                    eventLogData.Append(string.Format(
                        MonitoringLibraryResources.vmThinProvisioningUnknownArg,
                        string.Join("; ", vmUnknownVolumes.ToArray())));
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);

                    eventType = WorstOf(eventType, EventLogEntryType.Information);
                }

                // OK
                if (vmWarningVolumes.Count == 0 && vmUnknownVolumes.Count == 0)
                {
                    // Reached only when no volume was warned or unknown, including a VM with no
                    // usable storage objects. The type is then set to Information directly rather
                    // than through WorstOf.
                    eventLogData.Append(MonitoringLibraryResources.vmThinProvisioningOK);
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);

                    eventType = EventLogEntryType.Information;
                }

                // PROText
                if (vmWarningVolumes.Count > 0)
                {
                    // The PRO text follows every status section and appears only when at least one
                    // volume has a warning.
                    eventLogData.Append(MonitoringLibraryResources.vmVolumeSpaceRatePROText);
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);
                }

                // A Warning type selects the misconfiguration ID. Any other type selects the
                // unknown ID if any volume was unknown, otherwise the OK ID. For example, with no
                // warned volumes and two unknown ones, the unknown ID is chosen.
                switch (eventType)
                {
                    case EventLogEntryType.Warning:
                        eventID = (int)ProStatusEventID.PRO_STATUS_VM_THIN_PROVISIONING_MISCONFIG;
                        break;
                    case EventLogEntryType.Information:
                    default:
                        if (vmUnknownVolumes.Count > 0)
                            eventID = (int)ProStatusEventID.PRO_STATUS_VM_THIN_PROVISIONING_UNKNOWN;
                        else
                            eventID = (int)ProStatusEventID.PRO_STATUS_VM_THIN_PROVISIONING_OK;
                        break;
                }

                // Identification fields come after the status sections and PRO text, each ended by
                // a single separator.
                eventLogData.Append(string.Format(MonitoringLibraryResources.vmNameArg, vmName));
                eventLogData.Append(eventSeparator);
                eventLogData.Append(string.Format(MonitoringLibraryResources.vmGuidArg, vmGuid));
                eventLogData.Append(eventSeparator);
                eventLogData.Append(string.Format(MonitoringLibraryResources.vmFqdnArg, vmFqdn));
                eventLogData.Append(eventSeparator);
                eventLogData.Append(string.Format(MonitoringLibraryResources.vmHostArg, hostFqdn));
                eventLogData.Append(eventSeparator);
                eventLogData.Append(MonitoringLibraryResources.proTipVMThinProvisioningMisconfigured);
                eventLogData.Append(eventSeparator);


                // Only warned volumes are listed on this storage line, joined by ";" with no
                // space, unlike the "; " used in the status sections.
                if (vmWarningVolumes.Count > 0)
                {
                    eventLogData.Append(MonitoringLibraryResources.vmStorage);
                    eventLogData.Append(" ");
                    eventLogData.Append(string.Join(";", vmWarningVolumes.ToArray()));
                    eventLogData.Append(eventSeparator);
                }

                // One entry per VM is written, in the SCVMM_PRO category, even when the VM had no
                // storage objects.
                eventLog.WriteEntry(
                    eventLogData.ToString(),
                    eventType,
                    eventID,
                    (short)AppWatchEventCategory.SCVMM_PRO);
            }

            // True is returned even when some volumes were unknown or some controllers
            // unreachable. Only the management group connection decides the result.
            return true;
        }

        /// <summary>
        /// Maps a volume's autosize flag to a status. Enabled gives OK and disabled gives WARNING.
        /// A failed query, or a result whose flag is unset, gives UNKNOWN. The filer and volume
        /// name are the only inputs used for the query.
        /// </summary>
        private MonitoringStatus CheckVolumeAutosize(
            ManagementGroup managementGroup,
            NaFiler filer,
            VolumeInfo volume)
        {
            VolumeAutosizeGetResult result = null;

            try
            {
                // Both catch blocks log and continue, so a failure for one volume leaves result
                // null and marks only that volume unknown instead of ending the VM loop.
                result = ZAPIUtils.GetVolumeAutosizeInfo(filer, volume.Name);
            }
            catch (GaldaLor.Ontapi.Filer.ErrnoException.EINTERNALERROR qe)
            {
                // Volume is probably a snapmirror destination
                log.Debug(string.Format(MonitoringLibraryResources.snapmirroredVolumeError, volume.Name), qe);
            }
            catch (System.Exception ex)
            {
                // Any other exception is logged at Warn, while EINTERNALERROR above is logged at
                // Debug with the volume name.
                log.Warn(MonitoringLibraryResources.failedGetAutosizeInfo, ex);
            }


            if (result != null)
            {
                // IsEnabled is nullable. A null flag is treated like a failed query and falls
                // through to UNKNOWN.
                if (result.IsEnabled != null)
                {
                    if(result.IsEnabled==true)
                        return MonitoringStatus.OK;
                    else
                        return MonitoringStatus.WARNING;
                }
            }

            // Reached when the query threw, returned null, or returned no enabled flag.
            return MonitoringStatus.UNKNOWN;
        }


        /// <inheritdoc cref="IGaldaLorSCOMMonitoring.LogVMUsedSpaceRateProTip(string, int, int, int)"/>
        public bool LogVMUsedSpaceRateProTip(string managementServerName, int warningThreshold, int criticalThreshold, int rateWindowDays)
        {
            log.Info("LogVMUsedSpaceRateProTip: " + managementServerName);

            ManagementGroup managementGroup = null;

            try
            {
                // Connects through Utils, as the thin-provisioning check does. Failure returns
                // false before the event log is touched.
                managementGroup = Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), ex);
                return false;
            }

            InitEventLog();

            // Same per-call caches as the thin-provisioning check, shared across every VM in this
            // call.
            Dictionary<string, NaFiler> filersByAddress = new Dictionary<string, NaFiler>();
            List<string> filersByIP = new List<string>();

            Dictionary<string, VolumeInfo> volumesByScopedName = new Dictionary<string, VolumeInfo>();

            // Monitor VMs
            List<PROVirtualMachinePublic> vms = PROVirtualMachinePublic.GetGeneratedObjects(managementGroup);

            foreach (PROVirtualMachinePublic vm in vms)
            {
                // This check adds a critical set to the warning, unknown and OK sets used by the
                // other two checks.
                HashSet<string> vmCriticalVolumes = new HashSet<string>();
                HashSet<string> vmWarningVolumes = new HashSet<string>();
                HashSet<string> vmUnknownVolumes = new HashSet<string>();
                HashSet<string> vmOKVolumes = new HashSet<string>();

                string vmGuid = vm.MC_VmGuid;
                string vmName = vm.MC_VmName;
                string vmFqdn = vm.MC_VmFqdn;
                string hostFqdn = vm.MC_HostFqdn;

                MonitoringObjectCriteria vmStoragesByGuidCriteria = new MonitoringObjectCriteria(
                    "VmGuid = '" + vmGuid + "'",
                    PROHyperVVirtualMachineStorage.GetMonitoringClass(managementGroup));

                // Only storage objects whose VmGuid equals this VM's GUID are returned. A VM with
                // none gets an OK entry.
                List<PROHyperVVirtualMachineStorage> vmStorages = PROHyperVVirtualMachineStorage.GetGeneratedObjects(
                    managementGroup,
                    vmStoragesByGuidCriteria);

                //  For each vm storage object in the list
                foreach (PROHyperVVirtualMachineStorage vmStorage in vmStorages)
                {
                    // Get volume info
                    string controllerAddress = vmStorage.MC_ControllerAddress;
                    string controllerName = vmStorage.MC_ControllerName;
                    string controllerVolume = vmStorage.MC_ControllerVolumeName;
                    // The combined key is both the cache key and the text listed in the event
                    // sections.
                    string volumeScopedName = controllerAddress + "," + controllerName + "," + controllerVolume;

                    // Empty or null controller properties
                    if (string.IsNullOrEmpty(controllerName)
                        || string.IsNullOrEmpty(controllerAddress)
                        || string.IsNullOrEmpty(controllerVolume))
                    {
                        // e.g. VM in failed state
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        // Rows with a missing controller name, address or volume are skipped and
                        // do not count toward any status.
                        continue;
                    }

                    NaFiler filer = null;

                    // Address was already found to be inaccessible
                    if (filersByIP.Contains(controllerAddress))
                    {
                        // Addresses that already failed in this call go straight to unknown.
                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    // Filer may have been obtained with a hostname, previously
                    if (!filersByAddress.TryGetValue(controllerAddress, out filer))
                    {
                        // If we got here, the filer isn't cached, so we need to connect
                        filer = Utils.ConnectToFiler(controllerAddress, managementGroup);

                        if (filer == null)
                        {
                            log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler, controllerAddress));

                            // The failed address is remembered so no later VM retries it during
                            // this call.
                            filersByIP.Add(controllerAddress);
                        }
                        else
                        {
                            filersByAddress.Add(controllerAddress, filer);
                        }
                    }
                    if (filer == null)
                    {
                        // Can't get the filer: UNKNOWN
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeScopedName));

                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    VolumeInfo volume = null;

                    // This will be necessary if we need the used bytes for a rate calculation
                    if (!volumesByScopedName.TryGetValue(volumeScopedName, out volume))
                    {
                        // The volume info is needed for its Uuid. Anything other than one match
                        // leaves volume null, which is then reported as unknown and not cached.
                        VolumeInfo[] volumes = ZAPIUtils.GetVolumeList(filer, controllerVolume);

                        if (volumes.Length == 1)
                        {
                            // Volume was obtained
                            volumesByScopedName.Add(volumeScopedName, volumes[0]);
                            volume = volumes[0];
                        }
                    }

                    if (volume == null)
                    {
                        // Can't get the volume: UNKNOWN
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeScopedName));
                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    // The rate check receives both thresholds, the window in days, the management
                    // group and the volume's Uuid, but not the filer. OK, WARNING and CRITICAL
                    // each have a set, and any other status counts as unknown.
                    MonitoringStatus volumeResult = CheckVMSpaceRateThresholds(warningThreshold, criticalThreshold, rateWindowDays, managementGroup, volume.Uuid);

                    switch (volumeResult)
                    {
                        case MonitoringStatus.OK:
                            vmOKVolumes.Add(volumeScopedName);
                            break;
                        case MonitoringStatus.WARNING:
                            vmWarningVolumes.Add(volumeScopedName);
                            break;
                        case MonitoringStatus.CRITICAL:
                            vmCriticalVolumes.Add(volumeScopedName);
                            break;
                        default:
                            vmUnknownVolumes.Add(volumeScopedName);
                            break;
                    }
                }

                // Log event
                StringBuilder vmEventLogData = new StringBuilder();
                // Error is the highest level fed to WorstOf here, and it comes only from the
                // critical set.
                EventLogEntryType eventPriority = EventLogEntryType.Information;

                // Critical
                if (vmCriticalVolumes.Count > 0)
                {
                    // The critical section is formatted with the critical threshold as text and
                    // the joined volume names. For example, threshold 30 with volumes {a, b}
                    // passes "30" and "a; b".
                    vmEventLogData.Append(string.Format(
                        MonitoringLibraryResources.vmVolumeSpaceRateCriticalArg,
                        criticalThreshold.ToString(),
                        string.Join("; ", vmCriticalVolumes.ToArray())));
                    vmEventLogData.Append(eventSeparator);
                    vmEventLogData.Append(eventSeparator);

                    eventPriority = WorstOf(eventPriority, EventLogEntryType.Error);
                }

                // Warning
                if (vmWarningVolumes.Count > 0)
                {
                    // The warning section uses the warning threshold in the same way and follows
                    // the critical section when both exist.
                    vmEventLogData.Append(string.Format(
                        MonitoringLibraryResources.vmVolumeSpaceRateWarningArg,
                        warningThreshold.ToString(),
                        string.Join("; ", vmWarningVolumes.ToArray())));
                    vmEventLogData.Append(eventSeparator);
                    vmEventLogData.Append(eventSeparator);

                    eventPriority = WorstOf(eventPriority, EventLogEntryType.Warning);
                }

                // Unknown
                if (vmUnknownVolumes.Count > 0)
                {
                    // Unknown volumes are reported after critical and warning ones, at the
                    // Information level.
                    vmEventLogData.Append(string.Format(
                        MonitoringLibraryResources.vmVolumeSpaceRateUnknownArg,
                        string.Join("; ", vmUnknownVolumes.ToArray())));
                    vmEventLogData.Append(eventSeparator);
                    vmEventLogData.Append(eventSeparator);

                    eventPriority = WorstOf(eventPriority, EventLogEntryType.Information);
                }

                // OK
                if (vmCriticalVolumes.Count == 0 && vmWarningVolumes.Count == 0 && vmUnknownVolumes.Count == 0)
                {
                    // Needs all three problem sets empty, so a VM with no checked storage is
                    // reported as within the rate.
                    vmEventLogData.Append(MonitoringLibraryResources.vmVolumeSpaceRateOK);
                    vmEventLogData.Append(eventSeparator);
                    vmEventLogData.Append(eventSeparator);

                    eventPriority = EventLogEntryType.Information;
                }

                // PROText
                if (vmCriticalVolumes.Count > 0 || vmWarningVolumes.Count > 0)
                {
                    // Added when any volume is critical or warned, after all status sections.
                    vmEventLogData.Append(MonitoringLibraryResources.vmVolumeSpaceRatePROText);
                    vmEventLogData.Append(eventSeparator);
                    vmEventLogData.Append(eventSeparator);
                }

                ProStatusEventID eventID;

                // Error selects the critical ID and Warning the warning ID. Any other type selects
                // the unknown ID if any volume was unknown, otherwise the OK ID.
                switch (eventPriority)
                {
                    case EventLogEntryType.Error:
                        eventID = ProStatusEventID.PRO_STATUS_VM_SPACE_RATE_EXCEEDED_CRITICAL;
                        break;
                    case EventLogEntryType.Warning:
                        eventID = ProStatusEventID.PRO_STATUS_VM_SPACE_RATE_EXCEEDED_WARNING;
                        break;
                    case EventLogEntryType.Information:
                    default:
                        if (vmUnknownVolumes.Count > 0)
                            eventID = ProStatusEventID.PRO_STATUS_VM_SPACE_RATE_UNKNOWN;
                        else
                            eventID = ProStatusEventID.PRO_STATUS_VM_SPACE_RATE_OK;
                        break;
                }


                // The VM identification fields follow, each ended by one separator, then the
                // space-rate tip text.
                vmEventLogData.Append(string.Format(MonitoringLibraryResources.vmNameArg, vmName));
                vmEventLogData.Append(eventSeparator);
                vmEventLogData.Append(string.Format(MonitoringLibraryResources.vmGuidArg, vmGuid));
                vmEventLogData.Append(eventSeparator);
                vmEventLogData.Append(string.Format(MonitoringLibraryResources.vmFqdnArg, vmFqdn));
                vmEventLogData.Append(eventSeparator);
                vmEventLogData.Append(string.Format(MonitoringLibraryResources.vmHostArg, hostFqdn));
                vmEventLogData.Append(eventSeparator);
                vmEventLogData.Append(MonitoringLibraryResources.proTipVMSpaceRateThresholdExceeded);
                vmEventLogData.Append(eventSeparator);

                // Warned and critical volumes are merged so the storage line names each once.
                // HashSet order means the list is not grouped by severity.
                HashSet<string> vmWarningCriticalSet = new HashSet<string>();
                vmWarningCriticalSet.UnionWith(vmWarningVolumes);
                vmWarningCriticalSet.UnionWith(vmCriticalVolumes);

                if (vmWarningCriticalSet.Count > 0)
                {
                    vmEventLogData.Append(MonitoringLibraryResources.vmStorage);
                    vmEventLogData.Append(" ");
                    vmEventLogData.Append(string.Join(";", vmWarningCriticalSet.ToArray()));
                    vmEventLogData.Append(eventSeparator);
                }

                // One SCVMM_PRO entry per VM, with the type and ID chosen above.
                eventLog.WriteEntry(
                    vmEventLogData.ToString(),
                    eventPriority,
                    (int)eventID,
                    (short)AppWatchEventCategory.SCVMM_PRO);
            }


            // Returns true once every VM has been handled, whatever statuses were found.
            return true;
        }

        /// <inheritdoc cref="IGaldaLorSCOMMonitoring.LogVolumeSnapshotAutoDeleteProTip(string)"/>
        public bool LogVolumeSnapshotAutoDeleteProTip(string managementServerName)
        {
            log.Info("LogVolumeSnapshotAutoDeleteProTip: " + managementServerName);

            ManagementGroup managementGroup = null;

            try
            {
                // Connection and controller lookup go through SCOMUtilsClass here, while the other
                // two per-VM checks use Utils.
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), ex);
                return false;
            }

            InitEventLog();

            // Per-call caches: connected controllers by address, failed addresses, and volumes by
            // scoped key.
            Dictionary<string, NaFiler> filersByAddress = new Dictionary<string, NaFiler>();
            List<string> filersByIP = new List<string>();

            Dictionary<string, VolumeInfo> volumesByScopedName = new Dictionary<string, VolumeInfo>();

            // Monitor VMs
            List<PROVirtualMachinePublic> vms = PROVirtualMachinePublic.GetGeneratedObjects(managementGroup);

            foreach (PROVirtualMachinePublic vm in vms)
            {
                // Fresh sets for each VM, so one VM's results never leak into the next VM's entry.
                HashSet<string> vmWarningVolumes = new HashSet<string>();
                HashSet<string> vmUnknownVolumes = new HashSet<string>();
                HashSet<string> vmOKVolumes = new HashSet<string>();

                string vmGuid = vm.MC_VmGuid;
                string vmName = vm.MC_VmName;
                string vmFqdn = vm.MC_VmFqdn;
                string hostFqdn = vm.MC_HostFqdn;

                MonitoringObjectCriteria vmStoragesByGuidCriteria = new MonitoringObjectCriteria(
                    "VmGuid = '" + vmGuid + "'",
                    PROHyperVVirtualMachineStorage.GetMonitoringClass(managementGroup));

                List<PROHyperVVirtualMachineStorage> vmStorages = PROHyperVVirtualMachineStorage.GetGeneratedObjects(
                    managementGroup,
                    vmStoragesByGuidCriteria);

                //  For each vm storage object in the list
                foreach (PROHyperVVirtualMachineStorage vmStorage in vmStorages)
                {
                    // Get volume info
                    string controllerAddress = vmStorage.MC_ControllerAddress;
                    string controllerName = vmStorage.MC_ControllerName;
                    string controllerVolume = vmStorage.MC_ControllerVolumeName;
                    // The scoped key combines address, name and volume, so equal volume names on
                    // different controllers stay distinct.
                    string volumeScopedName = controllerAddress + "," + controllerName + "," + controllerVolume;

                    // Empty or null controller properties
                    if (string.IsNullOrEmpty(controllerName)
                        || string.IsNullOrEmpty(controllerAddress)
                        || string.IsNullOrEmpty(controllerVolume))
                    {
                        // e.g. VM in failed state
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        // Incomplete storage rows are ignored rather than reported as unknown.
                        continue;
                    }

                    NaFiler filer = null;

                    // Address was already found to be inaccessible
                    if (filersByIP.Contains(controllerAddress))
                    {
                        // A previously failed address counts as unknown at once.
                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    // Filer may have been obtained with a hostname, previously
                    if (!filersByAddress.TryGetValue(controllerAddress, out filer))
                    {
                        // If we got here, the filer isn't cached, so we need to connect
                        filer = SCOMUtilsClass.ConnectToFiler(controllerAddress, managementGroup);

                        if (filer == null)
                        {
                            log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler, controllerAddress));

                            // Recording the failure stops later storage objects from reconnecting
                            // to the same address.
                            filersByIP.Add(controllerAddress);
                        }
                        else
                        {
                            filersByAddress.Add(controllerAddress, filer);
                        }
                    }
                    if (filer == null)
                    {
                        // Can't get the filer: UNKNOWN
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeScopedName));

                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    VolumeInfo volume = null;

                    if (!volumesByScopedName.TryGetValue(volumeScopedName, out volume))
                    {
                        // A single match is cached. No match or several matches report the volume
                        // as unknown.
                        VolumeInfo[] volumes = ZAPIUtils.GetVolumeList(filer, controllerVolume);

                        if (volumes.Length == 1)
                        {
                            // Volume was obtained
                            volumesByScopedName.Add(volumeScopedName, volumes[0]);
                            volume = volumes[0];
                        }
                    }

                    if (volume == null)
                    {
                        // Can't get the volume: UNKNOWN
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeScopedName));
                        vmUnknownVolumes.Add(volumeScopedName);
                        continue;
                    }

                    // Only the filer and volume name are passed to CheckSnapshotAutoDelete. OK and
                    // WARNING go to their sets, and any other status counts as unknown.
                    MonitoringStatus volumeResult = CheckSnapshotAutoDelete(managementGroup, filer, volume.Name);

                    switch (volumeResult)
                    {
                        case MonitoringStatus.OK:
                            vmOKVolumes.Add(volumeScopedName);
                            break;
                        case MonitoringStatus.WARNING:
                            vmWarningVolumes.Add(volumeScopedName);
                            break;
                        default:
                            vmUnknownVolumes.Add(volumeScopedName);
                            break;
                    }
                }

                // Log event
                int eventID = 0;
                // Starts at Information and is raised through WorstOf by the warning and unknown
                // sets below.
                EventLogEntryType eventType = EventLogEntryType.Information;

                StringBuilder eventLogData = new StringBuilder();

                // Warning
                if (vmWarningVolumes.Count > 0)
                {
                    // The warning section lists affected volumes joined with "; " and is followed
                    // by two separators.
                    eventLogData.Append(string.Format(
                        MonitoringLibraryResources.snapshotAutoDeleteWarningArg,
                        string.Join("; ", vmWarningVolumes.ToArray())));
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);

                    eventType = WorstOf(eventType, EventLogEntryType.Warning);
                }

                // Unknown
                if (vmUnknownVolumes.Count > 0)
                {
                    // The unknown section comes after warnings, so the entry text reads from the
                    // most to the least actionable section.
                    eventLogData.Append(string.Format(
                        MonitoringLibraryResources.snapshotAutoDeleteUnknownArg,
                        string.Join("; ", vmUnknownVolumes.ToArray())));
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);

                    eventType = WorstOf(eventType, EventLogEntryType.Information);
                }

                // OK
                if (vmWarningVolumes.Count == 0 && vmUnknownVolumes.Count == 0)
                {
                    // Written only when no volume was warned or unknown, including VMs with no
                    // usable storage.
                    eventLogData.Append(MonitoringLibraryResources.snapshotAutoDeleteOK);
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);

                    eventType = EventLogEntryType.Information;
                }

                // PROText
                if (vmWarningVolumes.Count > 0)
                {
                    // The snapshot PRO text is added only when warnings exist.
                    eventLogData.Append(MonitoringLibraryResources.snapshotAutoDeletePROText);
                    eventLogData.Append(eventSeparator);
                    eventLogData.Append(eventSeparator);
                }

                // Warning selects the autodelete misconfiguration ID. Otherwise the unknown ID is
                // used if any volume was unknown, else the OK ID.
                switch (eventType)
                {
                    case EventLogEntryType.Warning:
                        eventID = (int)ProStatusEventID.PRO_STATUS_VM_SNAPSHOT_AUTODELETE_MISCONFIG;
                        break;
                    case EventLogEntryType.Information:
                    default:
                        if (vmUnknownVolumes.Count > 0)
                            eventID = (int)ProStatusEventID.PRO_STATUS_VM_SNAPSHOT_AUTODELETE_UNKNOWN;
                        else
                            eventID = (int)ProStatusEventID.PRO_STATUS_VM_SNAPSHOT_AUTODELETE_OK;
                        break;
                }

                eventLogData.Append(string.Format(MonitoringLibraryResources.vmNameArg, vmName));
                eventLogData.Append(eventSeparator);
                eventLogData.Append(string.Format(MonitoringLibraryResources.vmGuidArg, vmGuid));
                eventLogData.Append(eventSeparator);
                eventLogData.Append(string.Format(MonitoringLibraryResources.vmFqdnArg, vmFqdn));
                eventLogData.Append(eventSeparator);
                eventLogData.Append(string.Format(MonitoringLibraryResources.vmHostArg, hostFqdn));
                eventLogData.Append(eventSeparator);
                // The snapshot tip text is always appended, whatever the status.
                eventLogData.Append(MonitoringLibraryResources.proTipSnapshotAutoDeleteDisabled);
                eventLogData.Append(eventSeparator);

                // The storage line names only volumes with warnings, joined by ";" without a
                // space.
                if (vmWarningVolumes.Count > 0)
                {
                    eventLogData.Append(MonitoringLibraryResources.vmStorage);
                    eventLogData.Append(" ");
                    eventLogData.Append(string.Join(";", vmWarningVolumes.ToArray()));
                    eventLogData.Append(eventSeparator);
                }

                // One SCVMM_PRO entry per VM.
                eventLog.WriteEntry(
                    eventLogData.ToString(),
                    eventType,
                    eventID,
                    (short)AppWatchEventCategory.SCVMM_PRO);
            }

            // True after all VMs. Only a failed management group connection returns false.
            return true;
        }
        #endregion

    }
}
