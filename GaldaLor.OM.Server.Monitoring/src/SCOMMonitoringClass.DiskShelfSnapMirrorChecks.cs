/*
 * Reads disk, shelf and SnapMirror state from a storage controller through ZAPI calls and writes
 * one Windows event log entry per disk, shelf, fan, power supply, flex volume and qtree. Each
 * check either connects through Utils.ConnectToFiler in a public overload or takes an NaFiler
 * directly. It returns false when that filer is null and true when it runs to the end, and it
 * calls InitEventLog before its first WriteEntry. Severity starts at Information and is raised
 * through WorstOf, then a switch maps it onto the event id of the matching family. Message text is
 * built from localized fragments joined by eventSeparator. The SnapMirror check first tallies
 * relationships into name sets and per-name error counts, then walks flex volumes and their qtrees
 * to report each one against those tallies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using log4net.Appender;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.OperationsManager;
using GaldaLor.OM.Library.Logger;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Server.Utility;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.Qtree;
using GaldaLor.Ontapi.Filer.Ses73;
using GaldaLor.Ontapi.Filer.Snapmirror;
using GaldaLor.Ontapi.Filer.SystemApi;
using GaldaLor.Ontapi.Filer.Volume;

namespace GaldaLor.OM.Server.Monitoring
{
    public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring
    {
        #region Private Methods ...

        /// <summary>
        /// Writes one event per disk whose RaidState does not contain "partner". Each of offline,
        /// prefailed and broken raises the level to Error, and replacing or a non-zeroed disk
        /// raises it to Warning. The final level then picks the event id. For example, a disk that
        /// is both prefailed and replacing reaches Error first, WorstOf(Error, Warning) keeps
        /// Error, and the entry is DISK_STATE_CRITICAL. Returns false only for a null filer, and
        /// then writes no entries.
        /// </summary>
        private bool LogDiskState(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogDiskState: " + filerAddress);
            // A null filer is logged through log4net only and reported as false; the event log is
            // never touched in that case.
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            // Must run before the loop, because every WriteEntry below uses the eventLog field
            // that this prepares.
            InitEventLog();

            // Fetched once per call; its SystemName goes into the controller line of every disk
            // message.
            SystemInfo sysInfo = ZAPIUtils.GetSystemInfo(filer);
            DiskDetailInfo[] disks = ZAPIUtils.GetDiskList(filer);

            foreach(DiskDetailInfo disk in disks)
            {
                // The check is case-sensitive and ordinal. A disk whose raid state contains the
                // lowercase substring "partner" gets no event at all.
                if(!disk.RaidState.Contains("partner"))
                {
                    StringBuilder evtMsg = new StringBuilder();
                    EventLogEntryType evtLevel = EventLogEntryType.Information;
                    AppWatchDiskEvent evtId = AppWatchDiskEvent.DISK_STATE_OK;

                    bool offline = false;
                    // IsOffline is nullable, so a missing value counts as online and does not
                    // change the level.
                    if(disk.IsOffline != null && disk.IsOffline.Value)
                    {
                        offline = true;
                        // Offline, prefailed and broken each force Error; because WorstOf never
                        // lowers a level, the order of these checks does not change the result.
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Error);
                    }

                    bool prefailed = false;
                    if(disk.IsPrefailed != null && disk.IsPrefailed.Value)
                    {
                        prefailed = true;
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Error);
                    }

                    bool replacing = false;
                    if(disk.IsReplacing != null && disk.IsReplacing.Value)
                    {
                        replacing = true;
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Warning);
                    }

                    bool nonzeroedSpare = false;
                    // The test is inverted here: only an explicit IsZeroed of false marks the
                    // disk, while null or true leave it unmarked.
                    if(disk.IsZeroed != null && !disk.IsZeroed.Value)
                    {
                        nonzeroedSpare = true;
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Warning);
                    }

                    // raid_state/offline
                    if(disk.RaidState.Contains("broken"))
                    {
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Error);
                    }

                    // WorstOf only returns Error, Warning or Information, so the audit cases are
                    // never reached. They are listed so that every enum member maps to an id, with
                    // warning CS0618 for obsolete members suppressed around them.
                    switch(evtLevel)
                    {
                        case EventLogEntryType.Error:
                            evtId = AppWatchDiskEvent.DISK_STATE_CRITICAL;
                            break; 
                        case EventLogEntryType.Warning:
                            evtId = AppWatchDiskEvent.DISK_STATE_WARNING;
                            break;
                        case EventLogEntryType.Information:
#pragma warning disable 0618
                        case EventLogEntryType.SuccessAudit:
                        case EventLogEntryType.FailureAudit:
#pragma warning restore 0618
                            evtId = AppWatchDiskEvent.DISK_STATE_OK;
                            break;
                    }

                    // Message order is: state, raid state, the optional flag lines, controller,
                    // address, then uid. Each part except the last is followed by eventSeparator.
                    evtMsg.Append(string.Format(loc("diskStateArg"), disk.Name, 
                        offline ? loc("offline") : loc("online")));
                    evtMsg.Append(eventSeparator);
                    
                    evtMsg.Append(string.Format(loc("raidStateArg"), disk.RaidState));
                    evtMsg.Append(eventSeparator);

                    if (prefailed)
                    {
                        evtMsg.Append(loc("diskPrefailed"));
                        evtMsg.Append(eventSeparator);
                    }

                    if(replacing)
                    {
                        evtMsg.Append(loc("diskReplacing"));
                        evtMsg.Append(eventSeparator);
                    }

                    if(nonzeroedSpare)
                    {
                        evtMsg.Append(loc("diskNonzeroedSpare"));
                        evtMsg.Append(eventSeparator);
                    }

                    evtMsg.Append(string.Format(loc("controllerArg"), sysInfo.SystemName));
                    evtMsg.Append(eventSeparator);

                    evtMsg.Append(string.Format(loc("addressArg"), filerAddress));
                    evtMsg.Append(eventSeparator);

                    evtMsg.Append(string.Format(loc("diskUidArg"), disk.DiskUid));

                    // WriteEntry takes an int event id and a short category, hence the casts from
                    // the AppWatch enums.
                    eventLog.WriteEntry(evtMsg.ToString(), evtLevel, (int)evtId, (short)AppWatchEventCategory.DISK);
                }
            }

            return true;
        }

        /// <summary>
        /// Log events for ontap 7-mode systems that have disk shelves.
        /// </summary>
        /// <param name="managementGroup">Management group to use for LIVE API call.</param>
        /// <param name="filerAddress">Host address.</param>
        /// <returns><see keyword="true"/> if successful.</returns>
        public bool LogShelfState(string filerAddress, ManagementGroup managementGroup)
        {
            // Connects and delegates. If the connection comes back null, the private overload logs
            // the failure and returns false without writing events.
            log.Debug("LogShelfState: " + filerAddress);
            NaFiler filer = Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogShelfState(filer, filerAddress, managementGroup);
        }

        /// <summary>
        /// Log events for ontap 7-mode systems that have disk shelves.
        /// </summary>
        /// <param name="filer">Filer to use for ZAPI calls. If null nothing is logged.</param>
        /// <param name="filerAddress">Host address for messages.</param>
        /// <param name="managementGroup">Management group used to connect to host.</param>
        /// <returns><see keyword="true"/> if successful.</returns>
        private bool LogShelfState(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            // The same debug line is written again here, so a call through the public overload
            // logs it twice.
            log.Debug("LogShelfState: " + filerAddress);
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            InitEventLog();

            SystemInfo sysInfo = ZAPIUtils.GetSystemInfo(filer);
            // The ONTAPI version decides below whether per-shelf environment data may be queried
            // at all.
            SystemGetOntapiVersionResult ontapiVersion = ZAPIUtils.GetSystemOntapiVersion(filer);
            ShelfInfo[] shelves = ZAPIUtils.GetShelfList(filer);
            bool shelfEnviron73OK = false;
            // Environment queries need ONTAPI 1.9 or later. For example, 1.8 leaves the flag
            // false, while 1.9 and 2.0 both set it true.
            if(ontapiVersion.MajorVersion >= 2 || (ontapiVersion.MajorVersion == 1 && ontapiVersion.MinorVersion >= 9))
            {
                shelfEnviron73OK = true;
            }

            foreach(ShelfInfo shelf in shelves)
            {
                // Shelves with a null or empty name are still reported. Names starting with
                // "PARTNER", compared ignoring case in the current culture, are skipped entirely,
                // including their fans and power supplies.
                if(string.IsNullOrEmpty(shelf.ShelfName) || !shelf.ShelfName.StartsWith("PARTNER", true, null))
                {
                    StringBuilder evtMsg = new StringBuilder();
                    EventLogEntryType evtLevel = EventLogEntryType.Information;
                    AppWatchShelfEvent evtId = AppWatchShelfEvent.SHELF_STATE_OK;
                    string shelfStatus = "";
                    bool tempWarning = false;
                    bool tempFailed = false;

                    // ----------------------------
                    // shelfState
                    if(shelf.ShelfState.Contains("init required") || shelf.ShelfState.Contains("missing") || shelf.ShelfState.Contains("unknown"))
                    {
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Warning);
                    }
                    if(shelf.ShelfState.Contains("offline"))
                    {
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Error);
                    }

                    // ----------------------------
                    // moduleState
                    if(shelf.ModuleState.Contains("missing") || shelf.ModuleState.Contains("transport error") ||
                        shelf.ModuleState.Contains("critical") || shelf.ModuleState.Contains("unreachable"))
                    {
                        // Any of these module-state substrings forces Error. "unknown" alone only
                        // gives Warning, and a state containing both still ends at Error because
                        // WorstOf keeps the worse level.
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Error);
                    }
                    if(shelf.ModuleState.Contains("unknown"))
                    {
                        evtLevel = WorstOf(evtLevel, EventLogEntryType.Warning);
                    }

                    // Starts as an empty array so that, when the version, channel name or shelf id
                    // rules out the query, the search loop simply finds nothing and shelfInfo
                    // stays null.
                    ShelfEnvironChannelInfo[] channels = new ShelfEnvironChannelInfo[0];
                    if(shelfEnviron73OK && !string.IsNullOrEmpty(shelf.ChannelName) && shelf.ShelfId != null)
                    {
                        // One environment query is made per qualifying shelf, filtered by that
                        // shelf's channel name.
                        channels = ZAPIUtils.GetShelfEnvironmentList(filer, shelf.ChannelName, null);
                    }
                    ShelfEnvironShelfInfo shelfInfo = null;
                    // Takes the first channel whose name equals the shelf's channel exactly,
                    // including case. Inside it, takes the first shelf entry with the same ShelfId
                    // value; the inner match also breaks the outer loop.
                    foreach(ShelfEnvironChannelInfo channel in channels)
                    {
                        if(channel.ChannelName.Equals(shelf.ChannelName))
                        {
                            foreach(ShelfEnvironShelfInfo si in channel.ShelfEnvironShelfList)
                            {
                                if(si.ShelfId != null && shelf.ShelfId != null && si.ShelfId.Value == shelf.ShelfId.Value)
                                {
                                    shelfInfo = si;
                                    break;
                                }
                            }
                            if(shelfInfo != null)
                            {
                                break;
                            }
                        }
                    }

                    // ----------------------------
                    // shelf status (<state>_<type>_<severity>)
                    if(shelfInfo != null)
                    {
                        // ShelfStatus follows a state_type_severity pattern. It is only read when
                        // environment data was found, so a shelf without it keeps an empty status
                        // and no status line.
                        shelfStatus = shelfInfo.ShelfStatus;
                        // The order of these tests matters because "non_critical" contains
                        // "critical". Testing it first keeps a status like "ok_x_non_critical" at
                        // Warning, where it would otherwise be raised to Error.
                        if(shelfStatus.Contains("non_critical") || shelfStatus.Contains("informational"))
                        {
                            evtLevel = WorstOf(evtLevel, EventLogEntryType.Warning);
                        }
                        else if(shelfStatus.Contains("unrecoverable") || shelfStatus.Contains("critical"))
                        {
                            evtLevel = WorstOf(evtLevel, EventLogEntryType.Error);
                        }

                        // ----------------------------
                        // temperature sensor
                        foreach(TempSensorInfo temp in shelfInfo.TempSensorList)
                        {
                            // OK, Ambient Warning, ... etc
                            if(temp.TempSensorCurrentCondition.Contains("warning"))
                            {
                                // Flags are collected across all sensors, so one shelf can have
                                // both set. A sensor matching "warning" is never checked for
                                // "failure".
                                tempWarning = true;
                                evtLevel = WorstOf(evtLevel, EventLogEntryType.Warning);
                            }
                            else if(temp.TempSensorCurrentCondition.Contains("failure"))
                            {
                                tempFailed = true;
                                evtLevel = WorstOf(evtLevel, EventLogEntryType.Error);
                            }
                        }
                    }

                    // Same mapping as for disks: the level chosen above picks the shelf event id,
                    // and the audit cases cannot come from WorstOf.
                    switch(evtLevel)
                    {
                        case EventLogEntryType.Error:
                            evtId = AppWatchShelfEvent.SHELF_STATE_CRITICAL;
                            break;
                        case EventLogEntryType.Warning:
                            evtId = AppWatchShelfEvent.SHELF_STATE_WARNING;
                            break;
                        case EventLogEntryType.Information:
#pragma warning disable 0618
                        case EventLogEntryType.SuccessAudit:
                        case EventLogEntryType.FailureAudit:
#pragma warning restore 0618
                            evtId = AppWatchShelfEvent.SHELF_STATE_OK;
                            break;
                    }

                    // The first two lines come from the shelf list itself and are always present,
                    // even when no environment data was found.
                    evtMsg.Append(string.Format(loc("shelfStateArg"), shelf.ShelfName, shelf.ShelfState));
                    evtMsg.Append(eventSeparator);
                    
                    evtMsg.Append(string.Format(loc("shelfModuleStateArg"), shelf.ModuleState));
                    evtMsg.Append(eventSeparator);

                    if(!string.IsNullOrEmpty(shelfStatus))
                    {
                        evtMsg.Append(string.Format(loc("shelfStatusArg"), shelfStatus));
                        evtMsg.Append(eventSeparator);
                    }

                    // When both temperature flags are set, only the critical text is written,
                    // which matches the Error level that the failure already forced.
                    if(tempFailed)
                    {
                        evtMsg.Append(loc("shelfTempCritical"));
                        evtMsg.Append(eventSeparator);
                    }
                    else if(tempWarning)
                    {
                        evtMsg.Append(loc("shelfTempWarning"));
                        evtMsg.Append(eventSeparator);
                    }

                    evtMsg.Append(string.Format(loc("controllerArg"), sysInfo.SystemName));
                    evtMsg.Append(eventSeparator);

                    evtMsg.Append(string.Format(loc("addressArg"), filerAddress));
                    evtMsg.Append(eventSeparator);

                    evtMsg.Append(string.Format(loc("shelfUidArg"), shelf.ShelfUid));

                    // The shelf entry is written before the fan and power supply entries of the
                    // same shelf. Those follow only when environment data was matched.
                    eventLog.WriteEntry(evtMsg.ToString(), evtLevel, (int)evtId, (short)AppWatchEventCategory.SHELF);

                    // ----------------------------

                    if(shelfInfo != null)
                    {
                        // Fans without an element number are skipped, because the number is part
                        // of both the message and the uid.
                        foreach(CoolingElementInfo fan in shelfInfo.CoolingElementList)
                        {
                            if(fan.CoolingElementNumber != null)
                            {
                                StringBuilder fanMsg = new StringBuilder();
                                EventLogEntryType fanLvl = EventLogEntryType.Information;
                                AppWatchFanEvent fanId = AppWatchFanEvent.FAN_STATE_OK;
                                string fanString = loc("elementStatusOK");
                                // An error wins over "not installed". A missing fan only changes
                                // the text, since WorstOf with Information leaves the level at
                                // Information, so the Warning case below is never reached for
                                // fans.
                                if(fan.CoolingElementIsError != null && fan.CoolingElementIsError.Value)
                                {
                                    fanString = loc("elementStatusFailed");
                                    fanLvl = WorstOf(fanLvl, EventLogEntryType.Error);
                                }
                                else if(fan.CoolingElementIsNotInstalled != null && fan.CoolingElementIsNotInstalled.Value)
                                {
                                    fanString = loc("elementStatusNotInstalled");
                                    fanLvl = WorstOf(fanLvl, EventLogEntryType.Information);
                                }

                                switch(fanLvl)
                                {
                                    case EventLogEntryType.Error:
                                        fanId = AppWatchFanEvent.FAN_STATE_CRITICAL;
                                        break;
                                    case EventLogEntryType.Warning:
                                        fanId = AppWatchFanEvent.FAN_STATE_WARNING;
                                        break;
                                    case EventLogEntryType.Information:
    #pragma warning disable 0618
                                    case EventLogEntryType.SuccessAudit:
                                    case EventLogEntryType.FailureAudit:
    #pragma warning restore 0618
                                        fanId = AppWatchFanEvent.FAN_STATE_OK;
                                        break;
                                }

                                // Uses .Value safely because elements with a null
                                // CoolingElementNumber were filtered out above.
                                fanMsg.Append(string.Format(loc("fanStatusArg"), fan.CoolingElementNumber.Value, fanString));
                                fanMsg.Append(eventSeparator);

                                fanMsg.Append(string.Format(loc("controllerArg"), sysInfo.SystemName));
                                fanMsg.Append(eventSeparator);

                                fanMsg.Append(string.Format(loc("addressArg"), filerAddress));
                                fanMsg.Append(eventSeparator);

                                fanMsg.Append(string.Format(loc("shelfNameArg"), shelf.ShelfName));
                                fanMsg.Append(eventSeparator);

                                // The fan uid is the shelf uid joined to the element number by an
                                // underscore; for example, fan 2 gives the shelf uid followed by
                                // "_2".
                                fanMsg.Append(string.Format(loc("fanUidArg"), shelf.ShelfUid + "_" + fan.CoolingElementNumber.Value));

                                eventLog.WriteEntry(fanMsg.ToString(), fanLvl, (int)fanId, (short)AppWatchEventCategory.FAN);
                            }
                        }
                    }

                    // ----------------------------

                    if(shelfInfo != null)
                    {
                        // Power supplies follow the same pattern as fans. Entries without an
                        // element number are skipped, and error takes priority over "not
                        // installed".
                        foreach(PowerSupplyInfo psu in shelfInfo.PowerSupplyList)
                        {
                            if(psu.PowerSupplyElementNumber != null)
                            {
                                StringBuilder psuMsg = new StringBuilder();
                                EventLogEntryType psuLvl = EventLogEntryType.Information;
                                AppWatchPowerSupplyEvent psuId = AppWatchPowerSupplyEvent.PS_STATE_OK;
                                string psuString = loc("elementStatusOK");
                                if(psu.PowerSupplyIsError != null && psu.PowerSupplyIsError.Value)
                                {
                                    psuString = loc("elementStatusFailed");
                                    psuLvl = WorstOf(psuLvl, EventLogEntryType.Error);
                                }
                                else if(psu.PowerSupplyIsNotInstalled != null && psu.PowerSupplyIsNotInstalled.Value)
                                {
                                    psuString = loc("elementStatusNotInstalled");
                                    // WorstOf with Information leaves the level unchanged, so an
                                    // uninstalled supply is reported as OK-level with only the
                                    // text differing.
                                    psuLvl = WorstOf(psuLvl, EventLogEntryType.Information);
                                }

                                switch(psuLvl)
                                {
                                    case EventLogEntryType.Error:
                                        psuId = AppWatchPowerSupplyEvent.PS_STATE_CRITICAL;
                                        break;
                                    case EventLogEntryType.Warning:
                                        psuId = AppWatchPowerSupplyEvent.PS_STATE_WARNING;
                                        break;
                                    case EventLogEntryType.Information:
#pragma warning disable 0618
                                    case EventLogEntryType.SuccessAudit:
                                    case EventLogEntryType.FailureAudit:
#pragma warning restore 0618
                                        psuId = AppWatchPowerSupplyEvent.PS_STATE_OK;
                                        break;
                                }

                                psuMsg.Append(string.Format(loc("psStatusArg"), psu.PowerSupplyElementNumber.Value, psuString));
                                psuMsg.Append(eventSeparator);

                                psuMsg.Append(string.Format(loc("controllerArg"), sysInfo.SystemName));
                                psuMsg.Append(eventSeparator);

                                psuMsg.Append(string.Format(loc("addressArg"), filerAddress));
                                psuMsg.Append(eventSeparator);

                                psuMsg.Append(string.Format(loc("shelfNameArg"), shelf.ShelfName));
                                psuMsg.Append(eventSeparator);

                                // The power supply uid is built like the fan uid: the shelf uid,
                                // an underscore, then the element number.
                                psuMsg.Append(string.Format(loc("psUidArg"), shelf.ShelfUid + "_" + psu.PowerSupplyElementNumber.Value));

                                eventLog.WriteEntry(psuMsg.ToString(), psuLvl, (int)psuId, (short)AppWatchEventCategory.POWER_SUPPLY);
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Log events for ontap 7-mode systems that have volumes.
        /// </summary>
        /// <param name="managementGroup">Management group to use for LIVE API call.</param>
        /// <param name="filerAddress">Host address for messages. Must be not null.</param>
        /// <returns><see keyword="true"/> if successful.</returns>
        public bool LogSnapMirrorState(string filerAddress, ManagementGroup managementGroup)
        {
            // Connects and delegates. A null connection result makes the private overload log the
            // failure and return false.
            log.Debug("LogSnapMirrorState: " + filerAddress);
            NaFiler filer = Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogSnapMirrorState(filer, filerAddress, managementGroup);
        }

        /// <summary>
        /// Log events for ontap 7-mode systems that have volumes.
        /// </summary>
        /// <param name="filer">Filer to use for ZAPI calls. If null nothing is logged.</param>
        /// <param name="filerAddress">Host address for messages.</param>
        /// <param name="managementGroup">Management group used to connect to host.</param>
        /// <returns><see keyword="true"/> if successful.</returns>
        private bool LogSnapMirrorState(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            // The same debug line is written again here, so a call through the public overload
            // logs it twice.
            log.Debug("LogSnapMirrorState: " + filerAddress);
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            InitEventLog();

            SystemInfo sysInfo = ZAPIUtils.GetSystemInfo(filer);
            // One status call returns every SnapMirror relationship the controller knows about.
            // They are all classified here before any volume is reported.
            SnapmirrorGetStatusResult ownResult = ZAPIUtils.GetSnapMirrorStatus(filer);

            // When status is missing or not available, the method returns true without writing any
            // event, not even the "not SnapMirrored" entries for volumes.
            if(ownResult == null || ownResult.SnapmirrorStatus == null || 
                ownResult.IsAvailable == null || !ownResult.IsAvailable.Value)
            {
                return true;
            }

            VolumeInfo[] volumes = ZAPIUtils.GetVolumeList(filer);
            // Error dictionaries count failing relationships per name, while the sets record every
            // name seen in any relationship. Volume keys are bare volume names, and qtree keys
            // take the form "volume/qtree".
            Dictionary<string, int> volumeErrors = new Dictionary<string, int>();
            Dictionary<string, int> treeErrors = new Dictionary<string, int>();
            HashSet<string> volumeMirrored = new HashSet<string>();
            HashSet<string> treeMirrored = new HashSet<string>();

            // Only locations starting with "SystemName:", compared ignoring case, are treated as
            // belonging to this controller.
            string ownLocationPrefix = sysInfo.SystemName + ":";

            // With SystemName "ctl1", "ctl1:vol1" matches the no-slash pattern as volume "vol1",
            // "ctl1:/vol/vol1/-" matches the volume pattern as "vol1", and "ctl1:/vol/vol1/q1"
            // matches the tree pattern as volume "vol1" with qtree "q1".
            Regex snapmirrorVolNoSlashPattern = new Regex("^" + sysInfo.SystemName + ":(?<volname>\\S+)$");
            Regex snapmirrorVolPattern = new Regex("^" + sysInfo.SystemName + ":/vol/(?<volname>\\S+)/-");
            Regex snapmirrorTreePattern = new Regex("^" + sysInfo.SystemName + ":/vol/(?<volname>\\S+)/(?<qtreename>\\S+)");

            // look for SnapMirror errors
            foreach (SnapmirrorStatusInfo status in ownResult.SnapmirrorStatus)
            {
                // Any exception while examining one relationship, such as a null location string,
                // abandons only that relationship. Counts it already added are kept, and the loop
                // moves on.
                try
                {
                    // A relationship counts as failing when its current transfer error text is
                    // non-empty; each failing relationship adds one to the count for the name it
                    // matches.
                    bool snapMirror = !string.IsNullOrEmpty(status.CurrentTransferError);
                    string srcVolName = null;
                    string srcQtrName = null;

                    // A relationship can match both the source and destination branches when both
                    // ends are on this controller, and then it is tallied under both names.
                    if (status.SourceLocation.StartsWith(ownLocationPrefix, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Match sourceVolMatch = snapmirrorVolPattern.Match(status.SourceLocation);
                        Match sourceVolNoSlashMatch = snapmirrorVolNoSlashPattern.Match(status.SourceLocation);
                        Match sourceTreeMatch = snapmirrorTreePattern.Match(status.SourceLocation);

                        // The volume pattern must be tried before the tree pattern. The tree
                        // pattern also matches "ctl1:/vol/vol1/-" and would otherwise record a
                        // qtree named "-".
                        if (sourceVolMatch.Success)
                        {
                            srcVolName = sourceVolMatch.Groups["volname"].Value;
                            volumeMirrored.Add(srcVolName);
                            if(snapMirror)
                            {
                                int cnt;
                                // Increments an existing count or starts it at 1. For example,
                                // three failing relationships from vol1 leave volumeErrors["vol1"]
                                // at 3.
                                if (volumeErrors.TryGetValue(srcVolName, out cnt))
                                {
                                    volumeErrors[srcVolName] = cnt + 1;
                                }
                                else
                                {
                                    volumeErrors.Add(srcVolName, 1);
                                }
                            }
                        }
                        else if (sourceTreeMatch.Success)
                        {
                            srcVolName = sourceTreeMatch.Groups["volname"].Value;
                            srcQtrName = sourceTreeMatch.Groups["qtreename"].Value;
                            string srcName = srcVolName + "/" + srcQtrName;
                            // Recorded as "volume/qtree", the same key format that the qtree
                            // report builds later from QtreeInfo.
                            treeMirrored.Add(srcName);
                            if(snapMirror)
                            {
                                int cnt;
                                if (treeErrors.TryGetValue(srcName, out cnt))
                                {
                                    treeErrors[srcName] = cnt + 1;
                                }
                                else
                                {
                                    treeErrors.Add(srcName, 1);
                                }
                            }
                        }
                        else if (sourceVolNoSlashMatch.Success)
                        {
                            srcVolName = sourceVolNoSlashMatch.Groups["volname"].Value;
                            volumeMirrored.Add(srcVolName);
                            if (snapMirror)
                            {
                                int cnt;
                                if (volumeErrors.TryGetValue(srcVolName, out cnt))
                                {
                                    volumeErrors[srcVolName] = cnt + 1;
                                }
                                else
                                {
                                    volumeErrors.Add(srcVolName, 1);
                                }
                            }
                        }
                    }

                    // On the destination side, only the tree and no-slash patterns are tried; the
                    // "/-" volume form is not tested here.
                    if (status.DestinationLocation.StartsWith(ownLocationPrefix, StringComparison.InvariantCultureIgnoreCase))
                    {
                        Match dstTreeMatch = snapmirrorTreePattern.Match(status.DestinationLocation);
                        Match dstVolNoSlashMatch = snapmirrorVolNoSlashPattern.Match(status.DestinationLocation);

                        if (dstTreeMatch.Success)
                        {
                            srcVolName = dstTreeMatch.Groups["volname"].Value;
                            srcQtrName = dstTreeMatch.Groups["qtreename"].Value;
                            string srcName = srcVolName + "/" + srcQtrName;
                            treeMirrored.Add(srcName);
                            if(snapMirror)
                            {
                                int cnt;
                                if (treeErrors.TryGetValue(srcName, out cnt))
                                {
                                    treeErrors[srcName] = cnt + 1;
                                }
                                else
                                {
                                    treeErrors.Add(srcName, 1);
                                }
                            }
                        }
                        else if (dstVolNoSlashMatch.Success)
                        {
                            srcVolName = dstVolNoSlashMatch.Groups["volname"].Value;
                            volumeMirrored.Add(srcVolName);
                            if (snapMirror)
                            {
                                int cnt;
                                if (volumeErrors.TryGetValue(srcVolName, out cnt))
                                {
                                    volumeErrors[srcVolName] = cnt + 1;
                                }
                                else
                                {
                                    volumeErrors.Add(srcVolName, 1);
                                }
                            }

                        }
                    }
                }
                catch (Exception)
                {

                }
            }
            // Only flex volumes, compared ignoring case, are reported. Other volume types get no
            // volume event and no qtree events.
            foreach(VolumeInfo volume in volumes)
            {
                if (volume.Type.Equals("flex", StringComparison.InvariantCultureIgnoreCase))
                {
                    StringBuilder evtMsg = new StringBuilder();
                    EventLogEntryType evtLevel = EventLogEntryType.Information;
                    AppWatchVolumeEvent evtId = AppWatchVolumeEvent.VOLUME_SNAPMIRROR_OK;

                    // There are three outcomes. A name never seen in a relationship gives an
                    // Information UNKNOWN event, a seen name with a count gives an Error carrying
                    // that count, and a seen name without errors gives OK. The set and dictionary
                    // lookups are case-sensitive.
                    if(!volumeMirrored.Contains(volume.Name))
                    {
                        evtMsg.Append(string.Format(loc("volumeNotSnapMirrored"), volume.Name));
                        evtMsg.Append(eventSeparator);
                        evtLevel = EventLogEntryType.Information;
                        evtId = AppWatchVolumeEvent.VOLUME_SNAPMIRROR_UNKNOWN;
                    }
                    else
                    {
                        int errCnt = 0;
                        if(volumeErrors.TryGetValue(volume.Name, out errCnt))
                        {
                            // The count is the number of failing relationships tallied for this
                            // volume across both source and destination matches.
                            evtMsg.Append(string.Format(loc("volumeSnapMirrorErrors"), volume.Name, errCnt));
                            evtMsg.Append(eventSeparator);
                            evtLevel = EventLogEntryType.Error;
                            evtId = AppWatchVolumeEvent.VOLUME_SNAPMIRROR_ERROR;
                        }
                        else
                        {
                            evtMsg.Append(string.Format(loc("volumeSnapMirrorOK"), volume.Name));
                            evtMsg.Append(eventSeparator);
                            evtLevel = EventLogEntryType.Information;
                            evtId = AppWatchVolumeEvent.VOLUME_SNAPMIRROR_OK;
                        }
                    }

                    evtMsg.Append(string.Format(loc("controllerArg"), sysInfo.SystemName));
                    evtMsg.Append(eventSeparator);

                    evtMsg.Append(string.Format(loc("addressArg"), filerAddress));
                    evtMsg.Append(eventSeparator);

                    // Unlike the disk and shelf messages, the volume uid line is also followed by
                    // a separator.
                    evtMsg.Append(string.Format(loc("volumeUuidArg"), volume.Uuid));
                    evtMsg.Append(eventSeparator);

                    eventLog.WriteEntry(evtMsg.ToString(), evtLevel, (int)evtId, (short)AppWatchEventCategory.VOLUME);

                    // --------------------------
                    QtreeInfo[] treeList = ZAPIUtils.GetQTreeList(filer, volume);
                    // Qtrees are fetched with a separate ZAPI call for each flex volume.
                    foreach(QtreeInfo tree in treeList)
                    {
                        // Qtrees with a null or zero Id produce no event.
                        if(tree.Id != null && tree.Id.Value != 0)
                        {
                            StringBuilder evtTreeMsg = new StringBuilder();
                            EventLogEntryType evtTreeLevel = EventLogEntryType.Information;
                            AppWatchQtreeEvent evtTreeId = AppWatchQtreeEvent.QTREE_SNAPMIRROR_OK;

                            // qtreeRel must use the same "volume/qtree" form as the keys built
                            // from the relationship locations, or every qtree would be reported as
                            // not SnapMirrored.
                            string qtreePath = "/vol/" + tree.Volume + "/" + tree.Qtree;
                            string qtreeRel = tree.Volume + "/" + tree.Qtree;
                            if(!treeMirrored.Contains(qtreeRel))
                            {
                                evtTreeMsg.Append(string.Format(loc("qtreeNotSnapMirrored"), qtreePath));
                                evtTreeMsg.Append(eventSeparator);
                                evtTreeLevel = EventLogEntryType.Information;
                                evtTreeId = AppWatchQtreeEvent.QTREE_SNAPMIRROR_UNKNOWN;
                            }
                            else
                            {
                                int errCnt = 0;
                                if(treeErrors.TryGetValue(qtreeRel, out errCnt))
                                {
                                    evtTreeMsg.Append(string.Format(loc("qtreeSnapMirrorErrors"), qtreePath, errCnt));
                                    evtTreeMsg.Append(eventSeparator);
                                    evtTreeLevel = EventLogEntryType.Error;
                                    evtTreeId = AppWatchQtreeEvent.QTREE_SNAPMIRROR_ERROR;
                                }
                                else
                                {
                                    evtTreeMsg.Append(string.Format(loc("qtreeSnapMirrorOK"), qtreePath));
                                    evtTreeMsg.Append(eventSeparator);
                                    evtTreeLevel = EventLogEntryType.Information;
                                    evtTreeId = AppWatchQtreeEvent.QTREE_SNAPMIRROR_OK;
                                }
                            }
                            evtTreeMsg.Append(string.Format(loc("controllerArg"), sysInfo.SystemName));
                            evtTreeMsg.Append(eventSeparator);

                            evtTreeMsg.Append(string.Format(loc("addressArg"), filerAddress));
                            evtTreeMsg.Append(eventSeparator);

                            // The qtree uid joins the owning volume's Uuid and the qtree Id with
                            // an underscore, so it stays unique across volumes.
                            evtTreeMsg.Append(string.Format(loc("qtreeUidArg"), volume.Uuid + "_" + tree.Id.Value));
                            evtTreeMsg.Append(eventSeparator);

                            eventLog.WriteEntry(evtTreeMsg.ToString(), evtTreeLevel, (int)evtTreeId, (short)AppWatchEventCategory.QTREE);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Ranks Error above Warning above everything else, and is symmetric in its arguments. For
        /// example, WorstOf(Warning, Error) and WorstOf(Error, Warning) both give Error, and any
        /// other pair, including audit types, collapses to Information.
        /// </summary>
        private EventLogEntryType WorstOf(EventLogEntryType sev1, EventLogEntryType sev2)
        {
            if (sev1 == EventLogEntryType.Error || sev2 == EventLogEntryType.Error)
            {
                return EventLogEntryType.Error;
            }
            else if (sev1 == EventLogEntryType.Warning || sev2 == EventLogEntryType.Warning)
            {
                return EventLogEntryType.Warning;
            }

            return EventLogEntryType.Information;
        }

        #endregion Private Methods ...
    }
}
