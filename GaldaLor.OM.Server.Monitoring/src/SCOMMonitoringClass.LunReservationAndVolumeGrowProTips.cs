/*
 * Writes one PRO tip event per Hyper-V virtual machine found in an Operations Manager management
 * group, after checking the storage controllers behind the VM's disks over the ONTAP API. One
 * public method reports LUNs that have space reservation enabled. The other reports volumes whose
 * used-space percentage reaches warning or critical thresholds. Both follow the same path: connect
 * to the management group, initialise the event log, list VM objects, query each VM's storage
 * objects by VmGuid, resolve controllers and LUNs or volumes through caches that last for the
 * whole call, sort the results into per-VM sets, and write one composed entry per VM. Private
 * helpers turn single checks into a MonitoringStatus and escape values placed inside criteria
 * expressions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using log4net;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Lun;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.OM.Library;
using static GaldaLor.OM.Library.EventLog.Events;
using GaldaLor.OM.Library.Generated;
using GaldaLor.OM.Library.Generated.DataONTAPPRO;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Server.Monitoring {
    public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring {

        /// <summary>
        /// Returns false only when the management group connection fails. In that case nothing is
        /// written to the event log. Otherwise it writes one event per VM and returns true.
        /// </summary>
        public bool LogLunSpaceReservationProTip(string managementServerName) {
            log.Info("LogLunSpaceReservationProTip: " + managementServerName);

            ManagementGroup managementGroup = null;

            try {
                // Connect to SCOM
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
            } catch (Exception e) {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), e);
                return false;
            }

            // Runs before the VM loop because every iteration ends with eventLog.WriteEntry.
            InitEventLog();

            // These caches are shared across all VMs in the call, so a controller used by several
            // VMs is connected once. Both are keyed by controller address, not by controller name.
            Dictionary<string, NaFiler> acquiredFilers = new Dictionary<string, NaFiler>();
            List<string> notAvailableFilers = new List<string>();

            // Keyed by the comma-joined address, controller name and LUN path. Only lookups that
            // return exactly one LUN are stored. A failed lookup is therefore repeated for every
            // storage object that names the same LUN.
            Dictionary<string, LunInfo> acquiredLUNs = new Dictionary<string, LunInfo>();

            List<PROVirtualMachinePublic> virtualMachines = PROVirtualMachinePublic.GetGeneratedObjects(managementGroup);
            foreach (PROVirtualMachinePublic vm in virtualMachines) {
                // These sets are rebuilt for each VM. Because they are hash sets, a LUN listed
                // twice for the same VM is reported once.
                HashSet<string> affectedLuns = new HashSet<string>();
                HashSet<string> notAvailableLuns = new HashSet<string>();
                HashSet<string> okLuns = new HashSet<string>();

                string vmGuid = vm.MC_VmGuid;
                string vmName = vm.MC_VmName;
                string vmFqdn = vm.MC_VmFqdn;
                string vmHost = vm.MC_HostFqdn;

                // HyperV VM Storage LUNs
                MonitoringObjectCriteria vmStorageCriteria = new MonitoringObjectCriteria("VmGuid = '" + EscapeCriteriaValue(vmGuid) + "'", PROHyperVVirtualMachineStorage.GetMonitoringClass(managementGroup));
                // The VmGuid is escaped before it is placed in the quoted criteria literal. A VM
                // with no storage objects ends with every set empty and still gets an OK event.
                List<PROHyperVVirtualMachineStorage> storageList = PROHyperVVirtualMachineStorage.GetGeneratedObjects(managementGroup, vmStorageCriteria);
                foreach (PROHyperVVirtualMachineStorage vmstorage in storageList) {
                    String lunIP = vmstorage.MC_ControllerAddress;
                    String filer = vmstorage.MC_ControllerName;
                    String lunVolume = vmstorage.MC_ControllerVolumeName;
                    String lunPath = vmstorage.MC_ControllerLunPath;
                    // For example, address a1, controller filer1 and path /vol/v1/lun0 give
                    // "a1,filer1,/vol/v1/lun0". This string is the cache key and is also the text
                    // that appears in the event lists.
                    string lunInstanceKey = lunIP + "," + filer + "," + lunPath;

                    // Only controller name, address and volume name are required; the LUN path is
                    // not checked here. Skipped entries go into no set, so they are absent from
                    // the event text entirely.
                    if (String.IsNullOrEmpty(filer) || String.IsNullOrEmpty(lunIP) || String.IsNullOrEmpty(lunVolume)) {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    NaFiler naFiler = null;
                    // A LUN on a filer that already failed is reported as unavailable without a
                    // new connection attempt.
                    if (!notAvailableFilers.Contains(lunIP)) {
                        // A controller address is contacted only on its first appearance. A null
                        // result from ConnectToFiler is the only connection failure handled here,
                        // and it marks the address as unavailable.
                        if (!acquiredFilers.TryGetValue(lunIP, out naFiler)) {
                            naFiler = SCOMUtilsClass.ConnectToFiler(lunIP, managementGroup);
                            if (naFiler == null) {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler, lunIP));
                                notAvailableFilers.Add(lunIP);
                            } else {
                                acquiredFilers.Add(lunIP, naFiler);
                            }
                        }
                        if (naFiler == null) {
                            log.Debug(string.Format(MonitoringLibraryResources.unavailableLUN, lunInstanceKey));
                            notAvailableLuns.Add(lunInstanceKey);
                        } else {
                            LunInfo lun = null;
                            if (!acquiredLUNs.TryGetValue(lunInstanceKey, out lun)) {
                                // Zero matches and several matches are both treated as an
                                // unavailable LUN below.
                                LunInfo[] luns = ZAPIUtils.GetLUNList(naFiler, lunPath);
                                if (luns.Length == 1) {
                                    acquiredLUNs.Add(lunInstanceKey, luns[0]);
                                    lun = luns[0];
                                }
                            }
                            if (lun == null) {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableLUN, lunInstanceKey));
                                notAvailableLuns.Add(lunInstanceKey);
                            } else {
                                // The reservation query is not cached. It runs for every storage
                                // entry, even when the LUN itself came from the cache.
                                MonitoringStatus lunSpaceReservationStatus = CheckLUNSpaceReservation(naFiler, lun.Path);
                                // OK and WARNING go to their own sets. Any other status, including
                                // UNKNOWN from a failed query, is counted as unavailable.
                                switch (lunSpaceReservationStatus) {
                                    case MonitoringStatus.OK:
                                        okLuns.Add(lunInstanceKey);
                                        break;
                                    case MonitoringStatus.WARNING:
                                        affectedLuns.Add(lunInstanceKey);
                                        break;
                                    default:
                                        notAvailableLuns.Add(lunInstanceKey);
                                        break;
                                }
                            }
                        }
                    } else {
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableLUN, lunInstanceKey));
                        notAvailableLuns.Add(lunInstanceKey);
                    }
                }

                // The event text is assembled in a fixed order: status paragraphs, then the PRO
                // advice, then the VM identity block, then the affected storage list. Status
                // paragraphs end with two separators.
                StringBuilder evt = new StringBuilder();
                EventLogEntryType logMessageType = EventLogEntryType.Information;
                if (affectedLuns.Count > 0) {
                    evt.Append(string.Format(MonitoringLibraryResources.lunSpaceReservationWarningArg, String.Join("; ", affectedLuns.ToArray())));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    // The entry type is folded through WorstOf for each category that has members,
                    // starting from Information.
                    logMessageType = WorstOf(logMessageType, EventLogEntryType.Warning);
                }
                if (notAvailableLuns.Count > 0) {
                    evt.Append(String.Format(MonitoringLibraryResources.lunSpaceReservationUnknownArg, String.Join("; ", notAvailableLuns.ToArray())));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    logMessageType = WorstOf(logMessageType, EventLogEntryType.Information);
                }
                // The OK paragraph appears only when no LUN is affected or unknown. In that case
                // the type is set directly to Information.
                if (affectedLuns.Count == 0 && notAvailableLuns.Count == 0) {
                    evt.Append(MonitoringLibraryResources.lunSpaceReservationOK);
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    logMessageType = EventLogEntryType.Information;
                }

                // The advice text follows the status paragraphs and appears only when at least one
                // LUN has reservation enabled.
                if (affectedLuns.Count > 0) {
                    evt.Append(MonitoringLibraryResources.lunSpaceReservationPROText);
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                }

                ProStatusEventID eventId;
                // A Warning type selects the warning ID. Any other type selects Unknown if any LUN
                // could not be checked, otherwise Ok.
                switch (logMessageType) {
                    case EventLogEntryType.Warning:
                        eventId = ProStatusEventID.LunSpaceReservationProTipWarning;
                        break;

                    default:
                        if (notAvailableLuns.Count > 0)
                            eventId = ProStatusEventID.LunSpaceReservationProTipUnknown;
                        else
                            eventId = ProStatusEventID.LunSpaceReservationProTipOk;
                        break;
                }

                // The identity block is appended for every VM, whatever the outcome.
                evt.Append(string.Format(MonitoringLibraryResources.vmNameArg, vmName));
                evt.Append(eventSeparator);
                evt.Append(string.Format(MonitoringLibraryResources.vmGuidArg, vmGuid));
                evt.Append(eventSeparator);
                evt.Append(string.Format(MonitoringLibraryResources.vmFqdnArg, vmFqdn));
                evt.Append(eventSeparator);
                evt.Append(string.Format(MonitoringLibraryResources.vmHostArg, vmHost));
                evt.Append(eventSeparator);
                evt.Append(MonitoringLibraryResources.proTipLUNSpaceReservationEnabled);
                evt.Append(eventSeparator);

                // The affected list is repeated here joined by ";" with no space, unlike the "; "
                // lists in the status paragraphs.
                if (affectedLuns.Count > 0) {
                    evt.Append(MonitoringLibraryResources.vmStorage);
                    evt.Append(" ");
                    evt.Append(String.Join(";", affectedLuns.ToArray()));
                    evt.Append(eventSeparator);
                }

                // The event ID enum is cast to int and the category to short, as WriteEntry takes
                // them.
                eventLog.WriteEntry(evt.ToString(), logMessageType, (int)eventId, (short)AppWatchEventCategory.SCVMM_PRO);
            }

            return true;
        }

        /// <summary>
        /// Space reservation enabled yields WARNING and disabled yields OK. Any exception from the
        /// query is swallowed without logging and yields UNKNOWN, which the caller counts as an
        /// unavailable LUN.
        /// </summary>
        private MonitoringStatus CheckLUNSpaceReservation(NaFiler filer, String lunPath) {
            bool lunSpaceReservationEnabled;
            try {
                lunSpaceReservationEnabled = ZAPIUtils.IsLunSpaceReservationEnabled(filer, lunPath);
            } catch (Exception) {
                return MonitoringStatus.UNKNOWN;
            }

            if (lunSpaceReservationEnabled)
                return MonitoringStatus.WARNING;

            return MonitoringStatus.OK;
        }

        /// <summary>
        /// The first option named exactly "try_first" decides the result. "snap_delete" gives OK
        /// and any other value gives WARNING.
        /// </summary>
        private MonitoringStatus CheckSnapshotAutoDelete(ManagementGroup managementGroup, NaFiler filer, String volumeName) {
            VolumeOptionInfo[] options = null;
            try {
                options = ZAPIUtils.GetVolumeOptions(filer, volumeName);
            } catch (Exception e) {
                // Unlike the reservation check, this failure is logged before UNKNOWN is returned.
                log.Error(e.Message, e);
                return MonitoringStatus.UNKNOWN;
            }
            foreach (VolumeOptionInfo option in options) {
                // string.Equals here is ordinal and case-sensitive, so a name or value in
                // different case does not match.
                if (option.Name.Equals("try_first")) {
                    if (option.Value.Equals("snap_delete")) {
                        return MonitoringStatus.OK;
                    } else {
                        return MonitoringStatus.WARNING;
                    }
                }
            }
            // Returned when no "try_first" option exists, including when the option list is empty.
            return MonitoringStatus.UNKNOWN;
        }

        /// <summary>
        /// Computes the daily growth of a volume's used-space percentage from performance data and
        /// compares it with thresholds given in percentage points per day.
        /// </summary>
        private static MonitoringStatus CheckVMSpaceRateThresholds(int warningThreshold, int criticalThreshold, int rateWindowDays, ManagementGroup managementGroup, String volInstanceName) {
            // The counter name is fixed. Only the instance name comes from the caller, and it is
            // escaped for the quoted literal.
            MonitoringPerformanceDataCriteria monitoringPerformanceDataCriteria = new MonitoringPerformanceDataCriteria("InstanceName = '" + EscapeCriteriaValue(volInstanceName) + "' AND CounterName = 'Volume Used Space (%)'");
            var counters = managementGroup.GetMonitoringPerformanceData(monitoringPerformanceDataCriteria);
            if (counters.Count > 0) {
                // With rateWindowDays = 7, the window runs from seven days before the current UTC
                // time up to that time.
                DateTime fromTime = DateTime.UtcNow - new TimeSpan(rateWindowDays, 0, 0, 0);
                // Only the first counter returned by the query is read. Any further matches are
                // ignored.
                var values = counters[0].GetValues(fromTime, DateTime.UtcNow);
                // UNKNOWN is also returned when rateWindowDays is zero or negative, which keeps
                // the division below from using a zero divisor.
                if (values.Count > 0 && rateWindowDays > 0) {

                    MonitoringPerformanceDataValue fromValue = values[0];
                    MonitoringPerformanceDataValue toValue = values[values.Count - 1];

                    // The first and last returned samples are the endpoints. For example, 40 then
                    // 61 over 7 days gives (61 - 40) / 7 = 3.
                    decimal spaceAddedOverTime = (Convert.ToDecimal(toValue.SampleValue) - Convert.ToDecimal(fromValue.SampleValue)) / rateWindowDays;
                    // Flat or shrinking usage is OK without any threshold comparison. A single
                    // sample also lands here, because it gives a difference of 0.
                    if (spaceAddedOverTime <= 0) {
                        return MonitoringStatus.OK;
                    }
                    // In normal ordering, critical is tested first. With warning 2 and critical 5,
                    // a rate of 3 gives WARNING and a rate of 6 gives CRITICAL.
                    if (criticalThreshold >= warningThreshold) {
                        if (spaceAddedOverTime > criticalThreshold) {
                            return MonitoringStatus.CRITICAL;
                        } else if (spaceAddedOverTime > warningThreshold) {
                            return MonitoringStatus.WARNING;
                        }
                    } else {
                        // When critical is below warning, warning is tested first. With warning 5
                        // and critical 2, a rate of 3 gives CRITICAL and a rate of 6 gives
                        // WARNING.
                        if (spaceAddedOverTime > warningThreshold) {
                            return MonitoringStatus.WARNING;
                        } else if (spaceAddedOverTime > criticalThreshold) {
                            return MonitoringStatus.CRITICAL;
                        }
                    }
                    // The comparisons are strict, so a rate exactly equal to a threshold is still
                    // OK.
                    return MonitoringStatus.OK;
                }
            }
            // Reached only when there is no data.
            return MonitoringStatus.UNKNOWN;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted criteria literal; for
        /// example, O'Hara becomes O''Hara. A null input returns null, and concatenating null into
        /// the criteria yields an empty literal.
        /// </summary>
        private static string EscapeCriteriaValue(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Same per-VM flow as the LUN method, but it inspects each storage object's volume. It
        /// sorts volumes by used percentage into critical, warning, OK and unavailable, using the
        /// two thresholds as inclusive lower bounds.
        /// </summary>
        public bool LogVolumeUsedSpaceForGrowProTip(String managementServerName, int warningThreshold, int criticalThreshold) {

            log.Info("LogVolumeUsedSpaceForGrowProTip: " + managementServerName);

            ManagementGroup managementGroup = null;

            try {
                // Connect to SCOM
                managementGroup = Utils.ConnectToManagementGroup(managementServerName);
            } catch (Exception e) {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), e);
                return false;
            }

            InitEventLog();

            Dictionary<string, NaFiler> acquiredFilers = new Dictionary<string, NaFiler>();
            List<String> notAvailableFilers = new List<String>();

            Dictionary<string, VolumeInfo> acquiredVolumes = new Dictionary<string, VolumeInfo>();

            Utils.GetMonitoringClass(managementGroup, "System.Entity");
            // The VM and storage classes are looked up by name. Their properties are resolved once
            // before the loop and reused for every object.
            MonitoringClass vmMC = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.VirtualMachine.Public");
            MonitoringClass vmStorageMC = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage");
            MonitoringClassProperty vmGuidProp = vmMC.GetMonitoringProperty("VmGuid");
            MonitoringClassProperty vmFqdnProp = vmMC.GetMonitoringProperty("VmFqdn");
            MonitoringClassProperty vmNameProp = vmMC.GetMonitoringProperty("VmName");
            MonitoringClassProperty vmHostProp = vmMC.GetMonitoringProperty("HostFqdn");
            MonitoringClassProperty volumeNameProp = vmStorageMC.GetMonitoringProperty("ControllerVolumeName");
            MonitoringClassProperty ipProp = vmStorageMC.GetMonitoringProperty("ControllerAddress");
            MonitoringClassProperty filerProp = vmStorageMC.GetMonitoringProperty("ControllerName");

            ReadOnlyCollection<MonitoringObject> vmObjects = managementGroup.GetMonitoringObjects(vmMC);
            foreach (MonitoringObject vm in vmObjects) {
                HashSet<string> affectedVolumes = new HashSet<String>();
                HashSet<string> notAvailableVolumes = new HashSet<String>();
                HashSet<string> volumeOK = new HashSet<String>();
                HashSet<string> warningVolumes = new HashSet<String>();
                HashSet<string> criticalVolumes = new HashSet<String>();

                String vmGuid = vm.GetMonitoringPropertyValue(vmGuidProp).ToString();
                String vmName = vm.GetMonitoringPropertyValue(vmNameProp).ToString();
                String vmFqdn = vm.GetMonitoringPropertyValue(vmFqdnProp).ToString();
                String vmHost = vm.GetMonitoringPropertyValue(vmHostProp).ToString();
                // HyperV VM Storage Volumes
                MonitoringObjectCriteria vmStorageCriteria = new MonitoringObjectCriteria("VmGuid = '" + EscapeCriteriaValue(vmGuid) + "'", vmStorageMC);
                ReadOnlyCollection<MonitoringObject> storageList = managementGroup.GetMonitoringObjects(vmStorageCriteria);
                foreach (MonitoringObject vmstorage in storageList) {
                    // Convert.ToString turns a null property value into an empty string, so a
                    // missing value is caught by the empty checks below instead of throwing.
                    String volumeIP = Convert.ToString(vmstorage.GetMonitoringPropertyValue(ipProp));
                    String filer = Convert.ToString(vmstorage.GetMonitoringPropertyValue(filerProp));
                    String volumeName = Convert.ToString(vmstorage.GetMonitoringPropertyValue(volumeNameProp));
                    // Same comma-joined key scheme as for LUNs, with the volume name in place of
                    // the LUN path. It serves as both the cache key and the reported text.
                    string volumeInstanceName = volumeIP + "," + filer + "," + volumeName;

                    if (string.IsNullOrEmpty(filer) || String.IsNullOrEmpty(volumeIP) || String.IsNullOrEmpty(volumeName)) {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    NaFiler naFiler = null;
                    if (!notAvailableFilers.Contains(volumeIP)) {
                        if (!acquiredFilers.TryGetValue(volumeIP, out naFiler)) {
                            naFiler = Utils.ConnectToFiler(volumeIP, managementGroup);
                            if (naFiler == null) {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler, volumeIP));
                                notAvailableFilers.Add(volumeIP);
                            } else {
                                acquiredFilers.Add(volumeIP, naFiler);
                            }
                        }
                        if (naFiler == null) {
                            log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeInstanceName));
                            notAvailableVolumes.Add(volumeInstanceName);
                        } else {
                            VolumeInfo volume = null;
                            if (!acquiredVolumes.TryGetValue(volumeInstanceName, out volume)) {
                                // As with LUNs, only a single exact match is accepted and cached.
                                // Any other count is reported as unavailable.
                                VolumeInfo[] volumes = ZAPIUtils.GetVolumeList(naFiler, volumeName);
                                if (volumes.Length == 1) {
                                    acquiredVolumes.Add(volumeInstanceName, volumes[0]);
                                    volume = volumes[0];
                                }
                            }
                            if (volume == null) {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeInstanceName));
                                notAvailableVolumes.Add(volumeInstanceName);
                            } else {
                                int? usedSpace = volume.PercentageUsed;
                                // A volume with no percentage, or whose State contains "offline"
                                // (case-sensitive), is reported as unavailable and is not compared
                                // with the thresholds.
                                if (usedSpace == null || volume.State.Contains("offline")) {
                                    notAvailableVolumes.Add(volumeInstanceName);
                                } else {
                                    try {
                                        ZAPIUtils.IsVolumeSnapMirrorSource(naFiler, volume.Name);
                                    } catch (Exception e) {
                                        log.Error(e.Message);
                                    }

                                    // The cast is reached only after the null check above.
                                    // Critical is tested first and both tests use >=. With warning
                                    // 80 and critical 90, usage 90 is critical, 85 is warning and
                                    // 79 is OK. If critical were 70 and warning 80, usage 75 would
                                    // be critical.
                                    if ((int)volume.PercentageUsed >= criticalThreshold) {
                                        criticalVolumes.Add(volumeInstanceName);
                                        // Every volume that crosses a threshold also goes into
                                        // affectedVolumes, which feeds the target list in the
                                        // event text.
                                        affectedVolumes.Add(volumeInstanceName);
                                    } else if ((int)volume.PercentageUsed >= warningThreshold) {
                                        warningVolumes.Add(volumeInstanceName);
                                        affectedVolumes.Add(volumeInstanceName);
                                    } else {
                                        volumeOK.Add(volumeInstanceName);
                                    }
                                }
                            }
                        }
                    } else {
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, volumeInstanceName));
                        notAvailableVolumes.Add(volumeInstanceName);
                    }
                }

                StringBuilder evt = new StringBuilder();
                EventLogEntryType logMessageType = EventLogEntryType.Information;
                // The critical paragraph carries the critical threshold and the volume list. It
                // pushes the entry type toward Error through WorstOf.
                if (criticalVolumes.Count > 0) {
                    evt.Append(string.Format(loc("vmVolumeSpaceCriticalArg"), criticalThreshold.ToString(), String.Join("; ", criticalVolumes.ToArray())));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    logMessageType = WorstOf(logMessageType, EventLogEntryType.Error);
                }
                if (warningVolumes.Count > 0) {
                    evt.Append(string.Format(loc("vmVolumeSpaceWarningArg"), warningThreshold.ToString(), String.Join("; ", warningVolumes.ToArray())));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    logMessageType = WorstOf(logMessageType, EventLogEntryType.Warning);
                }
                if (notAvailableVolumes.Count > 0) {
                    evt.Append(String.Format(loc("vmVolumeSpaceUnknownArg"), String.Join("; ", notAvailableVolumes.ToArray())));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    logMessageType = WorstOf(logMessageType, EventLogEntryType.Information);
                }
                // The OK paragraph appears only when every checked volume is under both
                // thresholds, or when the VM had no usable storage.
                if (criticalVolumes.Count == 0 && warningVolumes.Count == 0 && notAvailableVolumes.Count == 0) {
                    evt.Append(loc("vmVolumeSpaceOK"));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    logMessageType = EventLogEntryType.Information;
                }

                // Target advice appears only when a threshold was crossed. The inner test always
                // passes on this path, because each critical or warning volume was also added to
                // affectedVolumes.
                if (criticalVolumes.Count > 0 || warningVolumes.Count > 0) {
                    evt.Append(loc("vmVolumeSpaceTarget"));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                    if (affectedVolumes.Count > 0) {
                        evt.Append(String.Format(MonitoringLibraryResources.vmVolumeSpaceTargetWarning, String.Join(";", affectedVolumes.ToArray())));
                        evt.Append(eventSeparator);
                        evt.Append(eventSeparator);
                    }
                }
                // The pause-VM advice is added only when at least one volume is at or above the
                // critical threshold.
                if (criticalVolumes.Count > 0) {
                    evt.Append(loc("vmVolumeSpacePauseVM"));
                    evt.Append(eventSeparator);
                    evt.Append(eventSeparator);
                }

                AppWatchProEvent eventId;
                // Error maps to the critical ID and Warning to the warning ID. Any other type maps
                // to Unknown if a volume could not be checked, otherwise to OK.
                switch (logMessageType) {
                    case EventLogEntryType.Error:
                        eventId = AppWatchProEvent.VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_CRITICAL;
                        break;

                    case EventLogEntryType.Warning:
                        eventId = AppWatchProEvent.VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_WARNING;
                        break;
                    default:
                        if (notAvailableVolumes.Count > 0)
                            eventId = AppWatchProEvent.VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_UNKNOWN;
                        else
                            eventId = AppWatchProEvent.VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_OK;
                        break;
                }

                evt.Append(string.Format(loc("vmNameArg"), vmName));
                evt.Append(eventSeparator);
                evt.Append(string.Format(loc("vmGuidArg"), vmGuid));
                evt.Append(eventSeparator);
                evt.Append(string.Format(loc("vmFqdnArg"), vmFqdn));
                evt.Append(eventSeparator);
                evt.Append(string.Format(loc("vmHostArg"), vmHost));
                evt.Append(eventSeparator);
                evt.Append(loc("proTipVolumeSpaceUsedThresholdExceeded"));
                evt.Append(eventSeparator);

                HashSet<string> detectedAffectedVolumes = new HashSet<String>();
                // adding two categories of affected volumes
                detectedAffectedVolumes.UnionWith(warningVolumes);
                // The union of warning and critical volumes holds the same names as
                // affectedVolumes. It is joined with ";" for the storage line.
                detectedAffectedVolumes.UnionWith(criticalVolumes);

                if (detectedAffectedVolumes.Count > 0) {
                    evt.Append(loc("vmStorage"));
                    evt.Append(" ");
                    evt.Append(String.Join(";", detectedAffectedVolumes.ToArray()));
                    evt.Append(eventSeparator);
                }

                // One entry is written per VM, in the same SCVMM_PRO category as the LUN
                // reservation events.
                eventLog.WriteEntry(evt.ToString(), logMessageType, (int)eventId, (short)AppWatchEventCategory.SCVMM_PRO);
            }
            // Reached after every VM has been processed. The return value does not reflect whether
            // any controller or volume was unavailable.
            return true;
        }
    }
}
