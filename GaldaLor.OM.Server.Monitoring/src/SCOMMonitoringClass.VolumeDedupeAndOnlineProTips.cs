/*
 * Turns the storage layout of monitored virtual machines into per-VM ProTip events in the Windows
 * event log. Both public methods connect to the management group, read every VM object and, for
 * each VM, query the storage objects whose VmGuid matches it. Filer connections and volume details
 * fetched over the filer API are cached in local dictionaries keyed by filer address and by a
 * comma-joined volume key, so a filer or volume shared by several VMs is contacted once per run.
 * LogVolumeDedupeStatusProTips makes two passes: the first counts how many VMs use each volume and
 * sorts volumes by dedupe licence and state with IsDedupeLicensed and IsDedupeEnabled, and the
 * second writes two events per VM from those results. LogVolumeOnlineStatusProTip makes one pass
 * and writes one event per VM based on each volume's reported state.
 */
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;

namespace GaldaLor.OM.Server.Monitoring
{
    public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring
    {
        /// <summary>
        /// Checks all workload volumes to determine if any contain multiple VMs. Checks licensing and dedupe
        /// state for all such volumes based on the assumption that dedupe will be helpful and generates ProTips
        /// with the relevant information.
        /// </summary>
        /// <param name="managementServerName">name of the OM Management Server that is the root management server</param>
        /// <returns>A boolean value indicating success or failure</returns>
        public bool LogVolumeDedupeStatusProTips(string managementServerName)
        {
            log.Info("LogVolumeDedupeStatusProTips: " + managementServerName);
            ManagementGroup mg = null;
            try
            {
                // A failed connection ends the run with false before the event log or any cache is
                // touched; the only other exit from this method returns true.
                mg = Utils.ConnectToManagementGroup(managementServerName);
            } catch (Exception e) {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), e);
                return false;
            }

            InitEventLog();

            // map from filer IP to filer object
            Dictionary<string, NaFiler> filerMap = new Dictionary<string, NaFiler>();

            // record filers for which connection fails: don't try them repeatedly
            List<string> failedFilerIps = new List<string>();

            // map <filer IP and volume name> to basic volume info
            // VolumeInfo objs are large: don't want to keep them around
            Dictionary<string, VolumeInfo> volumeMap = new Dictionary<string, VolumeInfo>();

            // filers found to have a dedupe license
            HashSet<string> licensedFilers = new HashSet<string>();

            // filers found to have no dedupe license
            HashSet<string> unlicensedFilers = new HashSet<string>();

            // All volumes I've visited using a ManagementPack object. This is intentionally
            // larger than dedupeEnabledVolumes, unknownVolumes, and dedupeNotEnabledVolumes combined,
            // if volumes don't have matching volume objects all the way up to the filer or
            // members of those objects are missing information.
            HashSet<string> allProcessedVolumes = new HashSet<string>();

            // VM volumes found to have dedupe enabled
            HashSet<string> dedupeEnabledVolumes = new HashSet<string>();

            // VM volumes on licensed filers found to have dedupe not enabled
            HashSet<string> dedupeNotEnabledVolumes = new HashSet<string>();

            // VM volumes where I can't tell whether dedupe is licensed and enabled
            HashSet<string> unknownVolumes = new HashSet<string>();

            // map from volume key to the number of VMs it serves
            Dictionary<string, int> volumeClients = new Dictionary<string, int>();

            MonitoringClass systemEntity = Utils.GetMonitoringClass(mg, "System.Entity");
            // The VM class supplies the identity fields shown in each event, and the storage class
            // links a VM, through its VmGuid property, to a controller address, a controller name
            // and a volume name.
            MonitoringClass vmClass = Utils.GetMonitoringClass(mg, "DataONTAP.PRO.VirtualMachine.Public");
            MonitoringClass volumeClass = Utils.GetMonitoringClass(mg, "DataONTAP.PRO.HyperV.VirtualMachine.Storage");

            MonitoringClassProperty vmGuid = vmClass.GetMonitoringProperty("VmGuid");
            MonitoringClassProperty vmFqdn = vmClass.GetMonitoringProperty("VmFqdn");
            MonitoringClassProperty vmName = vmClass.GetMonitoringProperty("VmName");
            MonitoringClassProperty hostFqdn = vmClass.GetMonitoringProperty("HostFqdn");

