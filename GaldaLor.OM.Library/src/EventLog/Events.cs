/*
 * Manages the AppWatch Windows event log. One helper deletes that log. A factory registers the
 * source if it is missing and returns an EventLog capped in size that overwrites old entries. A
 * severity combiner and numeric category and event id enums complete the set, and writers pass
 * those numbers with each entry. A failure to open the log is reported through the log4net logger
 * instead of being thrown, so the caller gets null. In most groups of ids the last digit marks OK
 * (0), warning (1), critical or error (2) and unknown or missing (3).
 */
using log4net;
using System;
using System.Diagnostics;
using System.Reflection;

namespace GaldaLor.OM.Library.EventLog
{
    public static class Events
    {
        /// <summary>
        /// The logger is named after the declaring type, found by reflection. A method that
        /// declares a local variable called log must reach this field as Events.log.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Deletes any existing applwatch logs, enabling us to start with a clean sheet
        /// </summary>
        public static void CleanEventLogs()
        {
            // Enumerates every log on the local machine and deletes only the one whose name is
            // exactly AppWatch. String.Equals here is ordinal and case-sensitive, so a name that
            // differs only in case is left in place.
            System.Diagnostics.EventLog[] logs = System.Diagnostics.EventLog.GetEventLogs();
            // Inside this loop the loop variable hides the static logger field.
            foreach (System.Diagnostics.EventLog log in logs)
            {
                if (log.Log.Equals("AppWatch"))
                {
                    System.Diagnostics.EventLog.Delete(log.Log);
                }
            }
        }

        /// <summary>
        /// Two spaces followed by Environment.NewLine, which is \r\n on Windows. The field is
        /// public and not readonly, so any assignment changes it for every caller.
        /// </summary>
        public static string EventSeparator = "  " + Environment.NewLine;

        /// <summary>
        /// Helper method to get a EventLog instance the the appropriate settings for our management pack
        /// </summary>
        /// <returns>an initialised EventLogger for our MP</returns>
        public static System.Diagnostics.EventLog GetEventLog()
        {
            // Stays null if any of the calls below throws, so callers must check the result before
            // writing to it.
            System.Diagnostics.EventLog log = null;
            try
            {
                // Runs before the EventLog below is constructed because that instance writes under
                // this source. The source is created inside the AppWatch log only when it does not
                // already exist.
                if (!System.Diagnostics.EventLog.SourceExists("DataONTAP ApplianceWatch MP"))
                {
                    System.Diagnostics.EventLog.CreateEventSource("DataONTAP ApplianceWatch MP", "AppWatch");
                }

                // The machine name "." means the local computer.
                log = new System.Diagnostics.EventLog("AppWatch", ".", "DataONTAP ApplianceWatch MP");
                // 65536 KB caps the log at 64 MB.
                log.MaximumKilobytes = 65536;

                // Under OverwriteAsNeeded, new entries replace the oldest ones once the 64 MB cap
                // is reached. The 7 goes in as the retention-days argument.
                log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 7);
            }
            catch (Exception ex)
            {
                // Written as Events.log because the local variable log hides the static field in
                // this method. The exception is logged and not rethrown, so the method still
                // returns null.
                Events.log.Error("Failed to init AppWatch log", ex);
            }
            return log;
        }

        /// <summary>
        /// Error wins over Warning, and Warning wins over everything else. The result does not
        /// depend on argument order. Any other entry type, such as SuccessAudit or FailureAudit,
        /// falls through to Information. For example, WorstOf(Information, Warning) gives Warning,
        /// and WorstOf(FailureAudit, SuccessAudit) gives Information.
        /// </summary>
        public static EventLogEntryType WorstOf(EventLogEntryType sev1, EventLogEntryType sev2)
        {
            return (sev1 == EventLogEntryType.Error || sev2 == EventLogEntryType.Error) ? EventLogEntryType.Error :
                   (sev1 == EventLogEntryType.Warning || sev2 == EventLogEntryType.Warning) ? EventLogEntryType.Warning :
                              EventLogEntryType.Information;
        }

