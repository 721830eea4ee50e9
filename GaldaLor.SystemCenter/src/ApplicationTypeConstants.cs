/*
 * Defines shared type labels as public static string fields, for disks, Hyper-V machines, Exchange
 * instances and storage groups, clusters, hosts, groups, backups, VHDs, jobs, reports and
 * templates. Some are plural container labels such as "All Hosts" and some are single-item labels
 * such as "Host"; some are lowercase.
 */
namespace GaldaLor.SystemCenter
{
    public static class ApplicationTypeConstants
    {
        public static string WindowsDisk = "Windows Disk";
        public static string HYPERV_ROOT = "Hyper-V Virtual Machines";
        public static string HYPERV_VM = "Hyper-V";
        public static string EXCHANGE_ROOT = "Exchange Instances";
        public static string EXCHANGE_STORAGE_GROUP = "Storage Group";
        public static string CLUSTER = "Cluster";
        public static string HOST = "Host";
        public static string HOST_ROOT = "All Hosts";
        public static string PROTECTION_GROUP = "Group";
        public static string BACKUP = "Backup";
        public static string APPLICATION_SMHV = "smhv";
        public static string VHD = "VHD";
        public static string JOB = "job";
        public static string REPORT = "report";
        public static string HYPERV_VM_DELETED = "Hyper-V VM Deleted";
        public static string TEMPLATE = "Template";
    }
}
