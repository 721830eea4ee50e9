/*
 * Declares the status values, numeric event ids and categories written to the Windows event log,
 * and the checks behind several storage health messages for virtual machines.
 * LogLunUsedSpaceProtip drives the main path: it connects to the management group, reads each PRO
 * virtual machine and its storage discovery objects, and reaches the storage controller through
 * Utils.ConnectToFiler and ZAPIUtils.GetLUNList. It then measures used space through WMI with
 * GetLogicalDisks and CheckLunUsedSpace and writes one event per machine. Filer connections and
 * LUN lookups are cached only for the length of one call, and InitEventLog runs before any entry
 * is written. The SnapMirror helpers turn lag and transfer state into a display status and match
 * relationship source paths against a controller's names, while the igroup checks grade how a
 * LUN's OS type fits its initiator group.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Text;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.Fans;
using GaldaLor.Ontapi.Filer.Qtree;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.OM.Library;
using static GaldaLor.OM.Library.CustomTypes;
using GaldaLor.OM.Library.EventLog;
using GaldaLor.OM.Library.Generated.DataONTAPPRO;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utility;
using System.Net;
using Microsoft.EnterpriseManagement.Configuration;
using log4net;

namespace GaldaLor.OM.Server.Monitoring
{
    public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring
    {
        #region fields

        /// <summary>
        /// Two spaces followed by the platform newline; the message builder appends it once after a
        /// detail line and twice after a section, which leaves an empty line between sections.
        /// </summary>
        private static string eventSeparator = "  " + Environment.NewLine;

        /// <summary>
        /// One logger shared by every instance, named after the declaring type found through
        /// reflection at type initialisation, so entries carry the full name of
        /// SCOMMonitoringClass.
        /// </summary>
        private static readonly ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region enums

        /// <summary>
        /// Outcome of a single check; UNKNOWN is returned whenever data could not be gathered or a
        /// result cannot be graded, and the caller keeps it apart from the three graded states.
        /// </summary>
        private enum MonitoringStatus
        {
            OK,
            WARNING,
            CRITICAL,
            UNKNOWN
        };

        /// <summary>
        /// The underlying type is short because EventLog.WriteEntry takes the category as a short,
        /// and the writer below casts SCVMM_PRO to it. Each category value times 1000 gives the
        /// first id of its event enum, e.g. VOLUME 4 with ids from 4000 and TRAP 20 from 20000;
        /// SCVMM_PRO = 30 does not follow this and pairs with ids 310 to 353.
        /// </summary>
        private enum AppWatchEventCategory : short
        {
            FILER = 1,
            VFILER = 2,
            AGGREGATE = 3,
            VOLUME = 4,
            QTREE = 5,
            LUN = 6,
            SHELF = 7,
            DISK = 8,
            FAN = 9,
            POWER_SUPPLY = 10,
            TRAP = 20,
            SCVMM_PRO = 30
        }

        /// <summary>
        /// Ids follow a base-plus-offset pattern where present: base for OK, +1 warning, +2
        /// critical, +3 unknown, e.g. 350 to 353. The alias members share their numeric value with
        /// another member, so they write the same event id and cannot be told apart after
        /// conversion or through ToString.
        /// </summary>
        private enum AppWatchProEvent
        {
            VM_VOLUMES_DEDUPE_LICENSED_NOT_USED_PROTIP_OK = 310,
            VM_VOLUMES_DEDUPE_LICENSED_NOT_USED_PROTIP_WARNING = 311,

            VM_VOLUMES_DEDUPE_NOT_LICENSED_PROTIP_OK = 320,
            VM_VOLUMES_DEDUPE_NOT_LICENSED_PROTIP_WARNING = 321,

            VM_VOLUMES_ONLINE_PROTIP_OK = 330,
            VM_VOLUMES_ONLINE_PROTIP_WARNING = 331,
            VM_VOLUMES_ONLINE_PROTIP_UNKNOWN = 333,
            VM_VOLUMES_ONLINE_PROTIP_INFO = VM_VOLUMES_ONLINE_PROTIP_OK,
            VM_VOLUMES_ONLINE_NOT_KNOWN = VM_VOLUMES_ONLINE_PROTIP_UNKNOWN,

            VM_LUNS_ONLINE_PROTIP_OK = 340,
            VM_LUNS_ONLINE_PROTIP_WARNING = 341,
            VM_LUNS_ONLINE_PROTIP_UNKNOWN = 343,            
            VM_LUNS_ONLINE_PROTIP_PASS = VM_LUNS_ONLINE_PROTIP_OK,
            VM_LUNS_ONLINE_PROTIP_DATA_NOT_FOUND = VM_LUNS_ONLINE_PROTIP_UNKNOWN,

            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_OK = 350,
            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_WARNING = 351,
            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_CRITICAL = 352,
            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_UNKNOWN = 353,

        }

        /// <summary>
        /// Filer ids start at 1000; the cluster group uses the same +0 to +3 offsets from 1010, and
        /// the connection group from 1020 reports the protocol used or a failure.
        /// </summary>
        private enum AppWatchFilerEvent
        {
            FILER_GLOBAL_OK = 1000,
            FILER_GLOBAL_WARNING = 1001,
            FILER_GLOBAL_CRITICAL = 1002,
            FILER_CLUSTER_OK = 1010,
            FILER_CLUSTER_WARNING = 1011,
            FILER_CLUSTER_CRITICAL = 1012, //in cluster, only the management interface
            FILER_CLUSTER_UNKNOWN = 1013,  //when failed to find all nodes in cluster nor any node in cluster, unknown indication
            FILER_CONNECTION_HTTPS = 1020,
            FILER_CONNECTION_HTTP = 1021,
            FILER_CONNECTION_FAILED = 1022
        }

        /// <summary>
        /// Space checks have an UNKNOWN id at +3, while state checks stop at CRITICAL.
        /// </summary>
        private enum AppWatchAggregateEvent
        {
            AGGREGATE_SPACE_UTILIZATION_OK = 3000,
            AGGREGATE_SPACE_UTILIZATION_WARNING = 3001,
            AGGREGATE_SPACE_UTILIZATION_CRITICAL = 3002,
            AGGREGATE_SPACE_UTILIZATION_UNKNOWN = 3003,
            AGGREGATE_STATE_OK = 3010,
            AGGREGATE_STATE_WARNING = 3011,
            AGGREGATE_STATE_CRITICAL = 3012
        }

        /// <summary>
        /// Volume ids group by tens: 4000 space, 4010 state, 4020 inodes, 4030 quota, 4040
        /// SnapMirror, each keeping the same offsets for its levels.
        /// </summary>
        private enum AppWatchVolumeEvent
        {
            VOLUME_SPACE_UTILIZATION_OK = 4000,
            VOLUME_SPACE_UTILIZATION_WARNING = 4001,
            VOLUME_SPACE_UTILIZATION_CRITICAL = 4002,
            VOLUME_SPACE_UTILIZATION_UNKNOWN = 4003,
            VOLUME_STATE_OK = 4010,
            VOLUME_STATE_WARNING = 4011,
            VOLUME_STATE_CRITICAL = 4012,
            VOLUME_INODE_UTILIZATION_OK = 4020,
            VOLUME_INODE_UTILIZATION_WARNING = 4021,
            VOLUME_INODE_UTILIZATION_CRITICAL = 4022,
            VOLUME_INODE_UTILIZATION_UNKNOWN = 4023,
            VOLUME_QUOTA_LIMITS_OK = 4030,
            VOLUME_QUOTA_LIMITS_WARNING = 4031,
            VOLUME_QUOTA_LIMITS_CRITICAL = 4032,
            VOLUME_QUOTA_LIMITS_UNKNOWN = 4033,
            VOLUME_SNAPMIRROR_OK = 4040,
            VOLUME_SNAPMIRROR_WARNING = 4041,
            VOLUME_SNAPMIRROR_ERROR = 4042,
            VOLUME_SNAPMIRROR_UNKNOWN = 4043
        }

        /// <summary>
        /// Qtree ids reuse the volume tens for the same checks (state 10, quota 30, SnapMirror 40),
        /// so the last two digits match the volume id for the same kind of result, e.g. 4031 and
        /// 5031.
        /// </summary>
        private enum AppWatchQtreeEvent
        {
            QTREE_STATE_OK = 5010,
            QTREE_STATE_WARNING = 5011,
            QTREE_STATE_CRITICAL = 5012,
            QTREE_QUOTA_LIMITS_OK = 5030,
            QTREE_QUOTA_LIMITS_WARNING = 5031,
            QTREE_QUOTA_LIMITS_CRITICAL = 5032,
            QTREE_QUOTA_LIMITS_UNKNOWN = 5033,
            QTREE_SNAPMIRROR_OK = 5040,
            QTREE_SNAPMIRROR_WARNING = 5041,
            QTREE_SNAPMIRROR_ERROR = 5042,
            QTREE_SNAPMIRROR_UNKNOWN = 5043
        }

        /// <summary>
        /// LUN ids are 6000 for space and 6010 for state; neither group has an UNKNOWN id.
        /// </summary>
        private enum AppWatchLunEvent
        {
            LUN_SPACE_UTILIZATION_OK = 6000,
            LUN_SPACE_UTILIZATION_WARNING = 6001,
            LUN_SPACE_UTILIZATION_CRITICAL = 6002,
            LUN_STATE_OK = 6010,
            LUN_STATE_WARNING = 6011,
            LUN_STATE_CRITICAL = 6012
        }

        private enum AppWatchShelfEvent
        {
            SHELF_STATE_OK = 7000,
            SHELF_STATE_WARNING = 7001,
            SHELF_STATE_CRITICAL = 7002
        }

        private enum AppWatchDiskEvent
        {
            DISK_STATE_OK = 8000,
            DISK_STATE_WARNING = 8001,
            DISK_STATE_CRITICAL = 8002
        }

        /// <summary>
        /// The fan and power supply enums add MISSING at +3, where the other hardware enums end at
        /// CRITICAL.
        /// </summary>
        private enum AppWatchFanEvent
        {
            FAN_STATE_OK = 9000,
            FAN_STATE_WARNING = 9001,
            FAN_STATE_CRITICAL = 9002,
            FAN_STATE_MISSING = 9003
        }

        private enum AppWatchPowerSupplyEvent
        {
            PS_STATE_OK = 10000,
            PS_STATE_WARNING = 10001,
            PS_STATE_CRITICAL = 10002,
            PS_STATE_MISSING = 10003
        }

        /// <summary>
        /// Only UNKNOWN has an explicit value and the rest count up by one, so EMERGENCY is 20001,
        /// WARNING 20005 and DEBUG 20008.
        /// </summary>
        private enum AppWatchTrapEvent
        {
            UNKNOWN = 20000,
            EMERGENCY,
            ALERT,
            CRITICAL,
            ERROR,
            WARNING,
            NOTIFICATION,
            INFORMATION,
            DEBUG
        }

        #endregion

        #region SnapMirror

        /// <summary>
        /// getSnapMirrorEventLogDisplayName.
        /// </summary>
        /// <param name="LagWarningThresholdHours">LagWarningThresholdHours</param>
        /// <param name="LagCriticalThresholdHours">LagCriticalThresholdHours</param>
        /// <param name="smObj">smObj</param>
        /// <returns>the DisplayName for each object in event log</returns>
        private string getSnapMirrorEventLogDisplayName(int LagWarningThresholdHours, int LagCriticalThresholdHours, GaldaLor.OM.Library.Generated.DataONTAP.ControllerSnapMirror smObj)
        {
            // Combines lag thresholds and the mirror's state into one EventLogEntryType, then
            // returns its display form. Information is the starting point, so a parsable lag under
            // both thresholds leaves it unchanged until the state switch below runs.
            EventLogEntryType status = EventLogEntryType.Information;
            int lagTimeHours;
            try
            {
                // If MC_Lag cannot be parsed, the exception skips all threshold checks and status
                // becomes FailureAudit, used here as the marker for an unreadable lag.
                lagTimeHours = SnapMirrorUtils.ParseLagTimeToHours(smObj.MC_Lag);
                //compare lag time with thresholds
                //The warning needs to be before critical
                if (LagCriticalThresholdHours > LagWarningThresholdHours)
                {
                    // Ordered thresholds, critical tested first. Example with warning 12 and
                    // critical 24: lag 30 gives Error, lag 20 gives Warning, lag 10 stays
                    // Information; a lag exactly at a threshold does not pass it because the tests
                    // are strict.
                    if (lagTimeHours > LagCriticalThresholdHours) status = System.Diagnostics.EventLogEntryType.Error;
                    else if (lagTimeHours > LagWarningThresholdHours) status = System.Diagnostics.EventLogEntryType.Warning;
                }
                //and critcal needs to be before warning
                else
                {
                    // Reached when warning is greater than or equal to critical; the larger
                    // warning value then marks Error and the smaller critical value marks Warning.
                    // With warning 24 and critical 12, lag 30 gives Error and lag 20 gives
                    // Warning; with both set to 12, lag 13 gives Error and Warning is never
                    // produced.
                    if (lagTimeHours > LagWarningThresholdHours) status = System.Diagnostics.EventLogEntryType.Error;
                    else if (lagTimeHours > LagCriticalThresholdHours) status = System.Diagnostics.EventLogEntryType.Warning;
                }
            }
            catch (Exception)
            {
                // This marker reaches the return value only in the two transferring states,
                // because every other case of the switch below assigns status outright.
                status = System.Diagnostics.EventLogEntryType.FailureAudit;
            }

            // The mirror state has the last word: Failed, RestoreScheduled, Idle, and Unknown or
            // any unlisted state replace the lag result, so an idle mirror with a lag far above
            // critical is still reported as Information.
            SnapMirrorState smState = SnapMirrorUtils.mapSnapMirrorState(smObj.MC_Status);
            switch (smState)
            {
                case SnapMirrorState.TransferringScheduled:
                case SnapMirrorState.Transferring:
                    //if lag is higher than warning/critical, then it has already been set
                    //otherwise, set it as information
                    status = GaldaLor.OM.Library.EventLog.Events.WorstOf(status, System.Diagnostics.EventLogEntryType.Information);

                    break;

                case SnapMirrorState.Failed:
                    status = System.Diagnostics.EventLogEntryType.Error;
                    break;
                case SnapMirrorState.RestoreScheduled:
                    // A scheduled restore is given FailureAudit, the same value assigned for an
                    // unparseable lag.
                    status = System.Diagnostics.EventLogEntryType.FailureAudit;
                    break;
                case SnapMirrorState.Idle:
                    status = System.Diagnostics.EventLogEntryType.Information;
                    break;
                
                // Any state not listed, including Unknown, is shown as Warning.
                case SnapMirrorState.Unknown:
                default:
                    status = System.Diagnostics.EventLogEntryType.Warning;
                    break;
            }

            // mapEventLogEntryTypeToDisplay turns the chosen entry type into the text returned as
            // the display name.
            return mapEventLogEntryTypeToDisplay(status);
        }
        #endregion

        #region helper methods

        #region SnapMirror

        /// <summary>
        /// if searchInRelationshipSourcePath matchs any of sourcePathList(they store like /vol/vol0/qtree) with the prefix of "/vol/", return true
        /// </summary>
        /// <param name="sourcePathList">like a/b</param>
        /// <param name="searchInRelationshipSourcePath">CIFSfilerIP/SanFilerIP:/vol/CIFSVolData/snapvaulttest</param>
        /// <param name="filerName">filername, a string before dot</param>
        /// <param name="filerAddress">possible ip address or fqdn which has dot</param>
        /// <returns>true if searchInRelationshipSourcePath contains one of the sourcePathList, false other wise</returns>
        private bool matchSearchPathInSMSourcePath(List<string> sourcePathList, string searchInRelationshipSourcePath, string filerName, string filerAddress)
        {
            // Each source path is tried against several spellings of the controller host in turn,
            // and the first exact, case-sensitive match returns true; an empty list returns false
            // at once without any DNS lookup.
            foreach (string sourcePath in sourcePathList)
            {
                //CIFSfilerIP/SanFilerIP:/vol/CIFSVolData/snapvaulttest, test if it is CIFSfilerIP:/vol/CIFSVolData/snapvaulttest or  SanFilerIP:/vol/CIFSVolData/snapvaulttest with the qtree
                //notice the filename might not be the same with src which are which is a.b.c(domain name)/ip in dest
                string testStr1 = filerName + sourcePath;
                // Host and path are joined with no separator added, so whatever separates host
                // from path in the relationship string, such as ':', must already begin sourcePath
                // for these candidates to match.
                string testStr2 = filerAddress + sourcePath;
                // Only the name-based candidate is logged; the address and DNS-based forms tried
                // below are not.
                log.Debug(string.Format(MonitoringLibraryResources.debugMessageSearchSMRelationshipSourcePath, testStr1));
                if (searchInRelationshipSourcePath.Equals(testStr1) || searchInRelationshipSourcePath.Equals(testStr2))
                {
                    return true;
                }

                try
                {
                    // A DNS lookup of filerAddress runs once per source path, inside the loop; if
                    // it throws, the handler below logs it and the next source path is tried, so
                    // lookup failures never stop the search or reach the caller.
                    IPHostEntry hostEntry = System.Net.Dns.GetHostEntry(filerAddress);
                    string dnsHostName = hostEntry.HostName;
                    // Third candidate: the host name DNS returns for the address, followed by the
                    // path.
                    string testStr3 = dnsHostName + sourcePath;
                    if (searchInRelationshipSourcePath.Equals(testStr3))
                    {
                        return true;
                    }

                    //case where only the first label of the host name differs
                    String[] splitPieces = testStr3.Split('.');
                    // Builds filerName plus every dot-separated piece of the DNS candidate after
                    // the first. With DNS name host.lab.local, filerName filer and path :/vol/v1,
                    // testStr3 is host.lab.local:/vol/v1 and the result is
                    // filer.lab.local:/vol/v1; dots inside the path are split and rejoined
                    // unchanged. If neither name nor path holds a dot, only filerName itself is
                    // compared.
                    StringBuilder tempBuilder = new StringBuilder(filerName);
                    for (int i = 1; i < splitPieces.Length; ++i)
                    {
                        tempBuilder.Append(".");
                        tempBuilder.Append(splitPieces[i]);
                    }
                    if (searchInRelationshipSourcePath.Equals(tempBuilder.ToString()))
                    {
                        return true;
                    }

                    // Each alias DNS reports for the host is also tried with the path appended; an
                    // empty alias array skips this step.
                    String[] aliases = hostEntry.Aliases;
                    if (aliases.Length > 0)
                    {
                        for (int i = 0; i < aliases.Length; ++i)
                        {
                            testStr3 = aliases[i] + sourcePath;
                            if (searchInRelationshipSourcePath.Equals(testStr3))
                            {
                                return true;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Lookup or comparison errors are logged with their exception at debug level
                    // and swallowed.
                    log.Debug(e.Message, e);
                }
            }
                        
            // Reached only when no source path matched under any of the host spellings.
            return false;
        }
        #endregion

        /// <summary>
        /// Grades how a mapped LUN's multiprotocol type fits its initiator group's OS type.
        /// lunIgroupTypeMap always comes back filled: the bare address,name,path key when the LUN
        /// is not mapped or the igroup lookup fails, otherwise one formatted line per igroup, or
        /// one line with '-' placeholders when none is returned.
        /// </summary>
        private MonitoringStatus CheckLunIgroupType(NaFiler filer, GaldaLor.Ontapi.Filer.Lun.LunInfo lun7, string filerAddressHostnameLunPath, out string lunIgroupTypeMap)
        {
            lunIgroupTypeMap = filerAddressHostnameLunPath;
            // A null or false Mapped flag means no igroup is queried and the result is UNKNOWN.
            if (lun7.Mapped != null && lun7.Mapped.Value)
            {
                //get lun initiator group
                GaldaLor.Ontapi.Filer.Lun.InitiatorGroupInfo[] igroupInfoArray = null;
                try
                {
                    // A failed lookup returns UNKNOWN with the map left as the bare key.
                    igroupInfoArray = ZAPIUtils.GetMappedIgroupList(filer, lun7.Path);
                }
                catch (Exception e)
                {
                    log.Debug(e.Message);
                    return MonitoringStatus.UNKNOWN;
                }

                GaldaLor.Ontapi.Filer.Lun.InitiatorGroupInfo igroupInfo = null;
                // Only a single igroup is graded. With several, each is listed in the map but
                // igroupInfo stays null, so the check below yields UNKNOWN, and an empty array
                // does the same.
                if (igroupInfoArray.Length == 1)
                {
                    igroupInfo = igroupInfoArray[0];
                    lunIgroupTypeMap = string.Format(MonitoringLibraryResources.lunIgroupType, filerAddressHostnameLunPath, lun7.MultiprotocolType, igroupInfo.InitiatorGroupName, igroupInfo.InitiatorGroupOsType);
                }
                else if (igroupInfoArray.Length > 1)
                {
                    //output: message can be printed out
                    StringBuilder lunIgroupTypesBuilder = new StringBuilder();
                    // One line per igroup through AppendLine, so the map text ends with a newline.
                    foreach (GaldaLor.Ontapi.Filer.Lun.InitiatorGroupInfo tmpIgroupInfo in igroupInfoArray)
                        lunIgroupTypesBuilder.AppendLine(string.Format(MonitoringLibraryResources.lunIgroupType, filerAddressHostnameLunPath, lun7.MultiprotocolType, tmpIgroupInfo.InitiatorGroupName, tmpIgroupInfo.InitiatorGroupOsType));
                    lunIgroupTypeMap = lunIgroupTypesBuilder.ToString();
                }
                else
                {
                    // No igroups returned: '-' fills the igroup name and OS type.
                    lunIgroupTypeMap = string.Format(MonitoringLibraryResources.lunIgroupType, filerAddressHostnameLunPath, lun7.MultiprotocolType, "-", "-");
                }

                //assume 1 igroup is related to lun
                if (igroupInfo == null)
                {
                    return MonitoringStatus.UNKNOWN;
                }

                //Check configuration of lun type and igroup type
                //Windows, Windows GPT for windows_gpt
                if (lun7.MultiprotocolType.Equals("windows") || lun7.MultiprotocolType.Equals("windows_gpt"))
                {
                    // OK needs a LUN type of exactly windows or windows_gpt and an igroup OS type
                    // of exactly windows; string.Equals here is ordinal and case-sensitive.
                    if (igroupInfo.InitiatorGroupOsType.Equals("windows"))
                    {
                        return MonitoringStatus.OK;
                    }
                }

                // Every other pairing with a single mapped igroup is CRITICAL, e.g. a windows LUN
                // in an igroup of another OS type, or a LUN of any non-Windows type.
                return MonitoringStatus.CRITICAL;
            }

            return MonitoringStatus.UNKNOWN;
        }

        /// <summary>
        /// Same shape as CheckLunIgroupType for LUN records of the Lun73 namespace, with the same
        /// rules for the output map, but its grading also accepts hyper_v and windows_2008 and adds
        /// a WARNING tier.
        /// </summary>
        private MonitoringStatus CheckLun73IgroupType(NaFiler filer, GaldaLor.Ontapi.Filer.Lun73.LunInfo lun73, string filerAddressHostnameLunPath, out string lunIgroupTypeMap)
        {
            lunIgroupTypeMap = filerAddressHostnameLunPath;
            if (lun73.Mapped != null && lun73.Mapped.Value)
            {
                //get lun initiator group
                GaldaLor.Ontapi.Filer.Lun73.InitiatorGroupInfo[] igroupInfoArray = null;
                try
                {
                    // Uses the Lun73 variant of the igroup lookup; a failure returns UNKNOWN with
                    // the map left as the bare key.
                    igroupInfoArray = ZAPIUtils.GetMappedIgroup73List(filer, lun73.Path);
                }
                catch (Exception e)
                {
                    log.Debug(e.Message);
                    return MonitoringStatus.UNKNOWN;
                }

                GaldaLor.Ontapi.Filer.Lun73.InitiatorGroupInfo igroupInfo = null;
                // As in CheckLunIgroupType, only exactly one igroup is graded; zero or several
                // leave igroupInfo null and lead to UNKNOWN.
                if (igroupInfoArray.Length == 1)
                {
                    igroupInfo = igroupInfoArray[0];
                    lunIgroupTypeMap = string.Format(MonitoringLibraryResources.lunIgroupType, filerAddressHostnameLunPath, lun73.MultiprotocolType, igroupInfo.InitiatorGroupName, igroupInfo.InitiatorGroupOsType);
                }
                else if (igroupInfoArray.Length > 1)
                {
                    //output: message can be printed out
                    StringBuilder lunIgroupTypesBuilder = new StringBuilder();
                    foreach (GaldaLor.Ontapi.Filer.Lun73.InitiatorGroupInfo tmpIgroupInfo in igroupInfoArray)
                        lunIgroupTypesBuilder.AppendLine(string.Format(MonitoringLibraryResources.lunIgroupType, filerAddressHostnameLunPath, lun73.MultiprotocolType, tmpIgroupInfo.InitiatorGroupName, tmpIgroupInfo.InitiatorGroupOsType));
                    lunIgroupTypeMap = lunIgroupTypesBuilder.ToString();
                }
                else
                {
                    lunIgroupTypeMap = string.Format(MonitoringLibraryResources.lunIgroupType, filerAddressHostnameLunPath, lun73.MultiprotocolType, "-", "-");
                }

                //assume 1 igroup is related to lun
                if (igroupInfo == null)
                {
                    return MonitoringStatus.UNKNOWN;
                }

                //Check configuration of lun type and igroup type
                //Hyper_V
                if (lun73.MultiprotocolType.Equals("hyper_v") && igroupInfo.InitiatorGroupOsType.Equals("hyper_v"))
                {
                    // Only a hyper_v LUN in a hyper_v igroup is OK here.
                    return MonitoringStatus.OK;
                }

                //Windows, Windows GPT for windows_gpt
                if (lun73.MultiprotocolType.Equals("hyper_v")
                      || lun73.MultiprotocolType.Equals("windows") || lun73.MultiprotocolType.Equals("windows_gpt") || lun73.MultiprotocolType.Equals("windows_2008"))
                {
                    // Any other mix of a LUN type among hyper_v, windows, windows_gpt and
                    // windows_2008 with an igroup of hyper_v or windows is WARNING, e.g. a windows
                    // LUN in a windows igroup, which CheckLunIgroupType grades OK.
                    if (igroupInfo.InitiatorGroupOsType.Equals("hyper_v")
                          || igroupInfo.InitiatorGroupOsType.Equals("windows"))
                    {
                        return MonitoringStatus.WARNING;
                    }
                }

                // Remaining pairings, such as a windows_2008 LUN with an igroup of another OS
                // type, are CRITICAL.
                return MonitoringStatus.CRITICAL;
            }

            // Unmapped LUN or null Mapped flag.
            return MonitoringStatus.UNKNOWN;
        }

        /// <summary>
        /// Walks WMI associations on the given computer from a physical disk to its partitions, and
        /// from each partition to its logical disks, returning the logical disk objects in the
        /// order found.
        /// </summary>
        private List<ManagementObject> GetLogicalDisks(string galdalorWinDiskId, string fullComputerName)
        {
            ManagementScope scope = new ManagementScope(@"\\" + fullComputerName + @"\root\cimv2");

            //search all partitions on Win32_DiskDrive
            string escapedDiskId = (galdalorWinDiskId ?? string.Empty).Replace("'", "\\'");
            // The disk id sits inside single quotes of a WQL object path, so single quotes in it
            // are escaped with a backslash; a null id becomes an empty string.
            string partitionQueryText = "ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + escapedDiskId + "'} " +
                                        "WHERE AssocClass = Win32_DiskDriveToDiskPartition";
            ManagementObjectSearcher partitionSearcher =
                new ManagementObjectSearcher(scope, new ObjectQuery(partitionQueryText));
            // Get runs the query and connects the scope on first use, so an unreachable host or an
            // access error surfaces here as an exception to the caller.
            ManagementObjectCollection partitionCollection = partitionSearcher.Get();
            List<ManagementObject> logicalDiskObjectList = new List<ManagementObject>();

            //search the logicaldisks in the Win32_DiskPartition.
            foreach (ManagementObject partition in partitionCollection)
            {
                // Each partition's own DeviceID keys a second association query for the logical
                // disks on it.
                string logicalDiskQueryText = "ASSOCIATORS OF {Win32_DiskPartition.DeviceID='" + partition["DeviceID"] + "'} " +
                                              "WHERE AssocClass = Win32_LogicalDiskToPartition";
                ManagementObjectSearcher logicalDiskSearcher = new ManagementObjectSearcher(scope, new ObjectQuery(logicalDiskQueryText));
                foreach (ManagementObject logicalDisk in logicalDiskSearcher.Get())
                {
                    // A disk with several partitions contributes all their logical disks; a disk
                    // with no partitions yields an empty list.
                    logicalDiskObjectList.Add(logicalDisk);
                }
            }
            return logicalDiskObjectList;
        }
        /// <summary>
        /// The '.' computer name makes the scope path point at the local machine.
        /// </summary>
        private List<ManagementObject> GetLogicalDisksLocally(string galdalorWinDiskId)
        {
            return GetLogicalDisks(galdalorWinDiskId, ".");
        }

        #endregion
        /// <summary>
        /// Writes one PRO tip event per virtual machine, grading how full the Windows volumes on
        /// its LUNs are. Returns false only when the management group cannot be reached; once the
        /// loop ends it returns true, even when every LUN was unknown, because per-LUN failures are
        /// logged at debug level and counted as unknown.
        /// </summary>
        public bool LogLunUsedSpaceProtip(string managementServerName, int warningThreshold, int criticalThreshold)
        {
            log.Info("LogLunUsedSpaceProtip: " + managementServerName);
            ManagementGroup mg = null;
            try
            {
                mg = Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format(MonitoringLibraryResources.failedConnectToManagementGroup, managementServerName), ex);
                return false;
            }

            // Runs before the loop because every machine ends with an eventLog.WriteEntry call.
            InitEventLog();
            // These filer caches live for this call only: a reachable address keeps its connection
            // for later LUNs and machines, and a failed address is recorded so it is not tried
            // again.
            Dictionary<string, NaFiler> ontapiAvailableDict = new Dictionary<string, NaFiler>();
            List<string> ontapiUnavailableList = new List<string>();
            // LUN details keyed by address,name,path, so a LUN seen by several machines is fetched
            // from the controller once.
            Dictionary<string, GaldaLor.Ontapi.Filer.Lun.LunInfo> lunList = new Dictionary<string, GaldaLor.Ontapi.Filer.Lun.LunInfo>();
            // Each machine that completes the loop gets exactly one event, including machines with
            // no storage objects, which get the OK message.
            List<PROVirtualMachinePublic> proVMList = PROVirtualMachinePublic.GetGeneratedObjects(mg);

            foreach (PROVirtualMachinePublic vm in proVMList)
            {
                // Sets rather than lists, so a LUN reported twice for one machine appears once in
                // its message; they are recreated for each machine.
                HashSet<string> vmLunsHealthyList = new HashSet<string>();
                HashSet<string> vmLunsWarningList = new HashSet<string>();
                HashSet<string> vmLunsErrorList = new HashSet<string>();
                HashSet<string> vmLunsUnknownList = new HashSet<string>();

                string vmGuid = vm.MC_VmGuid;
                string vmName = vm.MC_VmName;
                string vmFQDN = vm.MC_VmFqdn;
                string hostFQDN = vm.MC_HostFqdn;

                // Selects only this machine's storage objects: the GUID is quoted in the criteria
                // text with embedded single quotes doubled, and a null GUID becomes an empty
                // string.
                MonitoringObjectCriteria moc = new MonitoringObjectCriteria("VmGuid = '" + (vmGuid ?? string.Empty).Replace("'", "''") + "'", PROHyperVVirtualMachineStorage.GetMonitoringClass(mg));
                List<PROHyperVVirtualMachineStorage> lunDiscoveryList = PROHyperVVirtualMachineStorage.GetGeneratedObjects(mg, moc);
                foreach (PROHyperVVirtualMachineStorage lunDiscovery in lunDiscoveryList)
                {
                    string winDiskName = lunDiscovery.MC_WinDiskName;
                    string filerAddress = lunDiscovery.MC_ControllerAddress;
                    string filerName = lunDiscovery.MC_ControllerName;
                    string controllerVolumeName = lunDiscovery.MC_ControllerVolumeName;

                    //address,name,path, used as key of lunList
                    string controllerLunPath = lunDiscovery.MC_ControllerLunPath;
                    // Key and message text for the LUN, e.g. addr,filer1,/vol/vmvol/lun0; built
                    // before the checks so that it can name the LUN in the unknown list.
                    string filerAddressHostnameLunPath = filerAddress + "," + filerName + "," + controllerLunPath;
                    // Objects missing the controller name, address or volume name are skipped
                    // entirely and appear in no list; a missing LUN path is not checked here.
                    if (string.IsNullOrEmpty(filerName) || string.IsNullOrEmpty(filerAddress) || string.IsNullOrEmpty(controllerVolumeName))
                    {
                        log.Debug(MonitoringLibraryResources.noFilerOrIPOrVolumeName);
                        continue;
                    }

                    NaFiler filer = null;
                    //bypass ontapi unavailable filer
                    if (!ontapiUnavailableList.Contains(filerAddress))
                    {
                        // The first time an address is seen it is connected once; a null
                        // connection sends the address to the unavailable list.
                        if (!ontapiAvailableDict.TryGetValue(filerAddress, out filer))
                        {
                            filer = Utils.ConnectToFiler(filerAddress, mg);
                            if (filer == null)
                            {
                                log.Debug(string.Format(MonitoringLibraryResources.unavailableFiler,filerAddress));
                                ontapiUnavailableList.Add(filerAddress);
                            }
                            else
                            {
                                ontapiAvailableDict.Add(filerAddress, filer);
                            }
                        }
                    }

                    // Unreachable controller, now or earlier in this call: the LUN counts as
                    // unknown.
                    if (filer == null)
                    {
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableLUN,filerAddressHostnameLunPath));
                        vmLunsUnknownList.Add(filerAddressHostnameLunPath);
                        continue;
                    }

                    //using cached result when found lun in the working lun list
                    GaldaLor.Ontapi.Filer.Lun.LunInfo lun = null;
                    // The cache is filled only when the path returns exactly one LUN; zero or
                    // several leave lun null, and since nothing is cached the controller is asked
                    // again the next time that key appears.
                    if (!lunList.TryGetValue(filerAddressHostnameLunPath, out lun))
                    {
                        GaldaLor.Ontapi.Filer.Lun.LunInfo[] tmplunInfoList = null;
                        //if the lun is not in the cached list, then fetch it from the filer
                        try
                        {
                            tmplunInfoList = ZAPIUtils.GetLUNList(filer, controllerLunPath);
                        }
                        catch (Exception e)
                        {
                            log.Debug(e.Message, e);
                            // A failed fetch is treated like an empty result, so it ends in the
                            // unknown list below.
                            tmplunInfoList = new GaldaLor.Ontapi.Filer.Lun.LunInfo[0];
                        }
                        if (tmplunInfoList.Length == 1)
                        {
                            lunList.Add(filerAddressHostnameLunPath, tmplunInfoList[0]);
                            lun = tmplunInfoList[0];
                        }
                    }

                    if (lun == null)
                    {
                        log.Debug(string.Format(MonitoringLibraryResources.unavailableLUN,filerAddressHostnameLunPath));
                        vmLunsUnknownList.Add(filerAddressHostnameLunPath);
                        continue;
                    }

                    MonitoringStatus status = MonitoringStatus.UNKNOWN;
                    try
                    {
                        // Volume usage is read through WMI on the machine named by the host FQDN,
                        // not on the VM; any WMI or conversion error leaves status UNKNOWN.
                        List<ManagementObject> logicalDiskObjectList = GetLogicalDisks(winDiskName, vm.MC_HostFqdn);
                        status = CheckLunUsedSpace(logicalDiskObjectList, warningThreshold, criticalThreshold);
                    }
                    catch (Exception e)
                    {
                        // status stays UNKNOWN
                        log.Debug(e.Message, e);
                    }
                    // Each LUN lands in exactly one of the four sets for this machine.
                    switch (status)
                    {
                        case MonitoringStatus.OK:
                            vmLunsHealthyList.Add(filerAddressHostnameLunPath);
                            break;
                        case MonitoringStatus.WARNING:
                            vmLunsWarningList.Add(filerAddressHostnameLunPath);
                            break;
                        case MonitoringStatus.CRITICAL:
                            vmLunsErrorList.Add(filerAddressHostnameLunPath);
                            break;
                        default:
                            vmLunsUnknownList.Add(filerAddressHostnameLunPath);
                            break;
                    }
                }

                //Generate event
                StringBuilder eventMessage = new StringBuilder();
                // Starts at Information and is raised through WorstOf per section; sections are
                // written critical, warning, unknown, each followed by two separators.
                EventLogEntryType eventLogEntryType = EventLogEntryType.Information;

                if (vmLunsErrorList.Count > 0)
                {
                    // The threshold is rendered by string concatenation, e.g. 90 becomes 90%, and
                    // LUN keys are joined by '; '.
                    eventMessage.Append(string.Format(MonitoringLibraryResources.vmLunSpaceCriticalArg, "" + criticalThreshold + "%", String.Join("; ", vmLunsErrorList.ToArray())));
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventLogEntryType = WorstOf(eventLogEntryType, System.Diagnostics.EventLogEntryType.Error);
                }

                if (vmLunsWarningList.Count > 0)
                {
                    eventMessage.Append(string.Format(MonitoringLibraryResources.vmLunSpaceWarningArg, "" + warningThreshold + "%", String.Join("; ", vmLunsWarningList.ToArray())));
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventLogEntryType = WorstOf(eventLogEntryType, System.Diagnostics.EventLogEntryType.Warning);
                }

                if (vmLunsUnknownList.Count > 0)
                {
                    eventMessage.Append(string.Format(MonitoringLibraryResources.vmLunUnknownArg, String.Join("; ", vmLunsUnknownList.ToArray())));
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    // Unknown LUNs are combined with Information only, so by themselves they never
                    // make the entry a warning or an error.
                    eventLogEntryType = WorstOf(eventLogEntryType, System.Diagnostics.EventLogEntryType.Information);
                }

                // Only when all three problem sets are empty; healthy LUNs are never listed by
                // name.
                if (vmLunsErrorList.Count == 0 && vmLunsWarningList.Count == 0 && vmLunsUnknownList.Count == 0)
                {
                    eventMessage.Append(MonitoringLibraryResources.vmLunSpaceOK);
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventLogEntryType = EventLogEntryType.Information;
                }

                //add at the end
                if (vmLunsErrorList.Count > 0 || vmLunsWarningList.Count > 0)
                {
                    // The PRO tip advice text follows only critical or warning findings.
                    eventMessage.Append(MonitoringLibraryResources.vmLunSpacePROText);
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                }

                GaldaLor.OM.Library.EventLog.Events.ProStatusEventID proEvent;
                // Event id from the final entry type: Error gives CRITICAL, Warning gives WARNING,
                // anything else gives UNKNOWN if any LUN was unknown, else OK. Example: one
                // healthy and one unknown LUN stay Information but get the UNKNOWN id.
                switch (eventLogEntryType)
                {
                    case EventLogEntryType.Error:
                        proEvent = GaldaLor.OM.Library.EventLog.Events.ProStatusEventID.VM_LUNS_USED_SPACE_PROTIP_CRITICAL;
                        break;
                    case EventLogEntryType.Warning:
                        proEvent = GaldaLor.OM.Library.EventLog.Events.ProStatusEventID.VM_LUNS_USED_SPACE_PROTIP_WARNING;
                        break;
                    default:
                        proEvent = vmLunsUnknownList.Count > 0 ? GaldaLor.OM.Library.EventLog.Events.ProStatusEventID.VM_LUNS_USED_SPACE_PROTIP_UNKNOWN : GaldaLor.OM.Library.EventLog.Events.ProStatusEventID.VM_LUNS_USED_SPACE_PROTIP_OK;
                        break;
                }

                // Machine identity lines, each ending in a single separator.
                eventMessage.Append(string.Format(MonitoringLibraryResources.vmNameArg, vmName));
                eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                eventMessage.Append(string.Format(MonitoringLibraryResources.vmGuidArg, vmGuid));
                eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                eventMessage.Append(string.Format(MonitoringLibraryResources.vmFqdnArg, vmFQDN));
                eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                eventMessage.Append(string.Format(MonitoringLibraryResources.vmHostArg, hostFQDN));
                eventMessage.Append(SCOMMonitoringClass.eventSeparator);

                //output the luns with error
                eventMessage.Append(MonitoringLibraryResources.proTipLunSpaceUsedThresholdExceeded);
                eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                // Critical LUNs are listed again after the storage label, joined by ';' without a
                // space.
                if (vmLunsErrorList.Count > 0)
                {
                    eventMessage.Append(MonitoringLibraryResources.vmStorage);
                    eventMessage.Append(" ");
                    eventMessage.Append(string.Join(";", vmLunsErrorList.ToArray()));
                    eventMessage.Append(SCOMMonitoringClass.eventSeparator);
                }

                // The id comes from Events.ProStatusEventID rather than AppWatchProEvent; the
                // category is SCVMM_PRO, 30, cast to short.
                eventLog.WriteEntry(eventMessage.ToString(), eventLogEntryType, (int)proEvent, (short)AppWatchEventCategory.SCVMM_PRO);
            }

            return true;
        }

        /// <summary>
        /// Grades a disk's volumes as one: sizes and free space are summed before the percentage is
        /// taken. Example: volumes of 100 and 50 units with 10 and 40 free give size 150, free 50,
        /// used (1 - 50/150) x 100 = 66.67%.
        /// </summary>
        private MonitoringStatus CheckLunUsedSpace(List<ManagementObject> logicalDisks, int warningThreshold, int criticalThreshold)
        {
            ulong logicalDiskSize = 0;
            ulong logicalDiskFreeSpace = 0;
            foreach (ManagementObject logicalDisk in logicalDisks)
            {
                // Property names come from the resources; a null property value converts to 0, and
                // a value that does not fit a ulong throws to the caller.
                logicalDiskSize += Convert.ToUInt64(logicalDisk[MonitoringLibraryResources.logicalDiskSize]);
                logicalDiskFreeSpace += Convert.ToUInt64(logicalDisk[MonitoringLibraryResources.logicalDiskFreeSpace]);
            }

            decimal pctUsedSpace = 0;
            decimal percentUsedSpaceTmp = 0;
            // No logical disks, or a total size of zero, leave the percentage at 0, which grades
            // OK for any non-negative thresholds.
            if (logicalDiskSize != 0)
            {
                // Decimal.Divide gives the free fraction; subtracting it from 1 and scaling by 100
                // gives percent used, e.g. 15 free of 100 is 85.
                pctUsedSpace = Decimal.Divide(logicalDiskFreeSpace, logicalDiskSize);
                percentUsedSpaceTmp = (1 - pctUsedSpace) * 100;
            }

            // Negative only when the reported free space exceeds the size.
            if (percentUsedSpaceTmp < 0)
                return MonitoringStatus.UNKNOWN;

            //The warning needs to be before critical
            if (criticalThreshold >= warningThreshold)
            {
                // When critical is at least warning, critical is checked first and both tests are
                // strict: warning 80 and critical 90 give CRITICAL at 95, WARNING at 85 and at
                // exactly 90, OK at 80. Equal thresholds also take this branch. When warning is
                // larger, the branch below tests warning first, so warning 90 and critical 80 give
                // WARNING at 95 and CRITICAL at 85, unlike the SnapMirror lag grading, which marks
                // the larger threshold as the error.
                if (percentUsedSpaceTmp > criticalThreshold) return MonitoringStatus.CRITICAL;
                else if (percentUsedSpaceTmp > warningThreshold) return MonitoringStatus.WARNING;
                else return MonitoringStatus.OK;
            }

            //and critcal needs to be before warning
            if (percentUsedSpaceTmp > warningThreshold) return MonitoringStatus.WARNING;
            else if (percentUsedSpaceTmp > criticalThreshold) return MonitoringStatus.CRITICAL;
            else return MonitoringStatus.OK;
        }
    }
}
