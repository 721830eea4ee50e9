/*
 * Holds shared configuration names and defaults as public static fields. SMConfigData supplies the
 * key strings under which settings are named, plus a cluster flag. ScConfigValues supplies
 * starting values for the retry, sleep, restore-check and snapshot-count settings. Four
 * ScConfigValues fields carry exactly the same names as the key strings they pair with.
 */
using System;

namespace GaldaLor.SystemCenter
{
    public class SMConfigData
    {
        // keynames must match self-service keynames
        public static Boolean bClusterSystem = false;
        public static string KEY_NOTIFY_AUTO = "NotifyAuto";
        public static string KEY_NOTIFY_SMTPSERVER = "NotifySctpServer";
        public static string KEY_NOTIFY_FROM = "NotifyFrom";
        public static string KEY_NOTIFY_TO = "NotifyTo";
        public static string KEY_NOTIFY_CC = "NotifyCc";
        public static string KEY_NOTIFY_BCC = "NotifyBcc";
        public static string KEY_NOTIFY_SUBJECT = "NotifySubject";

        public static string KEY_NOTIFY_LONG = "NotifyLong";
        public static string KEY_NOTIFY_FAILED = "NotifyFailed";
        public static string KEY_NOTIFY_ATTACH = "NotifyAttach";

        public static string KEY_NOTIFY_ASUP_KEY = "EnableAutoSupport";
        public static string KEY_NOTIFY_ASUP_ON_FAIL_KEY = "EnableAsupOnFail";
        public static string KEY_NOTIFY_ASUP_EMS_KEY = "EnableEMS";
        public static string REPORT_DIRECTORY = "Report Directory";
        public static string SNAPINFO_DIRECTORY = "SnapInfo Directory";
        public static string SNAPINFO_VOLUME = "SnapInfo Volume";

        public static string KEY_CONFIG_RECENTJOBDAYS = "RecentJobDays";
        public static string KEY_CONFIG_REFRESHDURATION = "RefreshDuration";
        public static string KEY_VM_ENUM_RETRY_COUNT = "vm_enum_retry";
        public static string KEY_VSS_RETRY_COUNT = "vss_retry";
        public static string KEY_VSS_RETRY_SLEEP = "vss_retry_sleep";
        public static string KEY_CHECK_SNAPS_FOR_RESTORE = "check_snaps_for_restore";
        public static string KEY_SNAPINF_SNAPSHOT_COUNT = "snapinfo_snaps_count";
    }

   
    public static class ScConfigValues
    {
        /// <summary>
        /// These are plain mutable statics rather than constants, so an assignment anywhere
        /// replaces the default for the whole process.
        /// </summary>
        public static int vm_enum_retry = 3;
        public static int vss_retry = 3;
        public static int vss_retry_sleep = 60;
        public static Boolean check_snaps_for_restore = true;
        public static int snapinfo_snapshot_count = 30;
    }
}
