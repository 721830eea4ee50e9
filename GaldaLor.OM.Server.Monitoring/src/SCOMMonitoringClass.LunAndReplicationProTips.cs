/*
 * Writes one Windows event-log entry per virtual machine that reports the state of its LUNs. There
 * are three checks: whether each LUN is online, how each LUN's igroup type is graded, and whether
 * SnapMirror replication protects the LUN. Each public method connects to the Operations Manager
 * management group named by the caller, returns false only if that connection throws, and calls
 * InitEventLog. It then walks the virtual machines and builds a message, an entry type and an
 * event ID from per-VM sets or counters. The first two methods query controllers through ZAPI and
 * share per-call caches of connections and LUN lookups across VMs. The third uses only
 * management-group objects, matching each VM's LUN mappings against SnapMirror source paths and
 * grading lag against caller thresholds.
 */
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Lun;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Library.Generated.DataONTAPPRO;
using GaldaLor.OM.Library.Generated.DataONTAP;
using LunInfo73 = GaldaLor.Ontapi.Filer.Lun73.LunInfo;
using ProStatusEventID = GaldaLor.OM.Library.EventLog.Events.ProStatusEventID;

namespace GaldaLor.OM.Server.Monitoring
{
    public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring
    {
        /// <summary>
        /// Grades every LUN of every DataONTAP.PRO.VirtualMachine.Public object as online, offline
        /// or unknown, and writes one entry per VM. It returns true once all VMs are processed,
        /// even when no controller could be reached. Exceptions thrown after the management-group
        /// connection are not caught here.
        /// </summary>
        public bool LogLunOnlineStatusProTip(string managementServerName)
        {
            log.Info("LogLunOnlineStatusProTip: " + managementServerName);
            ManagementGroup mg = null;
            try
            {
                // A throw here is the only path that returns false, and it happens before
                // InitEventLog runs, so a failed connection writes nothing to the event log.
                mg = Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception e)
            {
                log.Error(String.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), e);
                return false;
            }

            // Runs once per call, before the loop, because every VM's entry is written through
            // eventLog.
            InitEventLog();

            // These three collections live for the whole call and are shared by all VMs. A
            // controller that connected once is reused, a failed controller address is never
            // retried, and a LUN found for one VM is reused for any other VM whose storage row
            // gives the same key.
            Dictionary<String, NaFiler> filers = new Dictionary<string, NaFiler>();
            List<String> unavailableFilerIps = new List<String>();
            Dictionary<String, LunInfo> luns = new Dictionary<String, LunInfo>();

            MonitoringClass systemEntity = Utils.GetMonitoringClass(mg, "System.Entity");
            MonitoringClass vmPublicClass = Utils.GetMonitoringClass(mg, "DataONTAP.PRO.VirtualMachine.Public");
            MonitoringClass vmStorageClass = Utils.GetMonitoringClass(mg, "DataONTAP.PRO.HyperV.VirtualMachine.Storage");

            // Property handles are resolved once from the class and reused to read each object
            // below.
            MonitoringClassProperty vmGuidProperty = vmPublicClass.GetMonitoringProperty("VmGuid");
            MonitoringClassProperty vmFqdnProperty = vmPublicClass.GetMonitoringProperty("VmFqdn");
            MonitoringClassProperty vmNameProperty = vmPublicClass.GetMonitoringProperty("VmName");
            MonitoringClassProperty hostFqdnProperty = vmPublicClass.GetMonitoringProperty("HostFqdn");

            MonitoringClassProperty volumeNameProperty = vmStorageClass.GetMonitoringProperty("ControllerVolumeName");
            MonitoringClassProperty filerIPProperty = vmStorageClass.GetMonitoringProperty("ControllerAddress");
            MonitoringClassProperty filerNameProperty = vmStorageClass.GetMonitoringProperty("ControllerName");
            MonitoringClassProperty lunPathProperty = vmStorageClass.GetMonitoringProperty("ControllerLunPath");

            ReadOnlyCollection<MonitoringObject> vmPublics = mg.GetMonitoringObjects(vmPublicClass);
            foreach (MonitoringObject vmPublic in vmPublics)
            {
                // The sets are rebuilt for each VM. Because they are sets, a LUN reached through
                // two storage objects of the same VM is listed only once.
                HashSet<String> vmOfflines = new HashSet<String>();
                HashSet<String> vmUnknowns = new HashSet<String>();
                HashSet<String> vmOnlines = new HashSet<String>();

                // ToString needs a non-null property value. The storage fields below use
                // Convert.ToString instead, which turns null into an empty string so the emptiness
                // check can catch it.
                String vmGuid = vmPublic.GetMonitoringPropertyValue(vmGuidProperty).ToString();
                String vmName = vmPublic.GetMonitoringPropertyValue(vmNameProperty).ToString();
                String vmFqdn = vmPublic.GetMonitoringPropertyValue(vmFqdnProperty).ToString();
                String vmHost = vmPublic.GetMonitoringPropertyValue(hostFqdnProperty).ToString();
                // Single quotes in the GUID are doubled so they stay inside the criteria literal;
                // a GUID of ab'c becomes VmGuid = 'ab''c'.
                MonitoringObjectCriteria vmStorageCriteria = new MonitoringObjectCriteria("VmGuid = '" + vmGuid.Replace("'", "''") + "'", vmStorageClass);
                ReadOnlyCollection<MonitoringObject> vmStorages = mg.GetMonitoringObjects(vmStorageCriteria);
                foreach (MonitoringObject vmStorage in vmStorages)
                {
                    String filerIP = Convert.ToString(vmStorage.GetMonitoringPropertyValue(filerIPProperty));
                    String filerName = Convert.ToString(vmStorage.GetMonitoringPropertyValue(filerNameProperty));
                    String volumeName = Convert.ToString(vmStorage.GetMonitoringPropertyValue(volumeNameProperty));
                    String lunPath = Convert.ToString(vmStorage.GetMonitoringPropertyValue(lunPathProperty));
                    String key = filerIP + "," + filerName + "," + lunPath;

                    // A row missing the controller name, address or volume is skipped without
                    // being counted anywhere. A VM whose rows are all skipped therefore falls
                    // through to the all-online message. The LUN path itself is not checked.
                    if (string.IsNullOrEmpty(filerName) || string.IsNullOrEmpty(filerIP) ||
                        string.IsNullOrEmpty(volumeName))
                    {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    NaFiler filer = null;
                    // A LUN on a controller already found unavailable is reported as unknown
                    // without a new connection attempt.
                    if (!unavailableFilerIps.Contains(filerIP))
                    {
                        if (!filers.TryGetValue(filerIP, out filer))
                        {
                            // A null return marks the address unavailable. Later rows on that
                            // controller, including rows of other VMs, then go straight to the
                            // unknown branch at the end of this if, without another connection
                            // attempt.
                            filer = Utils.ConnectToFiler(filerIP, mg);
                            if (filer == null)
                            {
                                log.Debug(String.Format(MonitoringLibraryResources.unavailableFiler, filerIP));
                                unavailableFilerIps.Add(filerIP);
                            }
                            else
                            {
                                filers.Add(filerIP, filer);
                            }
                        }
                        // The cache stores only non-null controllers, so this is reached only
                        // right after a failed connection.
                        if (filer == null)
                        {
                            log.Debug(String.Format(MonitoringLibraryResources.unavailableLUN, key));
                            vmUnknowns.Add(key);
                            continue;
                        }
                        LunInfo lunInfo = null;
                        if (!luns.TryGetValue(key, out lunInfo))
                        {
                            // Only a lookup that returns exactly one LUN is cached. With zero or
                            // several matches, lunInfo stays null, the LUN is reported unknown,
                            // and the controller is queried again the next time this key appears.
                            LunInfo[] vLunInfo = ZAPIUtils.GetLUNList(filer, lunPath);
                            if (vLunInfo.Length == 1)
                            {
                                luns.Add(key, vLunInfo[0]);
                                lunInfo = vLunInfo[0];
                            }
                        }
                        if (lunInfo == null)
                        {
                            log.Debug(String.Format(MonitoringLibraryResources.unavailableLUN, key));
                            vmUnknowns.Add(key);
                        }
                        else
                        {
                            // Online is nullable, and a null value counts as unknown rather than
                            // offline.
                            if (lunInfo.Online == null)
                            {
                                vmUnknowns.Add(key);
                            }
                            else
                            {
                                if ((bool)lunInfo.Online)
                                {
                                    vmOnlines.Add(key);
                                }
                                else
                                {
                                    vmOfflines.Add(key);
                                }
                            }
                        }
                    }
                    else
                    {
                        log.Debug(String.Format(MonitoringLibraryResources.unavailableLUN, key));
                        vmUnknowns.Add(key);
                    }
                }
                // The message leads with the offline list, then the unknown list. The plain online
                // line appears only when both are empty, followed by the online-target advice when
                // anything is offline. Only the offline branch asks for Warning; unknown LUNs
                // alone keep the Information type.
                StringBuilder eventMessage = new StringBuilder();
                EventLogEntryType eventType = EventLogEntryType.Information;
                if (vmOfflines.Count > 0)
                {
                    eventMessage.Append(String.Format(loc("vmLunOfflineArg"), String.Join("; ", vmOfflines.ToArray())));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                    eventType = WorstOf(eventType, (EventLogEntryType.Warning));
                }
                if (vmUnknowns.Count > 0)
                {
                    eventMessage.Append(String.Format(loc("vmLunUnknownArg"), String.Join("; ", vmUnknowns.ToArray())));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                    eventType = WorstOf(eventType, EventLogEntryType.Information);
                }
                if (vmOfflines.Count == 0 && vmUnknowns.Count == 0)
                {
                    eventMessage.Append(loc("vmLunOnline"));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                    eventType = EventLogEntryType.Information;
                }
                if (vmOfflines.Count > 0)
                {
                    eventMessage.Append(loc("vmLunOnlineTarget"));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                }
                AppWatchProEvent numArg;

                // The Warning type selects the warning ID. Any other type picks DATA_NOT_FOUND
                // when at least one LUN is unknown, else PASS. For example, no offline LUNs and
                // one unknown LUN give DATA_NOT_FOUND.
                switch (eventType)
                {
                    case (EventLogEntryType.Warning):
                        numArg = AppWatchProEvent.VM_LUNS_ONLINE_PROTIP_WARNING;
                        break;
                    default:
                        numArg = vmUnknowns.Count > 0 ? AppWatchProEvent.VM_LUNS_ONLINE_PROTIP_DATA_NOT_FOUND : AppWatchProEvent.VM_LUNS_ONLINE_PROTIP_PASS;
                        break;
                }

                eventMessage.Append(String.Format(loc("vmNameArg"), vmName));
                eventMessage.Append(eventSeparator);
                eventMessage.Append(String.Format(loc("vmGuidArg"), vmGuid));
                eventMessage.Append(eventSeparator);
                eventMessage.Append(String.Format(loc("vmFqdnArg"), vmFqdn));
                eventMessage.Append(eventSeparator);
                eventMessage.Append(String.Format(loc("vmHostArg"), vmHost));
                eventMessage.Append(eventSeparator);
                // The ProTip text is appended for every VM, including one whose LUNs are all
                // online. Offline keys are repeated after it, joined by ";" without the following
                // space.
                eventMessage.Append(loc("proTipLunOffline"));
                eventMessage.Append(eventSeparator);
                if (vmOfflines.Count > 0)
                {
                    eventMessage.Append(loc("vmStorage"));
                    eventMessage.Append(" ");
                    eventMessage.Append(String.Join(";", vmOfflines.ToArray()));
                    eventMessage.Append(eventSeparator);
                }
                // Writes one entry per VM, using the enum value as the event ID and the SCVMM_PRO
                // category.
                eventLog.WriteEntry(eventMessage.ToString(), eventType, (int)numArg, (short)AppWatchEventCategory.SCVMM_PRO);
            }

            return true;
        }

        /// <summary>
        /// Follows the same walk as LogLunOnlineStatusProTip, but through generated wrapper types.
        /// It picks the LUN query by ONTAPI version and delegates grading to CheckLun73IgroupType
        /// or CheckLunIgroupType, which adds a critical level that maps to an Error entry.
        /// </summary>
        public bool LogLunIgroupTypeStatusProTip(string managementServerName)
        {
            log.Info("LogLunIgroupTypeStatusProTip: " + managementServerName);
            ManagementGroup mg = null;
            try
            {
                mg = Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception e)
            {
                log.Error(String.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), e);
                return false;
            }

            InitEventLog();

            Dictionary<String, NaFiler> filers = new Dictionary<string, NaFiler>();
            List<String> unavailableFilerIps = new List<String>();
            // Values are typed Object because a cached LUN is either a Lun73 LunInfo or an older
            // LunInfo, depending on the controller. The key contains the controller address, so a
            // cached entry comes from the same controller whose version check picks the cast
            // below.
            Dictionary<String, Object> luns = new Dictionary<String, Object>();

            // The generated wrappers expose the properties directly as MC_ fields, so no property
            // handles are looked up as in the online check.
            List<PROVirtualMachinePublic> vmPublics = PROVirtualMachinePublic.GetGeneratedObjects(mg);

            foreach (PROVirtualMachinePublic vmPublic in vmPublics)
            {
                HashSet<String> vmIgroupCriticals = new HashSet<String>();
                HashSet<String> vmIgroupWarnings = new HashSet<String>();
                HashSet<String> vmIgroupUnknowns = new HashSet<String>();
                HashSet<String> vmIgroupOKs = new HashSet<String>();

                String vmGuid = vmPublic.MC_VmGuid;
                String vmName = vmPublic.MC_VmName;
                String vmFqdn = vmPublic.MC_VmFqdn;
                String vmHost = vmPublic.MC_HostFqdn;
                // A null GUID is treated as empty before quoting, so the criteria becomes VmGuid =
                // '' instead of Replace throwing.
                MonitoringObjectCriteria vmStorageCriteria = new MonitoringObjectCriteria("VmGuid = '" + (vmGuid ?? string.Empty).Replace("'", "''") + "'", PROHyperVVirtualMachineStorage.GetMonitoringClass(mg));
                List<PROHyperVVirtualMachineStorage> vmStorages = PROHyperVVirtualMachineStorage.GetGeneratedObjects(mg, vmStorageCriteria);
                foreach (PROHyperVVirtualMachineStorage vmStorage in vmStorages)
                {
                    String filerIP = vmStorage.MC_ControllerAddress;
                    String filerName = vmStorage.MC_ControllerName;
                    String volumeName = vmStorage.MC_ControllerVolumeName;
                    String lunPath = vmStorage.MC_ControllerLunPath;
                    // Uses the same address,name,path layout as the online check. The key serves
                    // both the cache and the unknown set.
                    String key = filerIP + "," + filerName + "," + lunPath;
                    if (string.IsNullOrEmpty(filerName) || string.IsNullOrEmpty(filerIP) ||
                        string.IsNullOrEmpty(volumeName))
                    {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    NaFiler filer = null;
                    if (!unavailableFilerIps.Contains(filerIP))
                    {
                        if (!filers.TryGetValue(filerIP, out filer))
                        {
                            filer = Utils.ConnectToFiler(filerIP, mg);
                            if (filer == null)
                            {
                                log.Debug(String.Format(MonitoringLibraryResources.unavailableFiler, filerIP));
                                unavailableFilerIps.Add(filerIP);
                            }
                            else
                            {
                                filers.Add(filerIP, filer);
                            }
                        }
                        if (filer == null)
                        {
                            log.Debug(String.Format(MonitoringLibraryResources.unavailableLUN, key));
                            vmIgroupUnknowns.Add(key);
                            continue;
                        }

                        // The version is checked for every storage row, even when the controller
                        // came from the cache.
                        bool is73ZAPI = ZAPIUtils.IsVersionOntapi731OrHigher(filer);

                        Object lunInfo = null;
                        if (!luns.TryGetValue(key, out lunInfo))
                        {
                            Object[] vLunInfo;
                            if (is73ZAPI)
                            {
                                vLunInfo = ZAPIUtils.GetLUNList73(filer, lunPath);
                            }
                            else
                            {
                                vLunInfo = ZAPIUtils.GetLUNList(filer, lunPath);
                            }
                            // Only a single match is cached. The multipleLunsFound message is
                            // logged for any other count, zero included, and lunInfo then stays
                            // null, so the LUN is unknown.
                            if (vLunInfo.Length == 1)
                            {
                                luns.Add(key, vLunInfo[0]);
                                lunInfo = vLunInfo[0];
                            }
                            else
                            {
                                log.Debug(String.Format(MonitoringLibraryResources.multipleLunsFound, lunPath));
                            }
                        }
                        if (lunInfo == null)
                        {
                            log.Debug(String.Format(MonitoringLibraryResources.unavailableLUN, key));
                            vmIgroupUnknowns.Add(key);
                        }
                        else
                        {
                            // The status starts as UNKNOWN. The check method supplies igroupKey
                            // through its out parameter, and that key, not the LUN key, is what
                            // goes into the sets.
                            MonitoringStatus igroupStatus = MonitoringStatus.UNKNOWN;
                            String igroupKey = null;
                            if (is73ZAPI)
                            {
                                LunInfo73 lunInfo73 = lunInfo as LunInfo73;
                                igroupStatus = CheckLun73IgroupType(filer, lunInfo73, key, out igroupKey);
                            }
                            else
                            {
                                LunInfo lunInfoOld = lunInfo as LunInfo;
                                igroupStatus = CheckLunIgroupType(filer, lunInfoOld, key, out igroupKey);
                            }

                            // Any status other than OK, WARNING or CRITICAL lands in the unknown
                            // set. Two LUNs that report the same igroupKey are counted once.
                            switch (igroupStatus)
                            {
                                case MonitoringStatus.OK:
                                    vmIgroupOKs.Add(igroupKey);
                                    break;
                                case MonitoringStatus.WARNING:
                                    vmIgroupWarnings.Add(igroupKey);
                                    break;
                                case MonitoringStatus.CRITICAL:
                                    vmIgroupCriticals.Add(igroupKey);
                                    break;
                                default:
                                    vmIgroupUnknowns.Add(igroupKey);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        log.Debug(String.Format(MonitoringLibraryResources.unavailableLUN, key));
                        vmIgroupUnknowns.Add(key);
                    }
                }
                StringBuilder eventMessage = new StringBuilder();
                EventLogEntryType eventType = EventLogEntryType.Information;
                // Critical entries ask for Error, warnings ask for Warning and unknowns ask for
                // Information. The OK line, which lists every OK key, is written only when none of
                // the other three sets has entries.
                if (vmIgroupCriticals.Count > 0)
                {
                    eventMessage.Append(String.Format(MonitoringLibraryResources.vmLunIgroupCriticalArg, String.Join("; ", vmIgroupCriticals.ToArray())));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                    eventType = WorstOf(eventType, (EventLogEntryType.Error));
                }
                if (vmIgroupWarnings.Count > 0)
                {
                    eventMessage.Append(String.Format(MonitoringLibraryResources.vmLunIgroupWarningArg, String.Join("; ", vmIgroupWarnings.ToArray())));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                    eventType = WorstOf(eventType, (EventLogEntryType.Warning));
                }
                if (vmIgroupUnknowns.Count > 0)
                {
                    eventMessage.Append(String.Format(MonitoringLibraryResources.vmLunIgroupUnknownArg, String.Join("; ", vmIgroupUnknowns.ToArray())));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                    eventType = WorstOf(eventType, EventLogEntryType.Information);
                }
                if (vmIgroupCriticals.Count == 0 && vmIgroupWarnings.Count == 0 && vmIgroupUnknowns.Count == 0)
                {
                    eventMessage.Append(String.Format(MonitoringLibraryResources.vmLunIgroupOK, String.Join("; ", vmIgroupOKs.ToArray())));
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                    eventType = EventLogEntryType.Information;
                }
                // The advice text is added only when some LUN is critical. Warnings and unknowns
                // alone get no advice.
                if (vmIgroupCriticals.Count > 0)
                {
                    eventMessage.Append(MonitoringLibraryResources.vmLunIgroupPROText);
                    eventMessage.Append(eventSeparator);
                    eventMessage.Append(eventSeparator);
                }
                ProStatusEventID numArg;
                // An Error type gives the critical ID and a Warning type gives the warning ID.
                // Anything else gives DataNotFound if any result was unknown, otherwise Pass; for
                // example, two OK LUNs and no others give Pass.
                switch (eventType)
                {
                    case (EventLogEntryType.Error):
                        numArg = ProStatusEventID.VmLunIgroupTypeProTipCritical;
                        break;
                    case (EventLogEntryType.Warning):
                        numArg = ProStatusEventID.VmLunIgroupTypeProTipWarning;
                        break;
                    default:
                        numArg = vmIgroupUnknowns.Count > 0 ? ProStatusEventID.VmLunIgroupTypeProTipDataNotFound : ProStatusEventID.VmLunIgroupTypeProTipPass;
                        break;
                }

                eventMessage.Append(String.Format(MonitoringLibraryResources.vmNameArg, vmName));
                eventMessage.Append(eventSeparator);
                eventMessage.Append(String.Format(MonitoringLibraryResources.vmGuidArg, vmGuid));
                eventMessage.Append(eventSeparator);
                eventMessage.Append(String.Format(MonitoringLibraryResources.vmFqdnArg, vmFqdn));
                eventMessage.Append(eventSeparator);
                eventMessage.Append(String.Format(MonitoringLibraryResources.vmHostArg, vmHost));
                eventMessage.Append(eventSeparator);
                eventMessage.Append(MonitoringLibraryResources.proTipLunIgroupType);
                eventMessage.Append(eventSeparator);
                // The critical keys are listed again after the igroup-type label, joined by ";"
                // without a space.
                if (vmIgroupCriticals.Count > 0)
                {
                    eventMessage.Append(MonitoringLibraryResources.vmLunIgroupType);
                    eventMessage.Append(" ");
                    eventMessage.Append(String.Join(";", vmIgroupCriticals.ToArray()));
                    eventMessage.Append(eventSeparator);
                }
                // Writes one entry per VM, with the same category as the online check.
                eventLog.WriteEntry(eventMessage.ToString(), eventType, (int)numArg, (short)AppWatchEventCategory.SCVMM_PRO);
            }

            return true;
        }

        /// <summary>
        /// Grades SnapMirror protection of each VM's LUNs using only objects already in the
        /// management group. No controller is contacted. The two hour thresholds are passed
        /// unchanged to getSnapMirrorEventLogDisplayName for each matched relationship.
        /// </summary>
        public bool LogVMReplicationProtip(string managementServerName, int LagWarningThresholdHours, int LagCriticalThresholdHours)
        {
            log.Info("LogVMReplicationProtip: " + managementServerName);

            ManagementGroup mg = null;
            try
            {
                mg = Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(String.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), ex);
                return false;
            }

            InitEventLog();

            // Both lists are loaded once per call. Every LUN of every VM is later tested against
            // the whole SnapMirror list.
            List<ControllerSnapMirror> snapMirrors = ControllerSnapMirror.GetGeneratedObjects(mg);
            List<PROHyperVVirtualMachineStorageMapping> storageMappings = PROHyperVVirtualMachineStorageMapping.GetGeneratedObjects(mg);

            //Create a lookup, indexed by vmGUID.
            Hashtable vmStorageMappings = new Hashtable();
            // Builds a two-level table from VM GUID to LUN path to mapping. Hashtable.Add throws
            // ArgumentException on a repeated path, and that exception is swallowed, so the first
            // mapping seen for a VM and path is the one kept.
            foreach (PROHyperVVirtualMachineStorageMapping storageMapping in storageMappings)
            {
                if (!vmStorageMappings.ContainsKey(storageMapping.MC_VmGuid))
                {
                    vmStorageMappings.Add(storageMapping.MC_VmGuid, new Hashtable());
                }
                try
                {
                    ((Hashtable)vmStorageMappings[storageMapping.MC_VmGuid]).Add(storageMapping.MC_ControllerLunPath, storageMapping);
                }
                catch (ArgumentException)
                {
                    //ignore duplicates.
                }
            }
            // Hashtable enumeration order is not defined, so the order in which VMs are written to
            // the log is not fixed.
            foreach (string vmGuid in vmStorageMappings.Keys)
            {
                // skip vm's with no luns

                Hashtable luns = (Hashtable) vmStorageMappings[vmGuid];
                // A VM with an empty inner table is logged as an error and gets no event entry.
                if (luns.Values.Count <= 0)
                {
                    log.Error(string.Format(MonitoringLibraryResources.errorMessageNoLunMapInfo, vmGuid));
                    continue;
                }

                // The VM name, FQDN and host are taken from whichever mapping the inner Hashtable
                // yields first. They therefore come from one mapping of the VM, and other mappings
                // are not consulted for them.
                IEnumerator lunMapEnumerator = luns.Values.GetEnumerator();
                lunMapEnumerator.MoveNext();

                PROHyperVVirtualMachineStorageMapping stMap = (PROHyperVVirtualMachineStorageMapping)lunMapEnumerator.Current;

                // propName holds the GUID, the outer table key, and later fills the GUID line of
                // the message.
                string propName = vmGuid;
                string propVmName = stMap.MC_VmName;
                string propVmFqdn = stMap.MC_VmFqdn;
                string propHost = stMap.MC_HostFqdn;


                StringBuilder lunReplicationMessageBuilder = new StringBuilder();
                EventLogEntryType eventType = EventLogEntryType.Information;
                // These are the defaults. They survive to the write call whenever the grading
                // below leaves numArg and eventType untouched.
                GaldaLor.OM.Library.EventLog.Events.ProStatusEventID numArg = GaldaLor.OM.Library.EventLog.Events.ProStatusEventID.VMLunReplicationStatus;
    
                // Matches are gathered across all the VM's LUNs into one list. A relationship
                // whose source matches two LUNs is added twice, and so appears twice in the table
                // and in the counts.
                List<ControllerSnapMirror> foundSnapMirrors = new List<ControllerSnapMirror>();

                foreach (string key in luns.Keys)
                {
                    PROHyperVVirtualMachineStorageMapping lunStMap = ((PROHyperVVirtualMachineStorageMapping)luns[key]);

                    String lunFilerIP = lunStMap.MC_ControllerAddress;
                    String lunFiler = lunStMap.MC_ControllerName;
                    String lunVolume = lunStMap.MC_ControllerVolumeName;
                    // The LUN path is the inner table key, which is the mapping's
                    // MC_ControllerLunPath.
                    String lunPath = key;

                    // A LUN skipped here adds no search, but it is still named in the
                    // no-replication message, because that message lists every key of the VM.
                    if (string.IsNullOrEmpty(lunFiler) || string.IsNullOrEmpty(lunFilerIP) || string.IsNullOrEmpty(lunVolume))
                    {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    // A leading slash yields an empty first element. For example, /vol/v1/q1/lun0
                    // splits into "", vol, v1, q1, lun0 (five parts), giving searches :/vol/V/q1
                    // and :V, where V is the mapping's volume name rather than the path's. The
                    // path /vol/v1/lun0 splits into four parts and gives only :V.
                    String[] lunPathParts = lunPath.Split(new char[] { '/' });

                    List<String> searchPaths = new List<String>();

                    if (lunPathParts.Length == 5)
                    {
                        // normal flavor - /vol/volume/qtree/directory/lunName
                        // SV SnapMirror flavor: [FilerName]:/vol/[vserverAlias]/[volumeName]/qtree/directory/ACTIVE.lunName

                        searchPaths.Add(":/vol/" + lunVolume + "/" + lunPathParts[3]);
                        searchPaths.Add(":" + lunVolume);
                    }
                    else if (lunPathParts.Length == 4)
                    {
                        // flexclone flavor - /vol/volName/lunName
                        // SV SnapMirror flavor: [FilerName]:/vol/[Volume_Name]/qtree/directory/ACTIVE.lunName
                        searchPaths.Add(":" + lunVolume);
                    }
                    else
                    {
                        // Paths with any other number of parts are logged and not searched for
                        // this LUN.
                        log.Error(string.Format(MonitoringLibraryResources.errorMessageLunPathIsNotValid, lunPath));
                        continue;
                    }

                    // Each SnapMirror object is tested against this LUN's search paths. The
                    // controller name and address are passed along with them to
                    // matchSearchPathInSMSourcePath.
                    foreach(ControllerSnapMirror snapMirror in snapMirrors) {
                            // this entry is a replication destination, so see if it is in our search path list
                            if (matchSearchPathInSMSourcePath(searchPaths, snapMirror.MC_SourcePath, lunFiler, lunFilerIP))
                            {
                                // we found a record of this expected snapmirror
                                foundSnapMirrors.Add(snapMirror);
                            }
                    }
                }

                // look for # OK, # Warning, # critical snapmirrors
                int countWarning = 0;
                // Counts relationships by the severity word returned for each. Only Critical,
                // Warning and Unknown are counted, so any other word is treated as OK by the
                // grading below.
                int countCritical = 0;
                int countUnknown = 0;
    
                //if we didn't find any snapmirrors, then generate an error
                if (foundSnapMirrors.Count == 0)
                {
                    // No matching relationship at all gives an Error entry with the
                    // NoReplicationFound ID, listing every LUN path of the VM.
                    string[] lunArray = new string[luns.Keys.Count];
                    luns.Keys.CopyTo(lunArray, 0);
    
                    lunReplicationMessageBuilder.Append(string.Format(MonitoringLibraryResources.vmLunNoReplicationArg, string.Join("; ", lunArray)));
                    lunReplicationMessageBuilder.Append(GaldaLor.OM.Library.EventLog.Events.EventSeparator);
                    lunReplicationMessageBuilder.Append(GaldaLor.OM.Library.EventLog.Events.EventSeparator);
                    eventType = EventLogEntryType.Error;
                    numArg = ProStatusEventID.VMLunReplicationStatusNoReplicationFound;
                }
                else
                {
                    // we found snapmirrors, check warning/critical/OK
    
                    bool isFirstTime = true;
    
                    // The count and header row are written once, before the first match. Each
                    // match then adds a tab-separated row of source, destination, status, lag and
                    // severity word.
                    foreach(ControllerSnapMirror foundSnapMirror in foundSnapMirrors)
                    {
                        if (isFirstTime)
                        {
                            lunReplicationMessageBuilder.Append(string.Format(MonitoringLibraryResources.vmLunFoundReplicationArg, foundSnapMirrors.Count));
                            lunReplicationMessageBuilder.Append(GaldaLor.OM.Library.EventLog.Events.EventSeparator);
                            lunReplicationMessageBuilder.Append(MonitoringLibraryResources.vmLunFoundReplicationSource);
                            lunReplicationMessageBuilder.Append("\t");
                            lunReplicationMessageBuilder.Append(MonitoringLibraryResources.vmLunFoundReplicationDestination);
                            lunReplicationMessageBuilder.Append("\t");
                            lunReplicationMessageBuilder.Append(MonitoringLibraryResources.vmLunFoundReplicationState);
                            lunReplicationMessageBuilder.Append("\t");
                            lunReplicationMessageBuilder.Append(MonitoringLibraryResources.vmLunFoundReplicationLag);
                            lunReplicationMessageBuilder.Append("\t");
                            lunReplicationMessageBuilder.Append(MonitoringLibraryResources.vmLunFoundReplicationRelationshipSeverity);
                            lunReplicationMessageBuilder.Append(GaldaLor.OM.Library.EventLog.Events.EventSeparator);
                            lunReplicationMessageBuilder.Append(GaldaLor.OM.Library.EventLog.Events.EventSeparator);
                            isFirstTime = false;
                        }
    
                        lunReplicationMessageBuilder.Append(foundSnapMirror.MC_SourcePath);
                        lunReplicationMessageBuilder.Append("\t");
                        lunReplicationMessageBuilder.Append(foundSnapMirror.MC_DestinationPath);
                        lunReplicationMessageBuilder.Append("\t");
                        lunReplicationMessageBuilder.Append(foundSnapMirror.MC_Status);
                        lunReplicationMessageBuilder.Append("\t");
                        lunReplicationMessageBuilder.Append(foundSnapMirror.MC_Lag);
                        lunReplicationMessageBuilder.Append("\t");
    
                        // The word is compared case-sensitively with Critical, Warning and
                        // Unknown. These are the words mapEventLogEntryTypeToDisplay produces,
                        // besides OK.
                        string snapMirrorValue = getSnapMirrorEventLogDisplayName(LagWarningThresholdHours, LagCriticalThresholdHours, foundSnapMirror);
                        lunReplicationMessageBuilder.Append(snapMirrorValue);
                        lunReplicationMessageBuilder.Append(GaldaLor.OM.Library.EventLog.Events.EventSeparator);
    
                        if ("Critical".Equals(snapMirrorValue))
                        {
                            countCritical++;
                        }
                        else if ("Warning".Equals(snapMirrorValue))
                        {
                            countWarning++;
                        }
                        else if ("Unknown".Equals(snapMirrorValue))
                        {
                            countUnknown++;
                        }
                    }
    
                    // Precedence is as follows: any Critical gives Error, otherwise any Warning
                    // gives Warning, otherwise all-OK gives Information with the base ID.
                    // Otherwise NoReplicationFound with Error is used only if every match is
                    // Unknown. For example, three matches with one Unknown and two OK fit no
                    // branch, so the defaults of Information and VMLunReplicationStatus stay, and
                    // no blank line is added.
                    if (countCritical > 0)
                    {
                        numArg = ProStatusEventID.VMLunReplicationStatusReplicationProtectionCriticalWarning;
                        lunReplicationMessageBuilder.Append(eventSeparator);
                        lunReplicationMessageBuilder.Append(eventSeparator);
                        eventType = EventLogEntryType.Error;
                    }
                    else if (countWarning > 0 && countCritical == 0)
                    {
                        numArg = ProStatusEventID.VMLunReplicationStatusReplicationProtectionWarning;
                        lunReplicationMessageBuilder.Append(eventSeparator);
                        lunReplicationMessageBuilder.Append(eventSeparator);
                        eventType = EventLogEntryType.Warning;
                    }
                    else if (countCritical == 0 && countWarning == 0 && countUnknown == 0)
                    {
                        numArg = ProStatusEventID.VMLunReplicationStatus;
                        lunReplicationMessageBuilder.Append(eventSeparator);
                        lunReplicationMessageBuilder.Append(eventSeparator);
                        eventType = EventLogEntryType.Information;
                    }
                    else 
                    {
                        if (countUnknown == foundSnapMirrors.Count)
                        {
                            numArg = ProStatusEventID.VMLunReplicationStatusNoReplicationFound;
                            lunReplicationMessageBuilder.Append(eventSeparator);
                            lunReplicationMessageBuilder.Append(eventSeparator);
                            eventType = EventLogEntryType.Error;
                        }
                    }
                }
    
                // add PRO text
                if(countCritical > 0 || countWarning > 0 || (int) numArg == (int) ProStatusEventID.VMLunReplicationStatusNoReplicationFound)
                {
                    // Advice is added for critical, warning or no-replication results. The
                    // no-replication text also covers the case where every match was Unknown,
                    // because that case reuses the NoReplicationFound ID.
                    if ((int) numArg == (int) ProStatusEventID.VMLunReplicationStatusNoReplicationFound)
                    {
                        lunReplicationMessageBuilder.Append(MonitoringLibraryResources.vmLunNoReplicationPROText);
                    }
                    else
                    {
                        lunReplicationMessageBuilder.Append(MonitoringLibraryResources.vmLunReplicationFixPROText);
                    }
                    lunReplicationMessageBuilder.Append(eventSeparator);
                    lunReplicationMessageBuilder.Append(eventSeparator);
                }
    
                // write the VM's LUN match + snapmirror information [per LUN]
                lunReplicationMessageBuilder.Append(string.Format(MonitoringLibraryResources.vmNameArg, propVmName));
                lunReplicationMessageBuilder.Append(eventSeparator);
                // The GUID line shows propName, which is the outer table key rather than a mapping
                // field.
                lunReplicationMessageBuilder.Append(string.Format(MonitoringLibraryResources.vmGuidArg, propName));
                lunReplicationMessageBuilder.Append(eventSeparator);
                lunReplicationMessageBuilder.Append(string.Format(MonitoringLibraryResources.vmFqdnArg, propVmFqdn));
                lunReplicationMessageBuilder.Append(eventSeparator);
                lunReplicationMessageBuilder.Append(string.Format(MonitoringLibraryResources.vmHostArg, propHost));
                lunReplicationMessageBuilder.Append(eventSeparator);

                // One entry is written per VM with a non-empty mapping table, with the same
                // category as the other checks.
                eventLog.WriteEntry(lunReplicationMessageBuilder.ToString(), eventType, (int)numArg, (short)AppWatchEventCategory.SCVMM_PRO);
            }
            return true;
        }

        /// <summary>
        /// Turns an entry type into the severity word compared in LogVMReplicationProtip: Error
        /// gives Critical, Information gives OK, Warning gives Warning, and any other type, such as
        /// the audit types, gives Unknown.
        /// </summary>
        private string mapEventLogEntryTypeToDisplay(EventLogEntryType currentType)
        {
            switch (currentType)
            {
                case EventLogEntryType.Error:
                    return "Critical";
                case EventLogEntryType.Information:
                    return "OK";
                case EventLogEntryType.Warning:
                    return "Warning";
                default:
                    return "Unknown";
            }
        }
    }
}
