/*
 * Reads volume, quota, qtree and LUN data from a storage controller through ZAPIUtils, grades each
 * object against its state or against thresholds, and writes one Windows event log entry per
 * object with a severity, a numeric event id and a category. The public methods take an address
 * and a management group, open a connection with Utils.ConnectToFiler, and pass it to a private
 * overload of the same name. Each private overload returns false on a null connection and calls
 * InitEventLog before the first write. Messages are built as segments joined by eventSeparator and
 * end with the controller name, the address and the object's identifier. The used-space check also
 * posts a performance sample to the matching SCOM monitoring object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Security;

using GaldaLor.Ontapi.Filer.Lun;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.Ontapi.Filer.Aggregate;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.Cluster;
using GaldaLor.Ontapi.Filer.SystemApi;
using GaldaLor.Ontapi.Filer.Snap;
using GaldaLor.Ontapi.Filer.Initiator;
using Ontap.FasSystem;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Qtree;
using GaldaLor.Ontapi.Filer.Quota;
using GaldaLor.Ontapi.Filer.Replication;

using GaldaLor.OM.Server.Utility;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.Generated.DataONTAP;
using System.Collections.ObjectModel;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Server.Monitoring
{
    public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring
    {
        /// <summary>
        /// Writes one state event per flex volume on the controller. It returns false only when no
        /// connection was passed in, and true otherwise, even when the controller reports no flex
        /// volumes.
        /// </summary>
        private bool LogVolumeState(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogVolumeState: " + filerAddress);

            // A failed connection is logged and reported through the return value. No event log
            // entry is written for it.
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            // The event log must be ready before the loop below calls eventLog.WriteEntry. Every
            // private overload here makes this call at the same point.
            InitEventLog();

            // System info and the volume list are fetched once per call. The controller name is
            // reused in every message, and nothing in this method catches exceptions from these
            // calls.
            SystemInfo systemInfo = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetSystemInfo(filer);
            VolumeInfo[] volumeInfoList = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetVolumeList(filer);
            foreach (VolumeInfo volumeInfo in volumeInfoList)
            {
                // Only volumes whose Type is "flex" in any letter case are reported. Every other
                // type is skipped without an event or a log line.
                if (volumeInfo.Type.Equals("flex", StringComparison.InvariantCultureIgnoreCase))
                {
                    StringBuilder eventMessage = new StringBuilder();
                    // Severity and event id start at Information and OK. They change only if one
                    // of the checks below matches.
                    EventLogEntryType severity = EventLogEntryType.Information;
                    AppWatchVolumeEvent eventId = AppWatchVolumeEvent.VOLUME_STATE_OK;

                    // The checks run in priority order: inconsistent, unrecoverable, offline,
                    // restricted. Only the first match sets the severity. A null flag counts as
                    // not set, because `== true` on a null bool? is false.
                    if (volumeInfo.IsInconsistent != null && volumeInfo.IsInconsistent == true)
                    {
                        severity = EventLogEntryType.Error;
                    }
                    else if (volumeInfo.IsUnrecoverable != null && volumeInfo.IsUnrecoverable == true)
                    {
                        severity = EventLogEntryType.Error;
                    }
                    else if (volumeInfo.State.Contains("offline"))
                    {
                        severity = EventLogEntryType.Error;
                    }
                    else if (volumeInfo.State.Contains("restricted"))
                    {
                        // Restricted is the only condition here that produces Warning. A state
                        // that matches none of the four checks stays Information.
                        severity = EventLogEntryType.Warning;
                    }

                    // Turns the chosen severity into the matching event id: Error gives CRITICAL,
                    // Warning gives WARNING, and anything else gives OK.
                    switch (severity)
                    {
                        case EventLogEntryType.Error:
                            eventId = AppWatchVolumeEvent.VOLUME_STATE_CRITICAL;
                            break;
                        case EventLogEntryType.Warning:
                            eventId = AppWatchVolumeEvent.VOLUME_STATE_WARNING;
                            break;
                        default:
                            eventId = AppWatchVolumeEvent.VOLUME_STATE_OK;
                            break;
                    }

                    // The first segment always carries the volume name and its raw state string,
                    // whatever severity was chosen.
                    eventMessage.Append(string.Format(loc("volumeStateArg"), volumeInfo.Name, volumeInfo.State));
                    eventMessage.Append(eventSeparator);

                    // The extra detail segments repeat the same null-means-false tests as the
                    // severity chain. A volume that is both inconsistent and unrecoverable gets
                    // both lines, though only the first one decided the severity.
                    if (volumeInfo.IsInconsistent != null && volumeInfo.IsInconsistent == true)
                    {
                        eventMessage.Append(string.Format(loc("volumeInconsistentArg"), volumeInfo.Name));
                        eventMessage.Append(eventSeparator);
                    }

                    if (volumeInfo.IsUnrecoverable != null)
                    {
                        if (volumeInfo.IsUnrecoverable == true)
                        {
                            eventMessage.Append(string.Format(loc("volumeUnrecoverableArg"), volumeInfo.Name));
                            eventMessage.Append(eventSeparator);
                        }
                    }

                    // Every message ends with the same trailer: controller name, the address as
                    // the caller passed it, and the volume UUID. Only the UUID segment has no
                    // separator after it.
                    eventMessage.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("addressArg"), filerAddress));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("volumeUuidArg"), volumeInfo.Uuid));
                    // The event id and category are cast from enums to the int and short that
                    // WriteEntry expects.
                    eventLog.WriteEntry(eventMessage.ToString(), severity, (int)eventId, (short)AppWatchEventCategory.VOLUME);
                }
            }
            return true;
        }

        /// <summary>
        /// Public entry point. It connects and delegates. A null connection from ConnectToFiler is
        /// passed through, so the private overload's null check produces the false result.
        /// </summary>
        public bool LogVolumeUsedSpace(string filerAddress, ManagementGroup managementGroup, int warningThreshold, int criticalThreshold)
        {
            log.Debug("LogVolumeUsedSpace: " + filerAddress);
            NaFiler filer = Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogVolumeUsedSpace(filer, filerAddress, managementGroup, warningThreshold, criticalThreshold);
        }

        /// <summary>
        /// For each flex volume, grades used space against the two thresholds and writes one event.
        /// When exactly one SCOM monitoring object matches the volume's UUID, it also inserts a
        /// performance sample.
        /// </summary>
        private bool LogVolumeUsedSpace(NaFiler filer, string filerAddress, ManagementGroup managementGroup, int warningThreshold, int criticalThreshold)
        {
            log.Debug("LogVolumeUsedSpace: " + filerAddress);
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            InitEventLog();

            SystemInfo systemInfo = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetSystemInfo(filer);
            VolumeInfo[] volumeInfoList = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetVolumeList(filer);
            foreach (VolumeInfo volumeInfo in volumeInfoList)
            {
                if (volumeInfo.Type.Equals("flex", StringComparison.InvariantCultureIgnoreCase))
                {
                    StringBuilder eventMessage = new StringBuilder();

                    // PercentageUsed is a nullable int. A null value means usage is unknown, and
                    // the branch below reports that instead of comparing against thresholds.
                    int? percentageUsed = volumeInfo.PercentageUsed;

                    EventLogEntryType severity;
                    AppWatchVolumeEvent eventId;

                    // An unknown percentage or an offline state gives an Information event with
                    // the UNKNOWN id. No performance data is posted and no thresholds are compared
                    // in this branch.
                    if (percentageUsed == null || volumeInfo.State.Contains("offline"))
                    {
                        // This method formats with MonitoringLibraryResources properties directly.
                        // The state and inode checks fetch their format strings through loc.
                        eventMessage.Append(string.Format(MonitoringLibraryResources.volumeSpaceUsedUnknownArg, volumeInfo.Name));
                        severity = EventLogEntryType.Information;
                        eventId = AppWatchVolumeEvent.VOLUME_SPACE_UTILIZATION_UNKNOWN;
                    }
                    else
                    {
                        // Looks up the SCOM object for this volume by matching its uuid property
                        // to the controller's volume UUID, within the ControllerStorageVolume
                        // class.
                        MonitoringObjectCriteria criteria = new MonitoringObjectCriteria("uuid='" + volumeInfo.Uuid + "'",
                            ControllerStorageVolume.GetMonitoringClass(managementGroup));
                        ReadOnlyCollection<MonitoringObject> monitoringObjects = managementGroup.GetMonitoringObjects(
                            criteria);
                        // Zero or several matches are only logged at debug level. The sample is
                        // skipped, but the event below is still written.
                        if(monitoringObjects.Count == 0)
                        {
                            log.Debug(string.Format(MonitoringLibraryResources.failedFindVolume, volumeInfo.Name));
                        }
                        else if(monitoringObjects.Count != 1)
                        {
                            log.Debug(string.Format(MonitoringLibraryResources.foundMultipleVolumes, volumeInfo.Uuid));
                        }
                        else
                        {
                            // The sample is recorded under the class name, the counter "Volume
                            // Used Space (%)" and the volume UUID as the instance name. It is
                            // stamped with the current UTC time.
                            CustomMonitoringPerformanceData customData = new CustomMonitoringPerformanceData(
                                ControllerStorageVolume.GetMonitoringClass(managementGroup).Name, "Volume Used Space (%)", (double)volumeInfo.PercentageUsed.Value);
                            customData.InstanceName = volumeInfo.Uuid;
                            customData.TimeSampled = DateTime.UtcNow;
                            ControllerStorageVolume.GetMonitoringClass(managementGroup);
                            monitoringObjects[0].InsertCustomMonitoringPerformanceData(customData);
                        }
                        eventMessage.Append(string.Format(MonitoringLibraryResources.volumeSpaceUsedArg, volumeInfo.Name, volumeInfo.PercentageUsed.Value));
                        // Critical is tested first, and both tests use >=. With warning 80 and
                        // critical 90, a volume at 90% gives Error/CRITICAL, 85% gives
                        // Warning/WARNING, and 79% gives Information/OK.
                        if (volumeInfo.PercentageUsed.Value >= criticalThreshold)
                        {
                            severity = EventLogEntryType.Error;
                            eventId = AppWatchVolumeEvent.VOLUME_SPACE_UTILIZATION_CRITICAL;
                        }
                        else
                        if (volumeInfo.PercentageUsed.Value >= warningThreshold)
                        {
                            severity = EventLogEntryType.Warning;
                            eventId = AppWatchVolumeEvent.VOLUME_SPACE_UTILIZATION_WARNING;
                        }
                        else
                        {
                            severity = EventLogEntryType.Information;
                            eventId = AppWatchVolumeEvent.VOLUME_SPACE_UTILIZATION_OK;
                        }
                    }

                    // This separator follows the first segment in both branches, so the unknown
                    // and graded messages share the same layout.
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(MonitoringLibraryResources.controllerArg, systemInfo.SystemName));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(MonitoringLibraryResources.addressArg, filerAddress));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(MonitoringLibraryResources.volumeUuidArg, volumeInfo.Uuid));
                    eventLog.WriteEntry(eventMessage.ToString(), severity, (int)eventId, (short)AppWatchEventCategory.VOLUME);
                }
            }
            return true;
        }

        public bool LogVolumeUsedInodes(string filerAddress, ManagementGroup managementGroup, int warningThreshold, int criticalThreshold)
        {
            log.Debug("LogVolumeUsedInodes: " + filerAddress);
            NaFiler filer = Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogVolumeUsedInodes(filer, filerAddress, managementGroup, warningThreshold, criticalThreshold);
        }

        /// <summary>
        /// For each flex volume, grades inode (file count) usage against the thresholds and writes
        /// one event. It follows the same pattern as the used-space check but posts no performance
        /// data.
        /// </summary>
        private bool LogVolumeUsedInodes(NaFiler filer, string filerAddress, ManagementGroup managementGroup, int warningThreshold, int criticalThreshold)
        {
            log.Debug("LogVolumeUsedInodes: " + filerAddress);
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            InitEventLog();

            SystemInfo systemInfo = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetSystemInfo(filer);
            VolumeInfo[] volumeInfoList = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetVolumeList(filer);
            foreach (VolumeInfo volumeInfo in volumeInfoList)
            {
                if (volumeInfo.Type.Equals("flex", StringComparison.InvariantCultureIgnoreCase))
                {
                    StringBuilder eventMessage = new StringBuilder();

                    EventLogEntryType severity;
                    AppWatchVolumeEvent eventId;

                    // Usage is reported as unknown if either count is missing, if the state
                    // contains "offline", or if FilesTotal is zero. The zero test keeps the
                    // division below from dividing by zero.
                    if (volumeInfo.FilesTotal == null || volumeInfo.FilesUsed == null || volumeInfo.FilesTotal == 0.0M
                        || volumeInfo.State.Contains("offline"))
                    {
                        eventMessage.Append(string.Format(loc("volumeInodesUsedUnknownArg"), volumeInfo.Name));
                        severity = EventLogEntryType.Information;
                        eventId = AppWatchVolumeEvent.VOLUME_INODE_UTILIZATION_UNKNOWN;
                    }
                    else
                    {
                        // The ratio is computed in decimal and then rounded by Convert.ToInt32,
                        // which rounds halves to even. For example, 845 used of 1000 gives 84.5,
                        // which becomes 84, while 855 of 1000 gives 85.5, which becomes 86.
                        int percentageUsed = Convert.ToInt32((volumeInfo.FilesUsed.Value / volumeInfo.FilesTotal.Value) * 100);
                        eventMessage.Append(string.Format(loc("volumeInodesUsedArg"), volumeInfo.Name, percentageUsed));
                        // This uses the same >= ladder as used space, with critical tested first.
                        // The rounded percentage is what gets compared, so 89.6% counts as 90.
                        if (percentageUsed >= criticalThreshold)
                        {
                            severity = EventLogEntryType.Error;
                            eventId = AppWatchVolumeEvent.VOLUME_INODE_UTILIZATION_CRITICAL;
                        }
                        else if (percentageUsed >= warningThreshold)
                        {
                            severity = EventLogEntryType.Warning;
                            eventId = AppWatchVolumeEvent.VOLUME_INODE_UTILIZATION_WARNING;
                        }
                        else
                        {
                            severity = EventLogEntryType.Information;
                            eventId = AppWatchVolumeEvent.VOLUME_INODE_UTILIZATION_OK;
                        }
                    }

                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("addressArg"), filerAddress));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("volumeUuidArg"), volumeInfo.Uuid));
                    eventLog.WriteEntry(eventMessage.ToString(), severity,(int) eventId, (short)AppWatchEventCategory.VOLUME);
                }
            }
            return true;
        }

        /// <summary>
        /// Public entry point for the quota check. It connects and hands the connection to the
        /// private overload.
        /// </summary>
        public bool LogQuotaHealth(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogQuotaHealth: " + filerAddress);
            NaFiler filer = Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogQuotaHealth(filer, filerAddress, managementGroup);
        }
        
        /// <summary>
        /// First counts quota entries over each limit, per "volume/qtree" key. It then writes one
        /// quota event per flex volume, followed by one event per qtree in that volume whose Id is
        /// non-zero.
        /// </summary>
        private bool LogQuotaHealth(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogQuotaHealth: " + filerAddress);
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            InitEventLog();

            SystemInfo systemInfo = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetSystemInfo(filer);
            VolumeInfo[] volumeInfoList = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetVolumeList(filer);
            // The quota list is fetched once for the whole controller. The tallies built from it
            // serve both the volume-level events and the qtree-level events.
            List<QuotaInfo> quotaList = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetQuotaList(filer);

            // Each dictionary maps a "volume/qtree" key to the number of quota entries at that
            // level. The three disk dictionaries and the two file dictionaries are filled
            // independently.
            Dictionary<string, int> hardDiskLimit = new Dictionary<string, int>();
            Dictionary<string, int> softDiskLimit = new Dictionary<string, int>();
            Dictionary<string, int> thresholdDiskLimit = new Dictionary<string, int>();

            Dictionary<string, int> hardFileLimit = new Dictionary<string, int>();
            Dictionary<string, int> softFileLimit = new Dictionary<string, int>();

            foreach (QuotaInfo quotaInfo in quotaList)
            {
                // If we don't know the disk limit, set it very high so it won't trigger threshold alarms
                long diskLimit = Int64.MaxValue;
                // A value of "-", text that is not a number, or a null string (its Equals call
                // throws inside the try) all leave the default. So a missing limit stays
                // Int64.MaxValue and a missing usage stays 0, and missing data never counts as
                // over a limit.
                try { if (!quotaInfo.DiskLimit.Equals("-")) diskLimit = Int64.Parse(quotaInfo.DiskLimit); }
                catch (Exception) { }
                long softDiskLimitValue = Int64.MaxValue;
                try { if (!quotaInfo.SoftDiskLimit.Equals("-")) softDiskLimitValue = Int64.Parse(quotaInfo.SoftDiskLimit); }
                catch (Exception) { }
                long threshold = Int64.MaxValue;
                try { if (!quotaInfo.Threshold.Equals("-")) threshold = Int64.Parse(quotaInfo.Threshold); }
                catch (Exception) { }

                // If we don't know the file limit, set it very high so it won't trigger threshold alarms
                long fileLimit = Int64.MaxValue;
                try { if (!quotaInfo.FileLimit.Equals("-")) fileLimit = Int64.Parse(quotaInfo.FileLimit); }
                catch (Exception) { }
                long softFileLimitValue = Int64.MaxValue;
                try { if (!quotaInfo.SoftFileLimit.Equals("-")) softFileLimitValue = Int64.Parse(quotaInfo.SoftFileLimit); }
                catch (Exception) { }

                // If we don't know the desk space that's used, assume 0
                long diskUsed = 0;
                try { if (!quotaInfo.DiskUsed.Equals("-")) diskUsed = Int64.Parse(quotaInfo.DiskUsed); }
                catch (Exception) { }

                // If we don't know the files that are used, assume 0
                long filesUsed = 0;
                try { if (!quotaInfo.FilesUsed.Equals("-")) filesUsed = Int64.Parse(quotaInfo.FilesUsed); }
                catch (Exception) { }

                // The disk checks form an else-if chain, so each entry is counted in only its most
                // severe disk bucket. For limits of 1000 hard, 800 soft and 700 threshold, usage
                // 850 counts as soft. A limit parsed as 0 is met by any usage, including 0.
                if (diskUsed >= diskLimit)
                {
                    // An empty or null Qtree yields "volume/". The volume-level lookup below uses
                    // that same key.
                    string key = quotaInfo.Volume + "/" + quotaInfo.Qtree;
                    int value;
                    // This is the count-or-add step: an existing key's count goes up by one, and a
                    // new key starts at 1.
                    if (hardDiskLimit.TryGetValue(key, out value))
                        hardDiskLimit[key] = value + 1;
                    else
                        hardDiskLimit.Add(key, 1);
                }
                else if (diskUsed >= softDiskLimitValue)
                {
                    string key = quotaInfo.Volume + "/" + quotaInfo.Qtree;
                    int value;
                    if (softDiskLimit.TryGetValue(key, out value))
                        softDiskLimit[key] = value + 1;
                    else
                        softDiskLimit.Add(key, 1);
                }
                else if (diskUsed >= threshold)
                {
                    string key = quotaInfo.Volume + "/" + quotaInfo.Qtree;
                    int value;
                    if (thresholdDiskLimit.TryGetValue(key, out value))
                        thresholdDiskLimit[key] = value + 1;
                    else
                        thresholdDiskLimit.Add(key, 1);
                }

                // The file checks run independently of the disk checks. One entry can land in both
                // a disk bucket and a file bucket. File usage has no threshold level, only hard
                // and soft.
                if (filesUsed >= fileLimit)
                {
                    string key = quotaInfo.Volume + "/" + quotaInfo.Qtree;
                    int value;
                    if (hardFileLimit.TryGetValue(key, out value))
                        hardFileLimit[key] = value + 1;
                    else
                        hardFileLimit.Add(key, 1);
                }
                else if (filesUsed >= softFileLimitValue)
                {
                    string key = quotaInfo.Volume + "/" + quotaInfo.Qtree;
                    int value;
                    if (softFileLimit.TryGetValue(key, out value))
                        softFileLimit[key] = value + 1;
                    else
                        softFileLimit.Add(key, 1);
                }
            }

            // Second pass: each flex volume gets its own quota event, and then its qtrees are
            // reported in the nested loop below.
            foreach (VolumeInfo volumeInfo in volumeInfoList)
            {
                if (volumeInfo.Type.Equals("flex", StringComparison.InvariantCultureIgnoreCase))
                {
                    StringBuilder eventMessage = new StringBuilder();

                    EventLogEntryType severity;
                    // Severity starts at Information with the OK id. The checks below can only
                    // raise it, through WorstOf.
                    severity = EventLogEntryType.Information;
                    AppWatchVolumeEvent volumeEventId;
                    volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_OK;

                    // A null QuotaInit, or any value below 100, marks quotas as disabled or still
                    // initializing. The volume then gets an Information/UNKNOWN event and the
                    // tallies are not consulted.
                    if (volumeInfo.QuotaInit == null || volumeInfo.QuotaInit < 100)
                    {
                        eventMessage.Append(string.Format(loc("volumeQuotasDisabledOrInitArg"), volumeInfo.Name));
                        eventMessage.Append(eventSeparator);
                        severity = EventLogEntryType.Information;
                        volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_UNKNOWN;
                    }
                    else
                    {
                        // This key matches only quota entries whose Qtree is empty or null and
                        // whose Volume equals the volume name exactly. The dictionaries compare
                        // keys ordinally and case-sensitively.
                        string key = volumeInfo.Name + "/";
                        int value = 0;
                        bool isOneOrMoreQuotasOver = false;

                        // Hard Disk Quota exceeded
                        if (hardDiskLimit.TryGetValue(key, out value))
                        {
                            // The count shown in the message is the number of quota entries over
                            // this limit for the key.
                            eventMessage.Append(string.Format(loc("volumeQuotasOverHardDiskLimitArg"), volumeInfo.Name, value));
                            eventMessage.Append(eventSeparator);
                            // WorstOf keeps the most severe level seen so far, so a later, milder
                            // check cannot lower an earlier Error. The event id likewise stays
                            // CRITICAL once an Error has been seen, so a threshold hit after a
                            // hard-disk hit does not lower the id to WARNING.
                            severity = WorstOf(severity, EventLogEntryType.Error);
                            volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_CRITICAL;
                            isOneOrMoreQuotasOver = true;
                        }

                        // Soft Disk Quota exceeded
                        if (softDiskLimit.TryGetValue(key, out value))
                        {
                            // Exceeding a soft disk limit is graded the same as a hard one: Error
                            // with the CRITICAL id.
                            eventMessage.Append(string.Format(loc("volumeQuotasOverSoftDiskLimitArg"), volumeInfo.Name, value));
                            eventMessage.Append(eventSeparator);
                            severity = WorstOf(severity, EventLogEntryType.Error);
                            volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_CRITICAL;
                            isOneOrMoreQuotasOver = true;
                        }

                        // Threshold Disk Quota exceeded
                        if (thresholdDiskLimit.TryGetValue(key, out value))
                        {
                            eventMessage.Append(string.Format(loc("volumeQuotasOverThresholdLimitArg"), volumeInfo.Name, value));
                            eventMessage.Append(eventSeparator);
                            // The threshold level is the only disk level that gives Warning.
                            severity = WorstOf(severity, EventLogEntryType.Warning);
                            // The id changes to WARNING only when no Error-level check has matched
                            // earlier. A later hard or soft file match still raises it to
                            // CRITICAL.
                            if (severity != EventLogEntryType.Error)
                                volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_WARNING;
                            isOneOrMoreQuotasOver = true;
                        }

                        // Hard File Quota exceeded
                        if (hardFileLimit.TryGetValue(key, out value))
                        {
                            // File limits are checked after the threshold, so a volume with a
                            // threshold hit and a hard file hit ends as Error/CRITICAL.
                            eventMessage.Append(string.Format(loc("volumeQuotasOverHardFileLimitArg"), volumeInfo.Name, value));
                            eventMessage.Append(eventSeparator);
                            severity = WorstOf(severity, EventLogEntryType.Error);
                            volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_CRITICAL;
                            isOneOrMoreQuotasOver = true;
                        }

                        // Soft File Quota exceeded
                        if (softFileLimit.TryGetValue(key, out value))
                        {
                            eventMessage.Append(string.Format(loc("volumeQuotasOverSoftFileLimitArg"), volumeInfo.Name, value));
                            eventMessage.Append(eventSeparator);
                            severity = WorstOf(severity, EventLogEntryType.Error);
                            volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_CRITICAL;
                            isOneOrMoreQuotasOver = true;
                        }

                        // Quotas OK
                        if (!isOneOrMoreQuotasOver)
                        {
                            // The OK line appears only when no tally matched. At that point
                            // severity is still Information, so this WorstOf call leaves it
                            // unchanged.
                            eventMessage.Append(string.Format(loc("volumeQuotasOKArg"), volumeInfo.Name));
                            eventMessage.Append(eventSeparator);
                            severity = WorstOf(severity, EventLogEntryType.Information);
                            volumeEventId = AppWatchVolumeEvent.VOLUME_QUOTA_LIMITS_OK;
                        }
                    }

                    eventMessage.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("addressArg"), filerAddress));
                    eventMessage.Append(eventSeparator);

                    // Unlike the other checks, this message ends with a separator after the UUID
                    // segment.
                    eventMessage.Append(string.Format(loc("volumeUuidArg"), volumeInfo.Uuid));
                    eventMessage.Append(eventSeparator);
                    // The volume event is written before its qtrees are fetched. A failure while
                    // listing qtrees leaves the volume event in place.
                    eventLog.WriteEntry(eventMessage.ToString(), severity, (int)volumeEventId, (short)AppWatchEventCategory.VOLUME);

                    // The qtree list is requested once per flex volume, inside the volume loop.
                    QtreeInfo[] qtreeInfoList = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetQTreeList(filer, volumeInfo);

                    foreach (QtreeInfo qtreeInfo in qtreeInfoList)
                    {
                        // Qtrees with a null Id or an Id of 0 are skipped, so they never get a
                        // qtree event.
                        if (qtreeInfo.Id != null && qtreeInfo.Id != 0)
                        {

                            StringBuilder qtreeEventMessage = new StringBuilder();

                            EventLogEntryType qtreeEventSeverity;
                            qtreeEventSeverity = EventLogEntryType.Information;
                            AppWatchQtreeEvent qtreeEventId;
                            qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_OK;

                            // This path is used only for display. The lookup key below leaves out
                            // the "/vol/" prefix so that it matches the keys built from quota
                            // entries.
                            string qtreePath = "/vol/" + qtreeInfo.Volume + "/" + qtreeInfo.Qtree;

                            // The qtree uses its parent volume's QuotaInit. If the volume's quotas
                            // are disabled or initializing, every qtree in it reports UNKNOWN as
                            // well.
                            if (volumeInfo.QuotaInit == null || volumeInfo.QuotaInit < 100)
                            {
                                qtreeEventMessage.Append(string.Format(loc("qtreeQuotasDisabledOrInitArg"), qtreePath));
                                qtreeEventMessage.Append(eventSeparator);
                                qtreeEventSeverity = EventLogEntryType.Information;
                                qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_UNKNOWN;
                            }
                            else
                            {
                                // This key has the same "volume/qtree" form as the tallies. A
                                // qtree with no quota entries matches nothing and ends as OK.
                                string qtreeKey = qtreeInfo.Volume + "/" + qtreeInfo.Qtree;
                                int qtreeValue = 0;
                                bool qtreeIsOneOrMoreQuotasOver = false;

                                // Hard Disk Quota exceeded
                                if (hardDiskLimit.TryGetValue(qtreeKey, out qtreeValue))
                                {
                                    qtreeEventMessage.Append(string.Format(loc("qtreeQuotasOverHardDiskLimitArg"), qtreePath, qtreeValue));
                                    qtreeEventMessage.Append(eventSeparator);
                                    qtreeEventSeverity = WorstOf(qtreeEventSeverity, EventLogEntryType.Error);
                                    qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_CRITICAL;
                                    qtreeIsOneOrMoreQuotasOver = true;
                                }

                                // Soft Disk Quota exceeded
                                if (softDiskLimit.TryGetValue(qtreeKey, out qtreeValue))
                                {
                                    qtreeEventMessage.Append(string.Format(loc("qtreeQuotasOverSoftDiskLimitArg"), qtreePath, qtreeValue));
                                    qtreeEventMessage.Append(eventSeparator);
                                    qtreeEventSeverity = WorstOf(qtreeEventSeverity, EventLogEntryType.Error);
                                    qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_CRITICAL;
                                    qtreeIsOneOrMoreQuotasOver = true;
                                }

                                // Threshold Disk Quota exceeded
                                if (thresholdDiskLimit.TryGetValue(qtreeKey, out qtreeValue))
                                {
                                    qtreeEventMessage.Append(string.Format(loc("qtreeQuotasOverThresholdLimitArg"), qtreePath, qtreeValue));
                                    qtreeEventMessage.Append(eventSeparator);
                                    // Grading follows the volume rules: hard and soft limits give
                                    // Error/CRITICAL, and the threshold gives Warning. The id
                                    // becomes WARNING only if nothing has reached Error.
                                    qtreeEventSeverity = WorstOf(qtreeEventSeverity, EventLogEntryType.Warning);
                                    if (qtreeEventSeverity != EventLogEntryType.Error)
                                        qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_WARNING;
                                    qtreeIsOneOrMoreQuotasOver = true;
                                }

                                // Hard File Quota exceeded
                                if (hardFileLimit.TryGetValue(qtreeKey, out qtreeValue))
                                {
                                    qtreeEventMessage.Append(string.Format(loc("qtreeQuotasOverHardFileLimitArg"), qtreePath, qtreeValue));
                                    qtreeEventMessage.Append(eventSeparator);
                                    qtreeEventSeverity = WorstOf(qtreeEventSeverity, EventLogEntryType.Error);
                                    qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_CRITICAL;
                                    qtreeIsOneOrMoreQuotasOver = true;
                                }

                                // Soft File Quota exceeded
                                if (softFileLimit.TryGetValue(qtreeKey, out qtreeValue))
                                {
                                    qtreeEventMessage.Append(string.Format(loc("qtreeQuotasOverSoftFileLimitArg"), qtreePath, qtreeValue));
                                    qtreeEventMessage.Append(eventSeparator);
                                    qtreeEventSeverity = WorstOf(qtreeEventSeverity, EventLogEntryType.Error);
                                    qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_CRITICAL;
                                    qtreeIsOneOrMoreQuotasOver = true;
                                }

                                // Quotas OK
                                if (!qtreeIsOneOrMoreQuotasOver)
                                {
                                    qtreeEventMessage.Append(string.Format(loc("qtreeQuotasOKArg"), qtreePath));
                                    qtreeEventMessage.Append(eventSeparator);
                                    qtreeEventSeverity = WorstOf(qtreeEventSeverity, EventLogEntryType.Information);
                                    qtreeEventId = AppWatchQtreeEvent.QTREE_QUOTA_LIMITS_OK;
                                }
                            }

                            qtreeEventMessage.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
                            qtreeEventMessage.Append(eventSeparator);

                            qtreeEventMessage.Append(string.Format(loc("addressArg"), filerAddress));
                            qtreeEventMessage.Append(eventSeparator);

                            // The qtree identifier is the volume UUID and the numeric qtree Id
                            // joined by an underscore.
                            qtreeEventMessage.Append(string.Format(loc("qtreeUidArg"), (volumeInfo.Uuid + "_" + qtreeInfo.Id.Value)));
                            // Qtree events go under the QTREE category with their own event id
                            // enum, separate from the volume events above.
                            eventLog.WriteEntry(qtreeEventMessage.ToString(), qtreeEventSeverity, (int)qtreeEventId, (short)AppWatchEventCategory.QTREE);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Public entry point for the LUN check. It connects and hands the connection to the
        /// private overload.
        /// </summary>
        public bool LogLunState(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogLunState: " + filerAddress);
            NaFiler filer = Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogLunState(filer, filerAddress, managementGroup);
        }

        /// <summary>
        /// Writes one event per LUN whose online flag is known. This check covers every LUN on the
        /// controller, with no type filter.
        /// </summary>
        private bool LogLunState(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogLunState: " + filerAddress);
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            InitEventLog();

            SystemInfo systemInfo = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetSystemInfo(filer);
            LunInfo[] lunInfoList = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetLUNList(filer);
            foreach (LunInfo lunInfo in lunInfoList)
            {
                StringBuilder eventMessage = new StringBuilder();
                
                EventLogEntryType severity;
                severity = EventLogEntryType.Information;
                AppWatchLunEvent eventId;
                eventId = AppWatchLunEvent.LUN_STATE_OK;

                // A LUN with a null online flag is skipped entirely, so no event is written for
                // it.
                if (lunInfo.Online != null)
                {
                    // Any known value other than true, which here means false, raises severity to
                    // Error. The switch then maps Error to the CRITICAL id.
                    if(lunInfo.Online != true)
                        severity = EventLogEntryType.Error;

                    switch (severity)
                    {
                        case EventLogEntryType.Error:
                            eventId = AppWatchLunEvent.LUN_STATE_CRITICAL;
                            break;
                        case EventLogEntryType.Warning:
                            eventId = AppWatchLunEvent.LUN_STATE_WARNING;
                            break;
                        default:
                            eventId = AppWatchLunEvent.LUN_STATE_OK;
                            break;
                    }

                    // The message shows the LUN path and a localized "online" or "offline" word
                    // chosen from the same flag.
                    eventMessage.Append(string.Format(loc("lunStateArg"), lunInfo.Path, lunInfo.Online == true ? loc("online") : loc("offline")));
                    
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("addressArg"), filerAddress));
                    eventMessage.Append(eventSeparator);

                    eventMessage.Append(string.Format(loc("lunUuidArg"), lunInfo.Uuid));
                    // LUN events go under the LUN category and are identified by the LUN UUID.
                    eventLog.WriteEntry(eventMessage.ToString(), severity, (int)eventId, (short)AppWatchEventCategory.LUN);

                }
            }
            // Returns true once all LUNs are processed, including LUNs that were skipped for an
            // unknown state.
            return true;
        }

        /// <summary>
        /// Public entry point for the disk-state check. It connects and delegates to the overload
        /// that takes the connection, like the other public checks.
        /// </summary>
        public bool LogDiskState(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogDiskState: " + filerAddress);
            NaFiler filer = Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogDiskState(filer, filerAddress, managementGroup);
        }
    }
}