            MonitoringClassProperty volumeName = volumeClass.GetMonitoringProperty("ControllerVolumeName");
            MonitoringClassProperty filerAddress = volumeClass.GetMonitoringProperty("ControllerAddress");
            MonitoringClassProperty filerName = volumeClass.GetMonitoringProperty("ControllerName");

            // Fetched once and walked twice. The first loop fills the shared sets and counts, and
            // the second loop relies on them being complete, because a volume's VM count is final
            // only after every VM has been seen.
            ReadOnlyCollection<MonitoringObject> vmObjs = mg.GetMonitoringObjects(vmClass);

            foreach (MonitoringObject vmObj in vmObjs){
                var vmGuidVal = vmObj.GetMonitoringPropertyValue(vmGuid).ToString();

                var vmNameVal = vmObj.GetMonitoringPropertyValue(vmName).ToString();

                var vmFqdnVal = vmObj.GetMonitoringPropertyValue(vmFqdn).ToString();

                var vmHostVal = vmObj.GetMonitoringPropertyValue(hostFqdn).ToString();

                // Doubling each single quote stops a value containing a quote from ending the
                // criteria's string literal early; the second pass repeats the same query.
                var volumeObjCriteria = new MonitoringObjectCriteria("VmGuid = '" + vmGuidVal.Replace("'", "''") + "'", volumeClass);
                ReadOnlyCollection<MonitoringObject> volumeObjs = mg.GetMonitoringObjects(volumeObjCriteria);

                HashSet<string> vmVolumes = new HashSet<string>();

                foreach (MonitoringObject volumeObj in volumeObjs){
                    // Convert.ToString turns a missing property value into an empty string, so the
                    // empty checks below catch missing values as well as empty ones.
                    var volumeFiler = Convert.ToString(volumeObj.GetMonitoringPropertyValue(filerAddress));
                    var volumeFsid = Convert.ToString(volumeObj.GetMonitoringPropertyValue(filerName));
                    var volumeVolume = Convert.ToString(volumeObj.GetMonitoringPropertyValue(volumeName));

                    // The key joins controller address, the ControllerName value and volume name,
                    // e.g. "f1,c1,vol1". Every set and dictionary below uses it, so one volume
                    // seen from several VMs collapses to a single entry.
                    var keyString = volumeFiler + "," + volumeFsid + "," + volumeVolume;

                    // The key is built before this check, but a row missing any of the three parts
                    // is skipped and never enters any set; the second pass skips it in the same
                    // way.
                    if (string.IsNullOrEmpty(volumeFsid) ||
                        string.IsNullOrEmpty(volumeFiler) ||
                        string.IsNullOrEmpty(volumeVolume))
                    {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    NaFiler filer = null;
                    // A filer address whose connection already failed is not retried, and volumes
                    // on it are left out of volumeClients and every classification set.
                    if (!failedFilerIps.Contains(volumeFiler))
                    {
                        if (!filerMap.TryGetValue(volumeFiler, out filer))
                        {
                            // Connections are opened lazily, once per filer address, and reused
                            // from filerMap for every later volume on that filer.
                            filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(volumeFiler, mg);
                            if (filer == null) {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler, volumeFiler));
                                failedFilerIps.Add(volumeFiler);
                            } else {
                                filerMap.Add(volumeFiler, filer);
                            }
                        }

                        // Reached only when the connection attempt just above returned null, since
                        // a filer that failed earlier skips this whole block.
                        if (filer == null) {
                            log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, keyString));
                        }
                        else
                        {
                            // record all VM volumes I've processed to check for common volumes
                            if (!vmVolumes.Contains(keyString))
                            {
                                // vmVolumes is rebuilt for each VM, so a VM that lists the same
                                // volume twice adds one to its client count, not two.
                                vmVolumes.Add(keyString);

                                // volumeClients counts distinct VMs per volume across the whole
                                // run. For example, VMs A and B both on f1,c1,vol1 leave a count
                                // of 2, which qualifies that volume in the second pass.
                                int clientCount = 0;
                                if (volumeClients.TryGetValue(keyString, out clientCount))
                                {
                                    volumeClients[keyString] = clientCount + 1;
                                }
                                else
                                {
                                    volumeClients.Add(keyString, 1);
                                }

                                // The licence lookup runs at most once per filer address, and the
                                // answer is kept in licensedFilers or unlicensedFilers for every
                                // later volume on that filer.
                                if (!licensedFilers.Contains(volumeFiler) && !unlicensedFilers.Contains(volumeFiler))
                                {
                                    if (IsDedupeLicensed(filer))
                                    {
                                        // license is in place on this filer: don't check it again
                                        licensedFilers.Add(volumeFiler);
                                    } else {
                                        unlicensedFilers.Add(volumeFiler);
                                    }
                                }

                                // even if there's a license, if we've never asked about the volume do so now
                                if (!allProcessedVolumes.Contains(keyString))
                                {
                                    // allProcessedVolumes ties each volume's classification to the
                                    // first VM that reaches it; later VMs only raise its client
                                    // count.
                                    allProcessedVolumes.Add(keyString);

                                    // A volume on a filer without a dedupe licence goes into
                                    // unknownVolumes without the filer being asked about the
                                    // volume itself.
                                    if (!licensedFilers.Contains(volumeFiler))
                                    {
                                        unknownVolumes.Add(keyString);
                                    }
                                    else
                                    {
                                        // try to retrieve volume information if not present
                                        VolumeInfo volInfo = null;
                                        // Volume details are fetched by volume name alone but
                                        // cached under the full key. A lookup that returns zero
                                        // entries or several leaves volInfo null and caches
                                        // nothing, so the next VM on that volume does not retry
                                        // it, because allProcessedVolumes already holds the key.
                                        if (!volumeMap.TryGetValue(keyString, out volInfo))
                                        {
                                            // retrieves a single-element array with details on the requested volume
                                            var volumes = ZAPIUtils.GetVolumeList(filer, volumeVolume);
                                            // should be exactly one
                                            if (volumes.Length == 1)
                                            {
                                                volumeMap.Add(keyString, volumes[0]);
                                                volInfo = volumes[0];
                                            }
                                        }

                                        // A failed lookup also goes into unknownVolumes, so in the
                                        // second pass it is reported together with volumes on
                                        // unlicensed filers.
                                        if (volInfo == null)
                                        {
                                            log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, keyString));
                                            unknownVolumes.Add(keyString);
                                        }
                                        else if (IsDedupeEnabled(volInfo))
                                        {
                                            dedupeEnabledVolumes.Add(keyString);
                                        }
                                        else
                                        {
                                            // Only volumes on licensed filers whose dedupe state
                                            // is not "enabled" reach this set, which feeds the
                                            // licensed-but-not-used ProTip.
                                            dedupeNotEnabledVolumes.Add(keyString);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // log ProTips per VM for volumes serving more than one VM
            foreach (MonitoringObject vmObj in vmObjs)
            {
                // The second pass repeats the per-VM volume query and reads the sets built in the
                // first pass. It writes two events per VM: one about volumes that could use
                // dedupe, and one about volumes whose licence or state is unknown.
                var vmGuidVal = vmObj.GetMonitoringPropertyValue(vmGuid).ToString();

                var vmNameVal = vmObj.GetMonitoringPropertyValue(vmName).ToString();

                var vmFullNameVal = vmObj.GetMonitoringPropertyValue(vmFqdn).ToString();

                var vmHostVal = vmObj.GetMonitoringPropertyValue(hostFqdn).ToString();

                var volumeObjCriteria = new MonitoringObjectCriteria("VmGuid = '" + vmGuidVal.Replace("'", "''") + "'", volumeClass);
                ReadOnlyCollection<MonitoringObject> volumeObjs = mg.GetMonitoringObjects(volumeObjCriteria);

                // Despite their names, these sets hold volume keys, not VMs; as sets, they list a
                // volume only once per VM message.
                HashSet<string> eligibleVms = new HashSet<string>();
                HashSet<string> ineligibleVms = new HashSet<string>();

                foreach (MonitoringObject volumeObj in volumeObjs)
                {
                    var volumeFiler = Convert.ToString(volumeObj.GetMonitoringPropertyValue(filerAddress));
                    var volumeFsid = Convert.ToString(volumeObj.GetMonitoringPropertyValue(filerName));
                    var volumeVolume = Convert.ToString(volumeObj.GetMonitoringPropertyValue(volumeName));

                    var keyString = volumeFiler + "," + volumeFsid + "," + volumeVolume;

                    if (string.IsNullOrEmpty(volumeFsid) ||
                        string.IsNullOrEmpty(volumeFiler) ||
                        string.IsNullOrEmpty(volumeVolume))
                    {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    int count = 0;
                    // A missing count means the first pass never counted this volume, which
                    // happens when its filer could not be reached. Such volumes are only logged as
                    // errors and appear in neither event.
                    if (!volumeClients.TryGetValue(keyString, out count))
                    {
                        log.Error("No VM served found for this volume: " + keyString);
                    }
                    else if (count < 2)
                    {
                        // A volume used by a single VM is left out of both ProTips, whatever its
                        // dedupe state.
                        log.Debug("Less than two VMs served by " + keyString);
                    }
                    else
                    {
                        // Only shared volumes reach here. A volume in dedupeNotEnabledVolumes goes
                        // to the first event and one in unknownVolumes to the second; a
                        // dedupe-enabled volume matches neither and is listed nowhere.
                        if (dedupeNotEnabledVolumes.Contains(keyString))
                        {
                            eligibleVms.Add(keyString);
                        }
                        else if (unknownVolumes.Contains(keyString))
                        {
                            ineligibleVms.Add(keyString);
                        }
                    }
                }

                // log eligible VMs
                var builder = new StringBuilder();
                // Each event's level and ID are chosen together: a warning ID at Warning level
                // when its list is non-empty, otherwise the matching OK ID at Information level.
                var eventLogLevel = EventLogEntryType.Information;
                AppWatchProEvent logged;

                // When shared, licensed, non-deduped volumes exist, the message opens with their
                // keys joined by "; " and the localized advice, and the entry becomes a Warning.
                if (eligibleVms.Count > 0)
                {
                    builder.Append(string.Format(loc("vmVolumeDedupeEligibleArg"), string.Join("; ", eligibleVms.ToArray())));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);
                    builder.Append(loc("vmVolumeDedupeTarget"));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);

                    eventLogLevel = EventLogEntryType.Warning;
                    logged = AppWatchProEvent.VM_VOLUMES_DEDUPE_LICENSED_NOT_USED_PROTIP_WARNING;
                }
                else
                {
                    builder.Append(loc("vmVolumeDedupeNoEligibleFound"));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);

                    eventLogLevel = EventLogEntryType.Information;
                    logged = AppWatchProEvent.VM_VOLUMES_DEDUPE_LICENSED_NOT_USED_PROTIP_OK;
                }

                // The VM identity block and the ProTip text follow the headline in the same order
                // in both events, each part ended by eventSeparator.
                builder.Append(string.Format(loc("vmNameArg"), vmNameVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmGuidArg"), vmGuidVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmFqdnArg"), vmFullNameVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmHostArg"), vmHostVal));
                builder.Append(eventSeparator);
                builder.Append(loc("proTipDedupeNotEnabled"));
                builder.Append(eventSeparator);

                // The storage line is added only when there are volumes to list, and it uses a
                // plain ";" join, unlike the "; " join in the headline.
                if (eligibleVms.Count > 0)
                {
                    builder.Append(loc("vmStorage"));
                    builder.Append(" ");
                    builder.Append(string.Join(";", eligibleVms.ToArray())); // semicolon separator needed for display code
                    builder.Append(eventSeparator);
                }
                // WriteEntry takes the message, the entry type, a numeric event ID and a category,
                // so the chosen AppWatchProEvent and AppWatchEventCategory values become the
                // entry's ID and category.
                eventLog.WriteEntry(builder.ToString(), eventLogLevel, (int)logged, (short)AppWatchEventCategory.SCVMM_PRO);

                // log ineligible VMs
                builder = new StringBuilder();
                // The builder and level are reset for the second event, and logged is reassigned
                // on both branches below, so nothing from the first event carries over.
                eventLogLevel = EventLogEntryType.Information;

                // Volumes in this list are shared by at least two VMs but sit on an unlicensed
                // filer or could not be looked up, and the message advises getting a licence.
                if (ineligibleVms.Count > 0)
                {
                    builder.Append(string.Format(loc("vmVolumeDedupeIneligibleArg"), string.Join("; ", ineligibleVms.ToArray())));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);
                    builder.Append(loc("vmVolumeDedupeGetLicense"));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);

                    eventLogLevel = EventLogEntryType.Warning;
                    logged = AppWatchProEvent.VM_VOLUMES_DEDUPE_NOT_LICENSED_PROTIP_WARNING;
                }
                else
                {
                    builder.Append(loc("vmVolumeDedupeNoUnlicensedFound"));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);

                    eventLogLevel = EventLogEntryType.Information;
                    logged = AppWatchProEvent.VM_VOLUMES_DEDUPE_NOT_LICENSED_PROTIP_OK;
                }

