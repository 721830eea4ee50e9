/*
 * Collects the library's shared compile-time constants in one class: timeouts and sleep intervals,
 * Windows event log settings, storage type and option strings, state and severity labels,
 * performance key names, display strings for counters and summaries, and lag thresholds. Every
 * member is const, so its value is copied into each calling assembly when that assembly is
 * compiled, and changing a value here means rebuilding the callers as well. The class holds no
 * state and has no methods.
 */
namespace GaldaLor.OM.Library.ConstantValue
{
    /// <summary>
    /// Class for ConstantNames
    /// </summary>
    public class ConstantNames
    {
        /// <summary>
        /// In seconds; a caller needing milliseconds would use 10 * 1000 = 10000.
        /// </summary>
        public const int DiscoverTimeOutSeconds = 10;
        public const string GaldaLorControllerOIDOne = "1.3.6.1.4.1.789.2.1";
        public const string GaldaLorControllerOIDTwo = "1.3.6.1.4.1.789.2.3";
        public const int ControllerMaxUserNameLength = 32;

        //Windows EventLog
        public const string WindowsEventLogSource = "DataONTAP ApplianceWatch MP";
        /// <summary>
        /// Name of the log that receives entries from the source above; on Windows an event source
        /// is registered to a single log, so the two values form a pair.
        /// </summary>
        public const string WindowsEventLogName = "AppWatch";
        public const int WindowsEventLogMaxKB = 65536;									//Size in kilobytes of max event log (64 MB)
        /// <summary>
        /// In days; 7 days is 7 * hoursPerDay = 168 hours, or 7 * MinutesPerDay = 10080 minutes.
        /// </summary>
        public const int WindowsEventLogRetentionDays = 7;								//Period to retain eventlog items (7 days)

        //General Constants
        public const int ONTAP73MajorNumber1 = 1;
        public const int ONTAP73MajorNumber2 = 2;
        public const int ONTAP73MinorNumber1 = 5;
        public const int ONTAP73MinorNumber2 = 9;


        /// <summary>
        /// The LUN type and igroup type share one string here, and again in the plain Windows pair
        /// below, but they remain separate constants.
        /// </summary>
        public const string HypervLUNType = "hyper_v";
        public const string HypervIgroupType = "hyper_v";

        public const string WindowsIgroupType = "windows";
        public const string WindowsLUNType = "windows";
        /// <summary>
        /// The GPT and 2008 variants are extra LUN types with no igroup counterpart in this class.
        /// </summary>
        public const string WindowsGPTLUNType = "windows_gpt";
        public const string Windows2008LUNType = "windows_2008";

        /// <summary>
        /// Both sleeps are in milliseconds: 250 ms allows four iterations per second, while the
        /// 1000 ms counter sample pause is one second.
        /// </summary>
        public const int FilerPerfThreadSleepTimeMilliseconds = 250;
        public const int PerfCounterSampleSleepTimeMilliseconds = 1000;

        //SnapMirror Status Constants
        public const string SM_STATE_UNINIT = "uninitialized";
        /// <summary>
        /// Exact lower-case state strings, including the hyphen in broken-off.
        /// </summary>
        public const string SM_STATE_SNAPMIRRORED = "snapmirrored";
        public const string SM_STATE_BROKEN = "broken-off";
        public const string SM_STATE_QUIESCED = "quiesced";
        public const string SM_STATE_SOURCE = "source";
        public const string SM_STATE_UNKNOWN = "unknown";

        //volume options.
        //Note: All of thes enums must be in lower-case (verified).
        public const string VOL_OPT_GUARANTEE = "guarantee";
        /// <summary>
        /// Allowed values for the guarantee option named above, kept as constants separate from the
        /// option name.
        /// </summary>
        public const string VOL_OPT_GUARANTEE_NONE = "none";
        public const string VOL_OPT_GUARANTEE_FILE = "file";
        public const string VOL_OPT_GUARANTEE_VOLUME = "volume";


        /// <summary>
        /// Option name followed by its two allowed values, the same name-then-values layout as the
        /// guarantee group.
        /// </summary>
        public const string VOL_OPT_TRYFIRST = "try_first";
        public const string VOL_OPT_TRYFIRST_VOLGROW = "volume_grow";
        public const string VOL_OPT_TRYFIRST_SNAPDELETE = "snap_delete";

        //Monitiring constant
        public const string TAB_SPACE = "\t";
        /// <summary>
        /// Severity labels in title case, unlike the lower-case state and option strings above.
        /// </summary>
        public const string EVENT_OK = "OK";
        public const string EVENT_WARNING = "Warning";
        public const string EVENT_CRITICAL = "Critical";
        public const string EVENT_UNKNOWN = "Unknown";