        /// <summary>
        /// Backed by short so a value can be cast straight to the short category argument of
        /// EventLog.WriteEntry. Each category number times 1000 is the base of its matching id
        /// enum. For example, VOLUME = 4 pairs with VolumeEventID at 4000 to 4043, and SNAPMIRROR =
        /// 11 pairs with SnapMirrorEventID at 11000.
        /// </summary>
        public enum EventCategory : short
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
            SNAPMIRROR = 11,
            TRAP = 20,
            SCVMM_PRO = 30
        };

        /// <summary>
        /// The cluster block adds an unknown id at 1013. The connection, add, credentials and
        /// network-device ids use the tens digit to pick the block, and their last digit does not
        /// encode a severity.
        /// </summary>
        public enum FilerEventID
        {
            FILER_GLOBAL_OK = 1000,
            FILER_GLOBAL_WARNING = 1001,
            FILER_GLOBAL_CRITICAL = 1002,
            FILER_CLUSTER_OK = 1010,
            FILER_CLUSTER_WARNING = 1011,
            FILER_CLUSTER_CRITICAL = 1012,
            FILER_CLUSTER_UNKNOWN = 1013,
            FILER_CONNECTION_HTTPS = 1020,
            FILER_CONNECTION_HTTP = 1021,
            FILER_CONNECTION_FAILED = 1022,
            FILER_ADD_OK = 1030,
            FILER_CREDENTIALS_OK = 1040,
            RECENT_NETWORK_DEVICE = 1050
        }

        public enum AggregateEventID
        {
            AGGREGATE_SPACE_UTILIZATION_OK = 3000,
            AGGREGATE_SPACE_UTILIZATION_WARNING = 3001,
            AGGREGATE_SPACE_UTILIZATION_CRITICAL = 3002,
            AGGREGATE_SPACE_UTILIZATION_UNKNOWN = 3003,
            AGGREGATE_STATE_OK = 3010,
            AGGREGATE_STATE_WARNING = 3011,
            AGGREGATE_STATE_CRITICAL = 3012
        }

        public enum VolumeEventID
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
            /// <summary>
            /// Uses the name ERROR but takes the same slot 2 that other groups give to CRITICAL.
            /// </summary>
            VOLUME_SNAPMIRROR_ERROR = 4042,
            VOLUME_SNAPMIRROR_UNKNOWN = 4043
        }

        public enum QtreeEventID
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

        public enum LunEventID
        {
            LUN_SPACE_UTILIZATION_OK = 6000,
            LUN_SPACE_UTILIZATION_WARNING = 6001,
            LUN_SPACE_UTILIZATION_CRITICAL = 6002,
            LUN_STATE_OK = 6010,
            LUN_STATE_WARNING = 6011,
            LUN_STATE_CRITICAL = 6012
        }

        public enum ShelfEventID
        {
            SHELF_STATE_OK = 7000,
            SHELF_STATE_WARNING = 7001,
            SHELF_STATE_CRITICAL = 7002
        }

        public enum DiskEventID
        {
            DISK_STATE_OK = 8000,
            DISK_STATE_WARNING = 8001,
            DISK_STATE_CRITICAL = 8002
        }

        public enum FanEventID
        {
            FAN_STATE_OK = 9000,
            FAN_STATE_WARNING = 9001,
            FAN_STATE_CRITICAL = 9002,
            /// <summary>
            /// Slot 3 means missing here rather than unknown, and the same holds for power
            /// supplies.
            /// </summary>
            FAN_STATE_MISSING = 9003
        }

        public enum PowerSupplyEventID
        {
            PS_STATE_OK = 10000,
            PS_STATE_WARNING = 10001,
            PS_STATE_CRITICAL = 10002,
            PS_STATE_MISSING = 10003
        }

        /// <summary>
        /// Ids ending in 0 to 3 each have a second alias name. Enum.ToString and Enum.GetName may
        /// return either name for an aliased value, so compare these ids by number, not by name.
        /// </summary>
        public enum SnapMirrorEventID
        {
            SM_OK = 11000,
            SM_WARNING = 11001,
            SM_CRITICAL = 11002,
            SM_UNKNOWN = 11003,
            // The same ids under the names the SnapMirror collector (GaldaLor.OM.Server) writes them with.
            SnapMirrorInfoMessage = SM_OK,
            SnapMirrorWarningMessage = SM_WARNING,
            SnapMirrorCriticalMessage = SM_CRITICAL,
            SnapMirrorStateUnknown = SM_UNKNOWN,
        }

        /// <summary>
        /// The ids run contiguously from 20000 to 20008 under TRAP = 20. Unlike the other groups,
        /// the last digit counts up through the levels and does not follow the 0 to 3 pattern.
        /// </summary>
        public enum TrapEventID
        {
            UNKNOWN = 20000,
            EMERGENCY = 20001,
            ALERT = 20002,
            CRITICAL = 20003,
            ERROR = 20004,
            WARNING = 20005,
            NOTIFICATION = 20006,
            INFORMATION = 20007,
            DEBUG = 20008,
        }

        /// <summary>
        /// These ids do not follow the category-times-1000 scheme, and SCVMM_PRO = 30 has no block
        /// at 30000. Each check takes a tens block in the 300s or 600s. Some blocks skip slot 2 and
        /// go straight from warning (1) to unknown (3).
        /// </summary>
        public enum ProStatusEventID
        {
            VM_VOLUMES_DEDUPE_LICENSED_NOT_USED_PROTIP_OK = 310,
            VM_VOLUMES_DEDUPE_LICENSED_NOT_USED_PROTIP_WARNING = 311,

            VM_VOLUMES_DEDUPE_NOT_LICENSED_PROTIP_OK = 320,
            VM_VOLUMES_DEDUPE_NOT_LICENSED_PROTIP_WARNING = 321,

            VM_VOLUMES_ONLINE_PROTIP_OK = 330,
            VM_VOLUMES_ONLINE_PROTIP_WARNING = 331,
            VM_VOLUMES_ONLINE_PROTIP_UNKNOWN = 333,

            VM_LUNS_ONLINE_PROTIP_OK = 340,
            VM_LUNS_ONLINE_PROTIP_WARNING = 341,
            VM_LUNS_ONLINE_PROTIP_UNKNOWN = 343,

            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_OK = 350,
            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_WARNING = 351,
            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_CRITICAL = 352,
            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_UNKNOWN = 353,

            VM_USED_SPACE_RATE_PROTIP_OK = 370,
            VM_USED_SPACE_RATE_PROTIP_WARNING = 371,
            VM_USED_SPACE_RATE_PROTIP_CRITICAL = 372,
            VM_USED_SPACE_RATE_PROTIP_UNKNOWN = 373,

            VM_VOLUMES_AUTOSIZE_PROTIP_OK = 380,
            VM_VOLUMES_AUTOSIZE_PROTIP_WARNING = 381,
            VM_VOLUMES_AUTOSIZE_PROTIP_UNKNOWN = 383,

            VM_LUNS_IGROUP_TYPE_PROTIP_OK = 390,
            VM_LUNS_IGROUP_TYPE_PROTIP_WARNING = 391,
            VM_LUNS_IGROUP_TYPE_PROTIP_CRITICAL = 392,
            VM_LUNS_IGROUP_TYPE_PROTIP_UNKNOWN = 393,

            VM_LUNS_USED_SPACE_PROTIP_OK = 600,
            VM_LUNS_USED_SPACE_PROTIP_WARNING = 601,
            VM_LUNS_USED_SPACE_PROTIP_CRITICAL = 602,
            VM_LUNS_USED_SPACE_PROTIP_UNKNOWN = 603,

            VM_LUNS_REPLICATION_PROTIP_REPLICATION_OK = 610,
            VM_LUNS_REPLICATION_PROTIP_REPLICATION_WARNING = 611,
            VM_LUNS_REPLICATION_PROTIP_REPLICATION_CRITICAL = 612,
            /// <summary>
            /// Sits at 622, outside the 610 block of the other replication ids.
            /// </summary>
            VM_LUNS_REPLICATION_PROTIP_NOREPLICATION = 622,

            VM_LUNS_SPACE_RESERVATION_OK = 630,
            VM_LUNS_SPACE_RESERVATION_WARNING = 631,
            VM_LUNS_SPACE_RESERVATION_UNKNOWN = 633,

            VM_SNAPSHOT_AUTO_DELETE_OK = 640,
            VM_SNAPSHOT_AUTO_DELETE_WARNING = 641,
            VM_SNAPSHOT_AUTO_DELETE_UNKNOWN = 643,

            // The same ids under the names the monitoring library (GaldaLor.OM.Server.Monitoring) writes them with.
            PRO_STATUS_VM_SPACE_RATE_OK = VM_USED_SPACE_RATE_PROTIP_OK,
            PRO_STATUS_VM_SPACE_RATE_EXCEEDED_WARNING = VM_USED_SPACE_RATE_PROTIP_WARNING,
            PRO_STATUS_VM_SPACE_RATE_EXCEEDED_CRITICAL = VM_USED_SPACE_RATE_PROTIP_CRITICAL,
            PRO_STATUS_VM_SPACE_RATE_UNKNOWN = VM_USED_SPACE_RATE_PROTIP_UNKNOWN,
            PRO_STATUS_VM_THIN_PROVISIONING_OK = VM_VOLUMES_AUTOSIZE_PROTIP_OK,
            PRO_STATUS_VM_THIN_PROVISIONING_MISCONFIG = VM_VOLUMES_AUTOSIZE_PROTIP_WARNING,
            PRO_STATUS_VM_THIN_PROVISIONING_UNKNOWN = VM_VOLUMES_AUTOSIZE_PROTIP_UNKNOWN,
            VmLunIgroupTypeProTipPass = VM_LUNS_IGROUP_TYPE_PROTIP_OK,
            VmLunIgroupTypeProTipWarning = VM_LUNS_IGROUP_TYPE_PROTIP_WARNING,
            VmLunIgroupTypeProTipCritical = VM_LUNS_IGROUP_TYPE_PROTIP_CRITICAL,
            VmLunIgroupTypeProTipDataNotFound = VM_LUNS_IGROUP_TYPE_PROTIP_UNKNOWN,
            VMLunReplicationStatus = VM_LUNS_REPLICATION_PROTIP_REPLICATION_OK,
            VMLunReplicationStatusReplicationProtectionWarning = VM_LUNS_REPLICATION_PROTIP_REPLICATION_WARNING,
            VMLunReplicationStatusReplicationProtectionCriticalWarning = VM_LUNS_REPLICATION_PROTIP_REPLICATION_CRITICAL,
            VMLunReplicationStatusNoReplicationFound = VM_LUNS_REPLICATION_PROTIP_NOREPLICATION,
            LunSpaceReservationProTipOk = VM_LUNS_SPACE_RESERVATION_OK,
            LunSpaceReservationProTipWarning = VM_LUNS_SPACE_RESERVATION_WARNING,
            LunSpaceReservationProTipUnknown = VM_LUNS_SPACE_RESERVATION_UNKNOWN,
            PRO_STATUS_VM_SNAPSHOT_AUTODELETE_OK = VM_SNAPSHOT_AUTO_DELETE_OK,
            PRO_STATUS_VM_SNAPSHOT_AUTODELETE_MISCONFIG = VM_SNAPSHOT_AUTO_DELETE_WARNING,
            PRO_STATUS_VM_SNAPSHOT_AUTODELETE_UNKNOWN = VM_SNAPSHOT_AUTO_DELETE_UNKNOWN
        }

        /// <summary>
        /// Each implement id ends in 9 inside the tens block of its status id. For example, 319
        /// pairs with the 310 to 311 dedupe block, and 649 pairs with the 640 to 643 auto-delete
        /// block. VM_REPLICATION_PROTIP_IMPLEMENT = 619 pairs with the 610 replication block.
        /// </summary>
        public enum ProImplementEventID
        {
            VM_VOLUMES_DEDUPE_LICENSED_NOT_USED_PROTIP_IMPLEMENT = 319,
            VM_VOLUMES_OFFLINE_PROTIP_IMPLEMENT = 339,
            VM_LUNS_OFFLINE_PROTIP_IMPLEMENT = 349,
            VM_VOLUMES_USED_SPACE_FOR_GROW_PROTIP_IMPLEMENT = 359,
            VM_VOLUMES_AUTOSIZE_PROTIP_IMPLEMENT = 389,

            VM_REPLICATION_PROTIP_IMPLEMENT = 619,
            VM_LUNS_SPACE_RESERVATION_IMPLEMENT = 639,
            VM_SNAPSHOT_AUTO_DELETE_IMPLEMENT = 649
        }

        /// <summary>
        /// Values 1 to 3 also appear in EventCategory. Keep the two enums apart because neither
        /// defines any conversion between them.
        /// </summary>
        public enum CodeEventID
        {
            AVAILABILITY = 1,
            CONFIGURATION = 2,
            PERFORMANCE = 3
        }
    }
}