                builder.Append(string.Format(loc("vmNameArg"), vmNameVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmGuidArg"), vmGuidVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmFqdnArg"), vmFullNameVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmHostArg"), vmHostVal));
                builder.Append(eventSeparator);
                builder.Append(loc("proTipDedupeNotLicensed"));
                builder.Append(eventSeparator);

                if (ineligibleVms.Count > 0)
                {
                    builder.Append(loc("vmStorage"));
                    builder.Append(" ");
                    builder.Append(string.Join(";", ineligibleVms.ToArray())); // semicolon separator needed for display code
                    builder.Append(eventSeparator);
                }
                // The second event uses the same pairing of ID and level as the first, with the
                // not-licensed event IDs.
                eventLog.WriteEntry(builder.ToString(), eventLogLevel, (int)logged, (short)AppWatchEventCategory.SCVMM_PRO);
            }

            // The run returns true even when some filers or volumes were unreachable; those cases
            // appear only in the debug and error log, or in the not-licensed event when a licence
            // or lookup was missing.
            return true;
        }

        /// <summary>
        /// Determines whether the specified filer has a dedupe (a_sis) license.
        /// </summary>
        /// <param name="filer">The filer.</param>
        /// <returns></returns>
        private bool IsDedupeLicensed(NaFiler filer)
        {
            // An empty licence list is treated as unlicensed and logged as a warning.
            var licenseInfos = ZAPIUtils.GetLicenseList(filer);
            if (licenseInfos.Length == 0)
            {
                log.Warn("Retrieved zero licenses");
                return false;
            }

            foreach (var licenseInfo in licenseInfos)
            {
                // The service name is matched without regard to case. Only the first a_sis entry
                // is examined, and the loop stops there whatever its licence flag says.
                if (licenseInfo.Service.Equals("a_sis", StringComparison.InvariantCultureIgnoreCase))
                {
                    // IsLicensed is nullable, and a missing value counts as not licensed, the same
                    // as false.
                    if (licenseInfo.IsLicensed != null && licenseInfo.IsLicensed.Value)
                    {
                        return true;
                    }
                    break;
                }
            }

            // Reached when no a_sis entry exists or when the first one is not licensed.
            return false;
        }

        /// <summary>
        /// Determines whether dedupe is enabled on the specified volume.
        /// </summary>
        /// <param name="volume">The volume.</param>
        /// <returns>
        ///   <c>true</c> if the specified volume is deduped; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDedupeEnabled(VolumeInfo volume)
        {
            // A volume with no Sis data counts as not deduped.
            Sis volumeSis = volume.Sis;

            bool deduped = false;
            if (volumeSis != null)
            {
                // When SisInfo is present, its State decides and the outer Sis.State is ignored;
                // otherwise Sis.State is compared. Both comparisons ignore case, so "Enabled"
                // counts as enabled while any other value, such as "disabled", does not.
                if (volumeSis.SisInfo != null) {
                    deduped = volumeSis.SisInfo.State.Equals("enabled", StringComparison.InvariantCultureIgnoreCase);
                }
                else
                {
                    deduped = volumeSis.State.Equals("enabled", StringComparison.InvariantCultureIgnoreCase);
                }
            }

            return deduped;
        }


        /// <summary>
        /// Checks for VM volumes that are not online on the VM host.
        /// </summary>
        /// <param name="managementServerName">name of the OM Management Server that is the root management server</param>
        /// <returns>A boolean value indicating success or failure</returns>
        public bool LogVolumeOnlineStatusProTip(string managementServerName)
        {
            log.Info("LogVolumeOnlineStatusProTip: " + managementServerName);
            ManagementGroup mg = null;
            try
            {
                // As in the dedupe method, a failed management group connection is the only path
                // that returns false.
                mg = Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception e)
            {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), e);
                return false;
            }

            InitEventLog();

            // map from filer IP to filer object
            Dictionary<string, NaFiler> filerMap = new Dictionary<string, NaFiler>();

            // record filers for which connection fails: don't try them repeatedly
            List<string> failedFilerIps = new List<string>();

            // map <filer IP and volume name> to basic volume info
            // VolumeInfo objs are large: don't want to keep them around
            Dictionary<string, VolumeInfo> volumeMap = new Dictionary<string, VolumeInfo>();

            MonitoringClass systemEntity = Utils.GetMonitoringClass(mg, "System.Entity");
            MonitoringClass vmClass = Utils.GetMonitoringClass(mg, "DataONTAP.PRO.VirtualMachine.Public");
            MonitoringClass volumeClass = Utils.GetMonitoringClass(mg, "DataONTAP.PRO.HyperV.VirtualMachine.Storage");

            MonitoringClassProperty vmGuid = vmClass.GetMonitoringProperty("VmGuid");
            MonitoringClassProperty vmFqdn = vmClass.GetMonitoringProperty("VmFqdn");
            MonitoringClassProperty vmName = vmClass.GetMonitoringProperty("VmName");
            MonitoringClassProperty hostFqdn = vmClass.GetMonitoringProperty("HostFqdn");

            MonitoringClassProperty volumeName = volumeClass.GetMonitoringProperty("ControllerVolumeName");
            MonitoringClassProperty filerAddress = volumeClass.GetMonitoringProperty("ControllerAddress");
            MonitoringClassProperty filerName = volumeClass.GetMonitoringProperty("ControllerName");

            ReadOnlyCollection<MonitoringObject> vmObjs = mg.GetMonitoringObjects(vmClass);

            foreach (MonitoringObject vmObj in vmObjs)
            {
                // VM caches, updated by errors in volume scanning
                var eligibleVms = new HashSet<string>();
                // Each VM gets fresh sets, so only the filer and volume caches are shared across
                // VMs here; no cross-VM counting takes place in this method.
                var offlineVms = new HashSet<string>();
                var unknownOnlineVms = new HashSet<string>();

                var vmGuidVal = vmObj.GetMonitoringPropertyValue(vmGuid).ToString();

                var vmNameVal = vmObj.GetMonitoringPropertyValue(vmName).ToString();

                var vmFullNameVal = vmObj.GetMonitoringPropertyValue(vmFqdn).ToString();

                var vmHostVal = vmObj.GetMonitoringPropertyValue(hostFqdn).ToString();

                // This is the same quote-doubled VmGuid query as in the dedupe method, but it runs
                // only once per VM because this method needs no counts across VMs.
                var volumeObjCriteria = new MonitoringObjectCriteria("VmGuid = '" + vmGuidVal.Replace("'", "''") + "'", volumeClass);
                ReadOnlyCollection<MonitoringObject> volumeObjs = mg.GetMonitoringObjects(volumeObjCriteria);

                foreach (MonitoringObject volumeObj in volumeObjs)
                {
                    var volumeFiler = Convert.ToString(volumeObj.GetMonitoringPropertyValue(filerAddress));
                    var volumeFsid = Convert.ToString(volumeObj.GetMonitoringPropertyValue(filerName));
                    var volumeVolume = Convert.ToString(volumeObj.GetMonitoringPropertyValue(volumeName));

                    var keyString = volumeFiler + "," + volumeFsid + "," + volumeVolume;

                    if (string.IsNullOrEmpty(volumeFsid) ||
                        string.IsNullOrEmpty(volumeFiler) ||
                        string.IsNullOrEmpty(volumeVolume))
                    {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    NaFiler filer = null;
                    // Volumes on a controller that failed earlier are marked unknown without a new
                    // connection attempt.
                    if (!failedFilerIps.Contains(volumeFiler))
                    {
                        // Connections and volume details are cached across VMs here too, so a
                        // volume shared by several VMs is fetched from its filer once and its
                        // state is reused.
                        if (!filerMap.TryGetValue(volumeFiler, out filer))
                        {
                            filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(volumeFiler, mg);
                            if (filer == null)
                            {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler, volumeFiler));
                                failedFilerIps.Add(volumeFiler);
                            }
                            else
                            {
                                filerMap.Add(volumeFiler, filer);
                            }
                        }

                        // A connection that has just failed marks the volume unknown, as the else
                        // branch further down does for filers that failed earlier.
                        if (filer == null)
                        {
                            log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, keyString));
                            unknownOnlineVms.Add(keyString);
                        }
                        else
                        {
                            VolumeInfo volInfo = null;
                            // As in the dedupe method, anything other than a single-entry result
                            // leaves volInfo null and the volume unknown; the cache key includes
                            // the controller name, but the lookup uses only the volume name.
                            if (!volumeMap.TryGetValue(keyString, out volInfo))
                            {
                                // retrieves a single-element array with details on the requested volume
                                var volumes = ZAPIUtils.GetVolumeList(filer, volumeVolume);
                                // should be exactly one
                                if (volumes.Length == 1)
                                {
                                    volumeMap.Add(keyString, volumes[0]);
                                    volInfo = volumes[0];
                                }
                            }

                            if (volInfo == null)
                            {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, keyString));
                                unknownOnlineVms.Add(keyString);
                            }
                            else if (!volInfo.State.Contains("online"))
                            {
                                // The state test is a substring match: a state containing "online"
                                // counts as online, and any other state, such as "offline", puts
                                // the volume in offlineVms.
                                offlineVms.Add(keyString);
                            }
                            else
                            {
                                eligibleVms.Add(keyString);
                            }
                        }
                    }
                    else
                    {
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableVolume, keyString));
                        unknownOnlineVms.Add(keyString);
                    }
                }


                // log offline and unknown volumes
                var builder = new StringBuilder();
                // The level starts at Information and is passed through WorstOf as each problem
                // list is added; the offline headline always comes before the unknown one.
                var eventLogLevel = EventLogEntryType.Information;

                if (offlineVms.Count > 0)
                {
                    builder.Append(string.Format(loc("vmVolumeOfflineArg"), string.Join("; ", offlineVms.ToArray())));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);

                    eventLogLevel = WorstOf(eventLogLevel, EventLogEntryType.Warning);
                }
                if (unknownOnlineVms.Count > 0)
                {
                    builder.Append(string.Format(loc("vmVolumeUnknownArg"), string.Join("; ", unknownOnlineVms.ToArray())));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);

                    eventLogLevel = WorstOf(eventLogLevel, EventLogEntryType.Information);
                }
                if (offlineVms.Count == 0 && unknownOnlineVms.Count == 0)
                {
                    builder.Append(loc("vmVolumeOnline"));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);

                    // With no offline and no unknown volumes, the message opens with the
                    // all-online text and the level is set directly to Information.
                    eventLogLevel = EventLogEntryType.Information;
                }

                // The remedy text is added only for offline volumes; unknown volumes get no advice
                // line.
                if (offlineVms.Count > 0)
                {
                    builder.Append(loc("vmVolumeOnlineTarget"));
                    builder.Append(eventSeparator);
                    builder.Append(eventSeparator);
                }

                AppWatchProEvent logged;
                // The event ID follows the final level. Warning selects the warning ID; any other
                // level selects the not-known ID when at least one volume state is unknown, and
                // the informational ID otherwise.
                switch (eventLogLevel)
                {
                    case EventLogEntryType.Warning:
                        logged = AppWatchProEvent.VM_VOLUMES_ONLINE_PROTIP_WARNING;
                        break;
                    default:
                        logged = unknownOnlineVms.Count > 0 ? AppWatchProEvent.VM_VOLUMES_ONLINE_NOT_KNOWN : AppWatchProEvent.VM_VOLUMES_ONLINE_PROTIP_INFO;
                        break;
                }
                builder.Append(string.Format(loc("vmNameArg"), vmNameVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmGuidArg"), vmGuidVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmFqdnArg"), vmFullNameVal));
                builder.Append(eventSeparator);
                builder.Append(string.Format(loc("vmHostArg"), vmHostVal));
                builder.Append(eventSeparator);
                builder.Append(loc("proTipVolumeOffline"));
                builder.Append(eventSeparator);

                // Only offline volumes are listed on the storage line, with the plain ";" join;
                // unknown volumes appear only in the headline.
                if (offlineVms.Count > 0)
                {
                    builder.Append(loc("vmStorage"));
                    builder.Append(" ");
                    builder.Append(string.Join(";", offlineVms.ToArray())); // semicolon separator needed for display code
                    builder.Append(eventSeparator);
                }
                // One entry is written per VM, with the same argument order as the dedupe events.
                eventLog.WriteEntry(builder.ToString(), eventLogLevel, (int)logged, (short)AppWatchEventCategory.SCVMM_PRO);
            }

            // As in the dedupe method, unreachable filers and volumes do not change the true
            // result.
            return true;
        }
    }
}