        /// <summary>
        /// minsPerHour * hoursPerDay = 60 * 24 = 1440, the same value as MinutesPerDay further
        /// down.
        /// </summary>
        public const int minsPerHour = 60;
        public const int hoursPerDay = 24;

        public const string LICENSE_ASIS = "a_sis";

        /// <summary>
        /// Four key names: three identify a counter reading by object, counter and instance, and
        /// the fourth carries its value.
        /// </summary>
        public const string PERF_OBJECT_NAME = "ObjectName";
        public const string PERF_COUNTER_NAME = "CounterName";
        public const string PERF_VALUE = "Value";
        public const string PERF_INSTANCE_NAME = "InstanceName";

        // SCOM monitor description strings  used to show the monitor corresponding property values 
        //These values are fetched by Performance monitor (MonitoringService Property Bag)
        public const string aggrStorageUtilization = "Aggregate Used Space (%)";
        public const string volumeStorageUtilization = "Volume Used Space (%)";
        public const string controllerStorageUtilization = "Controller Storage Utilization (%)";
        public const string groupAvgLatency = "Group Average Latency (ms)";
        public const string groupStorageUtilization = "Group Storage Utilization (%)";
        public const string controllerStorageRate = "Storage Rate Of Change On Controller (%)";
        public const string snapMirrorLongestLagCounter = "SnapMirror Longest Lag Time";
        public const string snapMirrorControllerAverageLagCounter = "SnapMirror Average Lag Time Per Controller";

        //These values are populated by javascript formatter for perfmon detail view.
        public const string controller_NFS_Ops = "NFS operations/sec";
        public const string controller_CIFS_Ops = "CIFS operations/sec";
        public const string controller_HTTP_Ops = "HTTP operations/sec";
        public const string controller_FCP_Ops = "FCP operations/sec";
        public const string controller_ISCSI_Ops = "iSCSI operations/sec";
        public const string controller_Read_Ops = "Read operations/sec";
        public const string controller_Write_Ops = "Write operations/sec";
        public const string controller_Total_Ops = "Total operations/sec";
        public const string controller_Network_Data_Sent = "Network data sent (KB/sec)";
        public const string controller_Network_Data_Received = "Network data received (KB/sec)";
        public const string controller_Disk_Data_Read = "Disk data read (KB/sec)";
        public const string controller_Disk_Data_Written = "Disk data written (KB/sec)";
        public const string controller_Read_Latency = "Controller average read latency (ms)";
        public const string controller_Write_Latency = "Controller average write latency (ms)";
        public const string controller_Average_Latency = "Controller average total latency (ms)";
        public const string controller_CPU_Resource_Utilization = "System CPU resource utilization (%)";
        public const string controller_CPU_Average_Utilization = "Average processor utilization (%)";
        public const string controller_CPU_Total_Utilization = "Total processor utilization (%)";

        /// <summary>
        /// Dotted class names, in the same style as the class name strings used by the generated
        /// wrapper classes.
        /// </summary>
        public const string SCOMControllerGroupName = "DataONTAP.Controller.Group";
        public const string SCOMControllerName = "DataONTAP.Controller";

        /// <summary>
        /// Summary display names; the spare-disk and dedup entries reuse a base name with a
        /// qualifier in parentheses.
        /// </summary>
        public const string aggregatesSummaryObjectName = "Aggregates";
        public const string controllersSummaryObjectName = "Controllers";
        public const string dedupVolumesSummaryObjectName = "Volumes (dedup)";
        public const string disksSummaryObjectName = "Disks";
        public const string lunsSummaryObjectName = "LUNs";
        public const string qtreesSummaryObjectName = "Qtrees";
        public const string snapmirrorsSummaryObjectName = "SnapMirrors";
        public const string spareDisksSummaryObjectName = "Disks (spare)";
        public const string volumesSummaryObjectName = "Volumes";

        /// <summary>
        /// 3600 seconds is one hour (60 * 60).
        /// </summary>
        public const int SECONDS_SINCE_LAST_CHECK_NETWORK_DEVICES = 3600;
        public const int MinutesPerDay = 1440;

        // SnapMirror snaplags are compared against these threshold values
        public const int DefaultSMLagWarningTime = 3;  // 3 hrs
        /// <summary>
        /// Both thresholds are in hours, with warning below critical; multiplied by minsPerHour
        /// they are 180 and 360 minutes.
        /// </summary>
        public const int DefaultSMLagCriticalTime = 6; // 6 hrs

        /// <summary>
        /// Both prefixes end with a space, so text appended directly after them stays separated
        /// from the word Release.
        /// </summary>
        public const string GaldaLorRelease = "GaldaLor Release ";
        public const string DataOntapRelease = "Data ONTAP Release ";
    }
}
