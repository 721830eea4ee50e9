/*
 * Reads MetroCluster controller pairs from a SCOM management group, checks each pair's health
 * against its controllers, and records the results as Windows events. InvokeMonitoringMethod is
 * the main entry point: it connects to the management group, builds the pair list with
 * GetMetroClusters, then uses reflection to call the check named by the caller. Each check
 * contacts the two controllers through the ONTAP API, ping or CLI commands and reduces what it
 * finds to a severity and an event ID. It then writes one AppWatch event per pair, or two for the
 * aggregate mirror check. LogMetroClusterMemberTakenOverProTip is a separate entry point that
 * reports, per virtual machine, whether a storage controller behind it is taken over. All checks
 * share the resource manager for message text and the eventLog field, which each check re-creates
 * through InitEventLog before writing.
 */
namespace GaldaLor.OM.Server.MetroCluster.Library {
    using System.Collections.Generic;
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;

    using log4net.Config;

    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Common;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Monitoring;

    using GaldaLor.Ontapi;
    using GaldaLor.Ontapi.Filer;
    using GaldaLor.Ontapi.Filer.Disk;
    using GaldaLor.Ontapi.Filer.Aggr;
    using GaldaLor.Ontapi.Filer.Cf;
    using GaldaLor.Ontapi.Filer.SystemApi;
    using GaldaLor.Ontapi.Filer.Volume;
    using GaldaLor.OM.Server.Utility;

    using log4net;
    using System.Runtime.CompilerServices;

    /// <summary>
    ///  Small class for monitoring a MC.
    /// </summary>
    [ComVisible (true)]
    [Guid ("5E650878-522B-4a47-9157-959F3AED4A3D")]
    public class SCOMMonitoringClass : IGaldaLorSCOMMetroClusterMonitoring
    {
        #region Enums and constants

        /// <summary>
        /// Category numbers passed as the short category argument of EventLog.WriteEntry. The
        /// members are numbered in sequence from FILER = 1 up to POWER_SUPPLY, and the explicit
        /// values restart the count. This class writes only METROCLUSTER (21) for pair checks and
        /// SCVMM_PRO (30) for the virtual-machine takeover check.
        /// </summary>
        public enum AppWatchEventCategory : short
        {
            FILER = 1,
            VFILER,
            AGGREGATE,
            VOLUME,
            QTREE,
            LUN,
            SHELF,
            DISK,
            FAN,
            POWER_SUPPLY,
            /// <summary>
            /// Explicit value: TRAP is 20, so METROCLUSTER after it is 21 and MCTB_SERVICE is 22.
            /// </summary>
            TRAP = 20,
            METROCLUSTER,
            MCTB_SERVICE,
            SCVMM_PRO = 30,
        }

        /// <summary>
        /// Event IDs for LogNetworkInterfacePingState, chosen from how many of the two controller
        /// addresses answered a ping.
        /// </summary>
        private enum MCWatchNetworkPingStatusEvent
        {
            PING_NETWORK_INTERFACES_BOTH_OK = 21030,
            PING_NETWORK_INTERFACES_ONE_DOWN = 21031,
            PING_NETWORK_INTERFACES_BOTH_DOWN = 21032,
        }

        /// <summary>
        /// Event IDs for LogRlmInterfacePingState. NOT_PRESENT is used when neither node lists a
        /// usable RLM address, so no ping was attempted.
        /// </summary>
        private enum MCWatchRLMPingStatusEvent
        {
            PING_RLM_INTERFACES_BOTH_OK = 21040,
            PING_RLM_INTERFACES_ONE_DOWN = 21041,
            PING_RLM_INTERFACES_BOTH_DOWN = 21042,
            PING_RLM_INTERFACES_NOT_PRESENT = 21043,
        }

        /// <summary>
        /// Event IDs for LogRlmInterfaceConfigState, chosen from the parsed "rlm status" output of
        /// each node. UNKNOWN covers the case where no node reported an RLM at all.
        /// </summary>
        private enum MCWatchRLMStatusEvent
        {
            RLM_INTERFACES_CONFIGURED_BOTH_OK = 21050,
            RLM_INTERFACES_CONFIGURED_ONE_DOWN = 21051,
            RLM_INTERFACES_CONFIGURED_BOTH_DOWN = 21052,
            RLM_INTERFACES_CONFIGURED_UNKNOWN = 21053,
        }

        /// <summary>
        /// Event IDs for LogMCTBSettingsState. There are only two outcomes, and a missing
        /// configuration and an invalid configuration share NOT_OK.
        /// </summary>
        private enum MCWatchMCTBSettingsEvent
        {
            MCTB_SETTINGS_OK = 21070,
            MCTB_SETTINGS_NOT_OK = 21071,
        }

        /// <summary>
        /// Event IDs for LogClusterState, mapped one-to-one from the worst severity found. UNKNOWN
        /// is used when no node returned cf status.
        /// </summary>
        private enum MCWatchClusterStatusEvent
        {
            CLUSTER_STATUS_OK = 21060,
            CLUSTER_STATUS_WARNING = 21061,
            CLUSTER_STATUS_ERROR = 21062,
            CLUSTER_STATUS_UNKNOWN = 21063,
        }

        /// <summary>
        /// Event IDs for LogDiskOwnership: whether any node reported unowned disks, or UNKNOWN when
        /// both nodes were unreachable.
        /// </summary>
        private enum MCWatchDiskOwnerEvent
        {
            DISK_OWNERSHIP_OK = 21080,
            DISK_OWNERSHIP_NOT_OK = 21081,
            DISK_OWNERSHIP_UNKNOWN = 21083,
        }

        /// <summary>
        /// Event IDs for LogDiskFabricConnections. UNKNOWN_OR_NOT_APPLICABLE covers both a pair
        /// whose type is not Fabric and a Fabric pair with no reachable node.
        /// </summary>
        private enum MCWatchFabricDisksEvent
        {
            FABRIC_MC_ALL_DISKS_ON_FABRIC = 21090,
            FABRIC_MC_NOT_ALL_DISKS_ON_FABRIC = 21091,
            FABRIC_MC_UNKNOWN_OR_NOT_APPLICABLE = 21093,
        }

        /// <summary>
        /// Event IDs for the first of the two events LogAggregateMirrorState writes per pair. This
        /// event reports whether every aggregate has more than one plex.
        /// </summary>
        private enum MCWatchAggrMirrorConfigEvent
        {
            AGGRS_CONFIGURED_AS_MIRRORS_OK = 21010,
            AGGRS_CONFIGURED_AS_MIRRORS_WARN = 21011,
            AGGRS_CONFIGURED_AS_MIRRORS_UNKNOWN = 21013,
        }

        /// <summary>
        /// Event IDs for the second event of LogAggregateMirrorState, which reports whether
        /// multi-plex aggregates are actually in the mirrored state.
        /// </summary>
        private enum MCWatchAggrMirrorStatusEvent
        {
            AGGR_MIRRORS_OK = 21020,
            AGGR_MIRRORS_DEGRADED = 21021,
            AGGR_MIRRORS_UNKNOWN = 21023,
        }

        /// <summary>
        /// Event IDs for LogPoolFabricConnections, which decides from how the disk pools map onto
        /// fabric switches.
        /// </summary>
        private enum MCWatchFabricPoolsEvent
        {
            FABRIC_MC_ALL_DISKS_IN_CORRECT_POOLS = 21100,
            FABRIC_MC_NOT_ALL_DISKS_IN_CORRECT_POOLS = 21101,
            FABRIC_MC_POOLS_UNKNOWN_OR_NOT_APPLICABLE = 21103,
        }

        /// <summary>
        /// Event IDs for the per-VM event written by LogMetroClusterMemberTakenOverProTip under the
        /// SCVMM_PRO category.
        /// </summary>
        private enum MCWatchProEvent
        {
            VM_MC_NODE_TAKEN_OVER_PROTIP_OK = 410,
            VM_MC_NODE_TAKEN_OVER_PROTIP_WARNING = 411,
            VM_MC_NODE_TAKEN_OVER_PROTIP_UNKNOWN = 413,
        }

        #endregion

        #region static fields

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Separator between the parts of every event message. It is two spaces followed by a
        /// newline, so each part starts on its own line in the event viewer.
        /// </summary>
        private static string eventSeparator = "  " + Environment.NewLine;

        /// <summary>
        /// Separator inside the multi-valued string properties of a controller-pair object. For
        /// example, "ctrlA&lt;--&gt;ctrlB" splits into two names, one per node, and index 0 and
        /// index 1 are read as the two nodes throughout this class.
        /// </summary>
        public static string[] MC_DELIMITER = new string[] { "<-->" };
        /// <summary>
        /// Event source name that is registered under the AppWatch log by InitEventLog. Every entry
        /// this class writes carries it.
        /// </summary>
        public static readonly string WINDOWS_LOG_SOURCE = "DataONTAP MetroCluster MP";
        public static readonly string WINDOWS_LOG_NAME = "AppWatch";

        #endregion

        #region Instance fields

        /// <summary>
        /// Looks up localized message templates and labels by key, through loc. It is set once in
        /// the constructor.
        /// </summary>
        private ResourceManager xlatRM;
        /// <summary>
        /// Shared writer for the AppWatch log. It is replaced on each InitEventLog call, and every
        /// Log* method writes through it after that call.
        /// </summary>
        private EventLog eventLog;
        #endregion
        /// <summary>
        /// Sets up log4net under the "mc_mon" name before any check runs. It binds the resource
        /// manager to the resources embedded in this assembly under the given base name, so the
        /// keys used by loc must exist there.
        /// </summary>
        public SCOMMonitoringClass()
        {
            LoggerUtilsClass.InitializeLog4Net("mc_mon");
            this.xlatRM = new ResourceManager("GaldaLor.OM.Server.MetroCluster.Library.MetroClusterResources", this.GetType().Assembly);
        }

        /// <summary>
        /// Returns the resource string for key. ResourceManager.GetString gives null for a key the
        /// resources lack, and passing that null as a string.Format template throws.
        /// </summary>
        private string loc(string key)
        {
            return this.xlatRM.GetString(key);
        }

        /// <summary>
        ///  Initializes the Windows event log.
        /// </summary>
        private void InitEventLog()
        {
            try
            {
                // The source is registered only once. Creating it maps WINDOWS_LOG_SOURCE to the
                // AppWatch log, which is created with it if absent.
                if (!EventLog.SourceExists(WINDOWS_LOG_SOURCE))
                {
                    EventLog.CreateEventSource(WINDOWS_LOG_SOURCE, WINDOWS_LOG_NAME);
                }

                // A new EventLog object is created on every call, bound to the local machine (".")
                // and this source. It is then capped at 65536 KB with older entries overwritten
                // when full.
                this.eventLog = new EventLog(WINDOWS_LOG_NAME, ".", WINDOWS_LOG_SOURCE);
                this.eventLog.MaximumKilobytes = 65536;
                this.eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 7);
            }
            catch (Exception ex)
            {
                // Failures are only logged. eventLog keeps its previous value, which is null if no
                // earlier call succeeded, and the calling check still goes on to WriteEntry
                // through it.
                log.Error("Failed to init AppWatch log", ex);
            }
        }

        /// <summary>
        /// The entry-point method for invoking MP methods.
        /// </summary>
        /// <param name="managementServerName">Name of the SCOM management server.</param>
        /// <param name="methodName">Name of the method to invoke.</param>
        /// <returns>Boolean indicating success.</returns>
        public bool InvokeMonitoringMethod(string managementServerName, string methodName)
        {
            // Connection failure returns false before any check runs. The named method is looked
            // up among public and non-public instance methods whose parameters are
            // (ManagementGroup, List<MetroClusterPair>), so each private Log* check with that
            // signature can be named here. A method returning anything but a bool, or throwing,
            // yields false. Exceptions thrown inside the check arrive wrapped by reflection and
            // are caught by the same handler.
            ManagementGroup managementGroup = null;
            log.Debug("PerformMonitoringMethod - connecting to managementgroup on " + managementServerName);
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception e)
            {
                log.Error(string.Format("Failed to connect to mgt group: {0}", managementServerName), e);
                return false;
            }

            // With no valid pairs the call returns true before the method name is even looked up,
            // so an unknown name is only reported when at least one pair exists.
            List<MetroClusterPair> metroClusters = GetMetroClusters(managementGroup);
            if (metroClusters.Count == 0)
            {
                return true; // nothing to do
            }
            // Find the specified method
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            // The argument types are taken from the actual objects, so the lookup needs a method
            // whose parameter list matches exactly these two types in this order.
            Type[] methodArgTypes = new Type[] { managementGroup.GetType(), metroClusters.GetType() };
            // A null binder means the default binder picks among overloads. A name with no
            // matching signature, such as one of the public methods taking a string, gives null.
            MethodInfo method = this.GetType().GetMethod(methodName, bindingFlags, null, methodArgTypes, null);

            if (method == null)
            {
                log.Error(string.Format("No such method: {0}", methodName));
                return false;
            }

            bool result = true;
            try
            {
                object[] methodInvokeArgs = new object[] { managementGroup, metroClusters };
                // Passes the connected group and the same pair list that was built above, so the
                // check sees only pairs that passed validation in GetMetroClusters.
                object resultObj = method.Invoke(this, methodInvokeArgs);

                // A method returning void gives a null resultObj here, which is not Boolean and so
                // counts as failure.
                if (resultObj is Boolean)
                {
                    result = (Boolean)resultObj;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception e)
            {
                // Invocation failures, including errors raised inside the check, are reported as
                // false rather than thrown to the COM caller.
                log.Error(string.Format("Failed to invoke method {0}", methodName), e);
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Sends one ICMP echo with the default timeout and returns true only for IPStatus.Success.
        /// Errors that make Ping.Send throw, such as an unresolvable host, are not caught here.
        /// </summary>
        private bool Ping(string address)
        {
            Ping ping = new Ping();
            PingReply pingReply = ping.Send(address);
            return pingReply.Status == IPStatus.Success;
        }

        #region Helper methods

        /// <summary>
        /// Gets a list of Metro Cluster objects configured in the managment group
        /// </summary>
        /// <param name="managementGroup">Management Group name where the objects have been configured</param>
        /// <returns>List of Metro Cluster objects</returns>
        public static List<MetroClusterPair> GetMetroClusters(ManagementGroup managementGroup)
        {
            // Reads each DataONTAP.MetroCluster.ControllerPair object and splits its multi-valued
            // properties on MC_DELIMITER. The result holds one MetroClusterPair per object that
            // passes the two-node check below. The list is empty, never null, when the class has
            // no instances.
            List<MetroClusterPair> metroClusters = new List<MetroClusterPair>();

            MonitoringClass monitoringClass = SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.MetroCluster.ControllerPair");

            MonitoringClassProperty uuidProperty = monitoringClass.GetMonitoringProperty("uuid");
            MonitoringClassProperty addressesProperty = monitoringClass.GetMonitoringProperty("ipAddresses");
            MonitoringClassProperty rlmAddressesProperty = monitoringClass.GetMonitoringProperty("rlmAddresses");
            MonitoringClassProperty serialNumbersProperty = monitoringClass.GetMonitoringProperty("serialNumbers");
            MonitoringClassProperty namesProperty = monitoringClass.GetMonitoringProperty("names");
            MonitoringClassProperty typeProperty = monitoringClass.GetMonitoringProperty("type");


            // Loads every instance of the class from the management group. Objects with the wrong
            // number of parts are filtered out only later in the loop.
            ReadOnlyCollection<MonitoringObject> monitoringObjects = managementGroup.GetMonitoringObjects(monitoringClass);
            if (monitoringObjects.Count > 0)
            {
                log.DebugFormat("{0} MetroCluster pair(s) found.", metroClusters.Count);
            }
            else
            {
                log.WarnFormat("No MetroCluster pairs found.");
            }

            foreach (MonitoringObject monitoringObject in monitoringObjects)
            {
                String uuid = monitoringObject.GetMonitoringPropertyValue(uuidProperty).ToString();
                String addressesString = monitoringObject.GetMonitoringPropertyValue(addressesProperty).ToString();
                // StringSplitOptions.None keeps empty parts. For example, "ctrlA<-->" still splits
                // into two entries with the second one empty, so an empty value passes the length
                // check below.
                String[] addresses = addressesString.Split(MC_DELIMITER, StringSplitOptions.None);

                String rlmAddressesString = monitoringObject.GetMonitoringPropertyValue(rlmAddressesProperty).ToString();
                String[] rlmAddresses = rlmAddressesString.Split(MC_DELIMITER, StringSplitOptions.None);

                String namesString = monitoringObject.GetMonitoringPropertyValue(namesProperty).ToString();
                String[] names = namesString.Split(MC_DELIMITER, StringSplitOptions.None);

                String serialNumbersString = monitoringObject.GetMonitoringPropertyValue(serialNumbersProperty).ToString();
                String[] serialNumbers = serialNumbersString.Split(MC_DELIMITER, StringSplitOptions.None);

                String type = monitoringObject.GetMonitoringPropertyValue(typeProperty).ToString();

                // Only addresses, names and serial numbers must have exactly two parts.
                // rlmAddresses and type are stored as read, and the checks later index
                // rlmAddresses[0] and rlmAddresses[1] directly.
                if (addresses.Length != 2 || names.Length != 2 || serialNumbers.Length != 2)
                {
                    log.WarnFormat("Invalid MetroCluster object found.  Names: {0}, Addresses: {1}, Serial numbers: {2}", namesString, addressesString, serialNumbersString);
                }
                else
                {
                    MetroClusterPair pair = new MetroClusterPair();
                    pair.uuid = uuid;
                    pair.addresses = addresses;
                    pair.addressesString = addressesString;
                    pair.rlmAddresses = rlmAddresses;
                    pair.rlmAddressesString = rlmAddressesString;
                    pair.names = names;
                    pair.namesString = namesString;
                    pair.serialNumbers = serialNumbers;
                    pair.serialNumbersString = serialNumbersString;
                    pair.type = type;
                    metroClusters.Add(pair);
                }
            }

            return metroClusters;
        }

        /// <summary>
        /// Walks from the root volume name to its volume record, then to the containing aggregate
        /// name and that aggregate's record. It returns null as soon as a name comes back empty or
        /// a lookup yields anything other than exactly one entry.
        /// </summary>
        private AggrInfo GetRootAggr(NaFiler filer)
        {
            String vol0 = ZAPIUtilsClass.GetRootVolumeName(filer);
            if (string.IsNullOrEmpty(vol0))
            {
                return null;
            }

            VolumeInfo[] vols0 = ZAPIUtilsClass.GetVolumeList(filer, vol0);
            if (vols0.Length != 1)
            {
                return null;
            }

            string aggName = vols0[0].ContainingAggregate;
            if (string.IsNullOrEmpty(aggName))
            {
                return null;
            }

            AggrInfo[] aggs = ZAPIUtilsClass.GetAggregateList(filer, aggName);
            if (aggs.Length != 1)
            {
                return null;
            }

            return aggs[0];
        }

        #endregion

        #region  MetroCluster Monitoring Events

        /// <summary>
        /// Accepts a single delimited address string rather than the reflection signature. It
        /// returns false for null, empty or undelimited input and true otherwise, for example true
        /// for "a&lt;--&gt;b" and also for "a&lt;--&gt;". Nothing is written to the event log.
        /// </summary>
        public bool LogMetroClusterHealth(string clusterAddresses)
        {
            if (string.IsNullOrEmpty(clusterAddresses))
            {
                return false;
            }

            if (!clusterAddresses.Contains("<-->"))
            {
                return false;
            }

            string[] addresses = clusterAddresses.Split(new string[] { "<-->" }, StringSplitOptions.RemoveEmptyEntries);

            return true;
        }

        /// <summary>
        /// For each pair, gathers every "aggr"-type aggregate from each reachable node, named
        /// "system:aggregate", and sorts it into lists by plex count and mirror status. It then
        /// writes two events per pair: one for mirror configuration and one for mirror health. For
        /// example, with node A reachable and holding one mirrored two-plex aggregate and node B
        /// unreachable, the first event is UNKNOWN and the second is OK.
        /// </summary>
        private bool LogAggregateMirrorState(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogAggregateMirrorState: ");
            InitEventLog();

            foreach (MetroClusterPair pair in metroClusters)
            {
                List<string> nonMirroredAggrList = new List<string>();
                List<string> allAggrList = new List<string>();
                List<string> mirroredAggrList = new List<string>();
                List<string> degradedAggrList = new List<string>();

                // Only the configuration event uses this flag, so one unreachable node turns it
                // into UNKNOWN. The status event is built from whatever the reachable nodes
                // returned.
                bool connectedToAllNodes = true;
                foreach (string address in pair.addresses)
                {
                    NaFiler filer = SCOMUtilsClass.ConnectToFiler(address, managementGroup);
                    if (filer == null)
                    {
                        log.DebugFormat("Failed to connect to filer: {0}", address);
                        connectedToAllNodes = false;
                    }
                    else
                    {
                        SystemInfo info = ZAPIUtilsClass.GetSystemInfo(filer);

                        AggrInfo[] aggrs = ZAPIUtilsClass.GetAggregateList(filer);
                        foreach (AggrInfo aggr in aggrs)
                        {
                            // Aggregates whose type is not "aggr" are left out of all four lists,
                            // so they affect neither event.
                            if (aggr.Type.Equals("aggr", StringComparison.InvariantCultureIgnoreCase))
                            {
                                string fullAggrName = info.SystemName + ":" + aggr.Name;
                                // One plex means no mirror copy exists. These aggregates feed only
                                // the configuration warning and never reach the mirrored and
                                // degraded lists.
                                if (aggr.PlexCount <= 1)
                                {
                                    nonMirroredAggrList.Add(fullAggrName);
                                }
                                else
                                {
                                    allAggrList.Add(fullAggrName);

                                    if (aggr.MirrorStatus.Equals("mirrored", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        mirroredAggrList.Add(fullAggrName);
                                    }
                                    else
                                    {
                                        degradedAggrList.Add(fullAggrName);
                                    }
                                }
                            }
                        }
                    }
                }

                StringBuilder eventMsg = new StringBuilder();

                // 1st event, Config & State
                EventLogEntryType eventLogType = EventLogEntryType.Information;
                MCWatchAggrMirrorConfigEvent stateEvent = MCWatchAggrMirrorConfigEvent.AGGRS_CONFIGURED_AS_MIRRORS_OK;
                // Order of tests matters: any single-plex aggregate gives WARN even when others
                // are mirrored. UNKNOWN is reached only when the reachable nodes reported no
                // aggregate of type "aggr" at all.
                if (connectedToAllNodes)
                {
                    if (nonMirroredAggrList.Count >= 1)
                    {
                        eventMsg.Append(string.Format(loc("mcAggregatesMirroredWarnArg"), string.Join("; ", nonMirroredAggrList.ToArray())));
                        stateEvent = MCWatchAggrMirrorConfigEvent.AGGRS_CONFIGURED_AS_MIRRORS_WARN;
                        eventLogType = EventLogEntryType.Warning;
                    }
                    else if (allAggrList.Count == 0)
                    {
                        eventMsg.Append(loc("mcAggregatesMirroredUnknown"));
                        stateEvent = MCWatchAggrMirrorConfigEvent.AGGRS_CONFIGURED_AS_MIRRORS_UNKNOWN;
                        eventLogType = EventLogEntryType.Information;
                    }
                    else
                    {
                        eventMsg.Append(loc("mcAggregatesMirrored"));
                        stateEvent = MCWatchAggrMirrorConfigEvent.AGGRS_CONFIGURED_AS_MIRRORS_OK;
                        eventLogType = EventLogEntryType.Information;
                    }
                }
                else
                {
                    eventMsg.Append(loc("mcAggregatesMirroredUnknown"));
                    stateEvent = MCWatchAggrMirrorConfigEvent.AGGRS_CONFIGURED_AS_MIRRORS_UNKNOWN;
                    eventLogType = EventLogEntryType.Information;
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));

                eventLog.WriteEntry(eventMsg.ToString(), eventLogType, (int)stateEvent, (short)AppWatchEventCategory.METROCLUSTER);

                // 2nd event, Mirror status
                StringBuilder eventMsg2 = new StringBuilder();
                eventLogType = EventLogEntryType.Information;
                MCWatchAggrMirrorStatusEvent statusEvent = MCWatchAggrMirrorStatusEvent.AGGR_MIRRORS_OK;
                // A multi-plex aggregate whose MirrorStatus is anything other than "mirrored"
                // counts as degraded, and that wins over all mirrored ones. UNKNOWN means no
                // multi-plex aggregate was found, which includes both nodes being unreachable.
                if (degradedAggrList.Count >= 1)
                {
                    eventMsg2.Append(string.Format(loc("mcAggregateMirrorsDegradedWarnArg"), string.Join("; ", degradedAggrList.ToArray())));
                    statusEvent = MCWatchAggrMirrorStatusEvent.AGGR_MIRRORS_DEGRADED;
                    eventLogType = EventLogEntryType.Warning;
                }
                else if (mirroredAggrList.Count == 0)
                {
                    eventMsg2.Append(loc("mcAggregateMirrorsUnknown"));
                    statusEvent = MCWatchAggrMirrorStatusEvent.AGGR_MIRRORS_UNKNOWN;
                    eventLogType = EventLogEntryType.Information;
                }
                else
                {
                    eventMsg2.Append(loc("mcAggregateMirrorsOK"));
                    statusEvent = MCWatchAggrMirrorStatusEvent.AGGR_MIRRORS_OK;
                    eventLogType = EventLogEntryType.Information;
                }

                eventMsg2.Append(eventSeparator);
                eventMsg2.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg2.Append(eventSeparator);
                eventMsg2.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg2.Append(eventSeparator);
                eventMsg2.Append(string.Format(loc("mcUuid"), pair.uuid));

                eventLog.WriteEntry(eventMsg2.ToString(), eventLogType, (int)statusEvent, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// Pings the two controller addresses of each pair and maps the number of replies to
        /// Information, Warning or Error. The fixed indexes 0 and 1 rely on GetMetroClusters having
        /// kept only pairs with exactly two addresses and names.
        /// </summary>
        private bool LogNetworkInterfacePingState(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogNetworkInterfacePingState");
            InitEventLog();

            foreach (MetroClusterPair pair in metroClusters)
            {
                int pingsSucceeded = 0;
                StringBuilder eventMsg = new StringBuilder();
                // An exception from Ping is not caught in this loop. It ends the whole check and
                // makes InvokeMonitoringMethod return false, so no event is written for this pair
                // or the pairs after it.
                for (int i = 0; i <= 1; ++i)
                {
                    if (this.Ping(pair.addresses[i]))
                    {
                        ++pingsSucceeded;
                        eventMsg.Append(string.Format(loc("pingOKArg"), pair.names[i], pair.addresses[i]));
                    }
                    else
                    {
                        eventMsg.Append(string.Format(loc("pingFailedArg"), pair.names[i], pair.addresses[i]));
                    }

                    eventMsg.Append(eventSeparator);
                }

                EventLogEntryType eventType;
                MCWatchNetworkPingStatusEvent evnt;
                // pingsSucceeded can only be 0, 1 or 2. The default branch groups 0 with any other
                // value as both down.
                switch (pingsSucceeded)
                {
                    case 2:
                        eventType = EventLogEntryType.Information;
                        evnt = MCWatchNetworkPingStatusEvent.PING_NETWORK_INTERFACES_BOTH_OK;
                        break;
                    case 1:
                        eventType = EventLogEntryType.Warning;
                        evnt = MCWatchNetworkPingStatusEvent.PING_NETWORK_INTERFACES_ONE_DOWN;
                        break;
                    case 0: // fall-through
                    default:
                        eventType = EventLogEntryType.Error;
                        evnt = MCWatchNetworkPingStatusEvent.PING_NETWORK_INTERFACES_BOTH_DOWN;
                        break;
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// Pings each node's RLM address when one is listed and maps the results to an event. A
        /// node whose entry is empty or equals the "rlmUnknown" or "rlmNotPresent" resource text is
        /// reported as having no RLM and is left out of the counts.
        /// </summary>
        private bool LogRlmInterfacePingState(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogRlmInterfacePingState");
            InitEventLog();

            foreach (MetroClusterPair pair in metroClusters)
            {
                int rlmInterfaceCount = 0;
                int rlmInterfacesPingable = 0;
                StringBuilder eventMsg = new StringBuilder();

                for (int i = 0; i <= 1; ++i)
                {
                    // The stored property is compared against localized resource strings, so the
                    // text written into the pair object must match these resources exactly.
                    // Changing either one changes which nodes are pinged. rlmAddresses[1] must
                    // exist for every pair reaching this loop.
                    if (!string.IsNullOrEmpty(pair.rlmAddresses[i]) && !pair.rlmAddresses[i].Equals(loc("rlmUnknown"))
                        && !pair.rlmAddresses[i].Equals(loc("rlmNotPresent")))
                    {
                        ++rlmInterfaceCount;
                        bool success = false;
                        // Unlike the controller ping check, exceptions from Ping are swallowed
                        // here and count as a failed ping.
                        try
                        {
                            if (this.Ping(pair.rlmAddresses[i]))
                            {
                                success = true;
                            }
                        }
                        catch (Exception)
                        {
                        }

                        if (success)
                        {
                            ++rlmInterfacesPingable;
                            eventMsg.Append(string.Format(loc("rlmPingOKArg"), pair.names[i], pair.rlmAddresses[i]));
                        }
                        else
                        {
                            eventMsg.Append(string.Format(loc("rlmPingFailedArg"), pair.names[i], pair.rlmAddresses[i]));
                        }
                    }
                    else
                    {
                        eventMsg.Append(string.Format(loc("rlmNotFoundArg"), pair.names[i]));
                    }

                    eventMsg.Append(eventSeparator);
                }

                EventLogEntryType eventType = EventLogEntryType.Error;
                MCWatchRLMPingStatusEvent evnt = MCWatchRLMPingStatusEvent.PING_RLM_INTERFACES_BOTH_DOWN;
                // Decision trace: no node with an RLM address gives NOT_PRESENT at Information
                // level. Otherwise only the number of answering interfaces is used, so one node
                // with an answering RLM and the other with none still counts 1 and gives ONE_DOWN
                // as a Warning.
                if (rlmInterfaceCount == 0)
                {
                    eventType = EventLogEntryType.Information;
                    evnt = MCWatchRLMPingStatusEvent.PING_RLM_INTERFACES_NOT_PRESENT;
                }
                else
                {
                    switch (rlmInterfacesPingable)
                    {
                        case 2:
                            eventType = EventLogEntryType.Information;
                            evnt = MCWatchRLMPingStatusEvent.PING_RLM_INTERFACES_BOTH_OK;
                            break;
                        case 1:
                            eventType = EventLogEntryType.Warning;
                            evnt = MCWatchRLMPingStatusEvent.PING_RLM_INTERFACES_ONE_DOWN;
                            break;
                        case 0: // fall-through
                        default:
                            eventType = EventLogEntryType.Error;
                            evnt = MCWatchRLMPingStatusEvent.PING_RLM_INTERFACES_BOTH_DOWN;
                            break;
                    }
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// Runs "rlm status" on each controller and parses its output into an RLM state per node:
        /// not found, configured and up, or down. The counts of nodes with an RLM and of configured
        /// ones choose the event. Unreachable nodes, and nodes where the CLI call did not succeed,
        /// are only described in the message and are left out of both counts.
        /// </summary>
        private bool LogRlmInterfaceConfigState(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogRlmInterfaceConfigState");
            InitEventLog();

            foreach (MetroClusterPair pair in metroClusters)
            {
                int rlmInterfaceCount = 0;
                int rlmInterfacesConfigured = 0;
                StringBuilder eventMsg = new StringBuilder();

                for (int i = 0; i <= 1; ++i)
                {
                    NaFiler filer = SCOMUtilsClass.ConnectToFiler(pair.addresses[i], managementGroup);
                    if (filer == null)
                    {
                        log.DebugFormat("Failed to connect to filer: {0}", pair.addresses[i]);
                        eventMsg.Append(string.Format(loc("connectFailed"), pair.names[i], pair.addresses[i]));
                        eventMsg.Append(eventSeparator);
                        continue;
                    }

                    // Output is parsed only when the call reports no error and a CLI result value
                    // of 1. Any other result is reported as status unknown for that node.
                    SystemCliResult cliResult = ZAPIUtilsClass.SystemCli(filer, "rlm", "status");
                    if (cliResult.Errno == 0 && cliResult.CliResultValue == 1)
                    {
                        //
                        // There is no RLM IP Address found.
                        // IP Address: <x.x.x.x>
                        // Netmask: <y.y.y.y>
                        // Ethernet Link: <up/down>
                        //
                        // There is no RLM IP Address found.
                        //
                        string[] cliOutputLines = cliResult.CliOutput.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        log.Debug(string.Join(eventSeparator, cliOutputLines));
                        // The patterns are unanchored and case-insensitive, so they match their
                        // labels anywhere in a trimmed line. Each line is matched against them in
                        // order, and the first that matches ends the work on that line.
                        Regex rlmNotFoundRegex = new Regex("There is no RLM.*", RegexOptions.IgnoreCase);
                        Regex rlmConfiguredAddressRegex = new Regex("IP Address:\\s+(?<address>.+)", RegexOptions.IgnoreCase);
                        Regex rlmConfiguredNetmaskRegex = new Regex("Netmask:\\s+(?<netmask>.+)", RegexOptions.IgnoreCase);
                        Regex rlmEthernetLinkRegex = new Regex("Ethernet Link:\\s+(?<link>.+)", RegexOptions.IgnoreCase);

                        bool rlmNotFound = false;
                        bool foundConfiguredAddress = false;
                        bool foundConfiguredNetmask = false;
                        bool ethernetLinkConfigured = false;
                        bool ethernetLinkUp = false;
                        bool rlmReadyToMonitor = false;

                        foreach (string cliOutputLine in cliOutputLines)
                        {
                            String trimmedLine = cliOutputLine.Trim();
                            MatchCollection matches = rlmNotFoundRegex.Matches(trimmedLine);
                            // The not-found text takes precedence: once any line matches it, the
                            // node is reported as having no RLM even if other lines show an
                            // address.
                            if (matches.Count == 1)
                            {
                                rlmNotFound = true;
                                continue;
                            }

                            matches = rlmConfiguredAddressRegex.Matches(trimmedLine);
                            if (matches.Count == 1)
                            {
                                string address = matches[0].Groups["address"].Value;
                                // An address beginning with "127.0.0." is treated as not
                                // configured, so the node falls through to the down outcome unless
                                // the not-found line is present.
                                if(!string.IsNullOrEmpty(address) && !address.StartsWith("127.0.0."))
                                {
                                    foundConfiguredAddress = true;
                                }

                                continue;
                            }

                            matches = rlmConfiguredNetmaskRegex.Matches(trimmedLine);
                            if (matches.Count == 1)
                            {
                                string netmask = matches[0].Groups["netmask"].Value;
                                if (!string.IsNullOrEmpty(netmask))
                                {
                                    foundConfiguredNetmask = true;
                                }

                                continue;
                            }

                            matches = rlmEthernetLinkRegex.Matches(trimmedLine);
                            if (matches.Count == 1)
                            {
                                ethernetLinkConfigured = true;
                                string link = matches[0].Groups["link"].Value;
                                if (link.Trim().Equals("up", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    ethernetLinkUp = true;
                                }
                            }
                        }

                        // A missing "Ethernet Link" line counts as link up. The link is down only
                        // when the line is present and its value is not "up".
                        ethernetLinkUp = !ethernetLinkConfigured || (ethernetLinkConfigured && ethernetLinkUp);

                        // The outcome counts: not found adds nothing, configured and up adds to
                        // both counters, and anything else adds only to rlmInterfaceCount. For
                        // example, if both nodes have address and netmask but node B shows link
                        // "down", the counts are 2 and 1, which gives ONE_DOWN.
                        if (rlmNotFound)
                        {
                            eventMsg.Append(string.Format(loc("rlmNotFoundArg"), pair.names[i]));
                            eventMsg.Append(eventSeparator);
                        }
                        else if (foundConfiguredAddress && foundConfiguredNetmask && ethernetLinkUp)
                        {
                            eventMsg.Append(string.Format(loc("rlmConfiguredAndUpArg"), pair.names[i]));
                            eventMsg.Append(eventSeparator);
                            ++rlmInterfaceCount;
                            ++rlmInterfacesConfigured;
                        }
                        else
                        {
                            eventMsg.Append(string.Format(loc("rlmDownArg"), pair.names[i]));
                            eventMsg.Append(eventSeparator);
                            ++rlmInterfaceCount;
                        }
                    }
                    else
                    {
                        eventMsg.Append(string.Format(loc("rlmStatusUnknownArg"), pair.names[i]));
                        eventMsg.Append(eventSeparator);
                    }
                }

                EventLogEntryType eventType;
                MCWatchRLMStatusEvent evnt;
                // When no node reported an RLM, which includes both nodes being unreachable, the
                // event is UNKNOWN at Information level whatever else was seen.
                if (rlmInterfaceCount == 0)
                {
                    eventType = EventLogEntryType.Information;
                    evnt = MCWatchRLMStatusEvent.RLM_INTERFACES_CONFIGURED_UNKNOWN;
                }

                else
                {
                    switch (rlmInterfacesConfigured)
                    {
                        case 2:
                            eventType = EventLogEntryType.Information;
                            evnt = MCWatchRLMStatusEvent.RLM_INTERFACES_CONFIGURED_BOTH_OK;
                            break;
                        case 1:
                            eventType = EventLogEntryType.Warning;
                            evnt = MCWatchRLMStatusEvent.RLM_INTERFACES_CONFIGURED_ONE_DOWN;
                            break;
                        case 0: // fall-through
                        default:
                            eventType = EventLogEntryType.Error;
                            evnt = MCWatchRLMStatusEvent.RLM_INTERFACES_CONFIGURED_BOTH_DOWN;
                            break;
                    }
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// Collects cf status from each reachable node, raises the pair's severity through WorstOf
        /// for each problem found, and appends the raw "cf status" CLI text to the message. The
        /// worst severity across both nodes picks the event ID. Unreachable nodes only add a
        /// message line. If neither node returned cf status, the event is UNKNOWN and keeps
        /// Information level.
        /// </summary>
        private bool LogClusterState(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogClusterState");
            InitEventLog();

            foreach (MetroClusterPair pair in metroClusters)
            {
                EventLogEntryType eventType = EventLogEntryType.Information;
                StringBuilder eventMsg = new StringBuilder();

                bool foundClusterDetails = false;
                for (int i = 0; i <= 1; ++i)
                {
                    NaFiler filer = SCOMUtilsClass.ConnectToFiler(pair.addresses[i], managementGroup);
                    if (filer == null)
                    {
                        eventMsg.Append(string.Format(loc("connectFailed"), pair.names[i], pair.addresses[i]));
                        eventMsg.Append(eventSeparator);
                        continue;
                    }

                    CfStatusResult cfStatus = ZAPIUtilsClass.GetCfStatus(filer);
                    if (cfStatus.Errno == 0)
                    {
                        foundClusterDetails = true;
                        string state = cfStatus.State;
                        if (string.IsNullOrEmpty(state))
                        {
                            // Only the displayed state is replaced here. An empty state shows
                            // "unknown" unless cf is explicitly disabled (IsEnabled false), and
                            // then it shows the disabled text.
                            state = cfStatus.IsEnabled == null || cfStatus.IsEnabled == true ? loc("unknown") : loc("disabledCaps");
                        }

                        eventMsg.Append(string.Format(loc("clusterStateArg"), pair.names[i], state));
                        eventMsg.Append(eventSeparator);

                        // Any state other than CONNECTED, compared case-insensitively and
                        // including a null or empty state, makes the pair an Error.
                        if (!"CONNECTED".Equals(cfStatus.State, StringComparison.InvariantCultureIgnoreCase))
                        {
                            eventType = this.WorstOf(eventType, EventLogEntryType.Error);
                        }

                        // IsInterconnectUp is a nullable flag. Both an unknown value and false
                        // give Error, and only true leaves severity unchanged.
                        if (cfStatus.IsInterconnectUp == null)
                        {
                            eventMsg.Append(string.Format(loc("clusterInterconnectUnknownArg"), pair.names[i]));
                            eventMsg.Append(eventSeparator);
                            eventType = this.WorstOf(eventType, EventLogEntryType.Error);
                        }
                        else if (cfStatus.IsInterconnectUp == true)
                        {
                            eventMsg.Append(string.Format(loc("clusterInterconnectUpArg"), pair.names[i]));
                            eventMsg.Append(eventSeparator);
                        }
                        else
                        {
                            eventMsg.Append(string.Format(loc("clusterInterconnectDownArg"), pair.names[i]));
                            eventMsg.Append(eventSeparator);
                            eventType = this.WorstOf(eventType, EventLogEntryType.Error);
                        }

                        // The CLI text is flattened onto one line and wrapped in brackets so it
                        // fits inside a single message part.
                        SystemCliResult systemCliResult = ZAPIUtilsClass.SystemCli(filer, "cf", "status");
                        if (systemCliResult.Errno == 0)
                        {
                            string cliStatusOutput = systemCliResult.CliOutput.Trim();
                            cliStatusOutput = cliStatusOutput.Replace("\n", " ");
                            cliStatusOutput = cliStatusOutput.Replace("\r", " ");
                            eventMsg.Append("[");
                            eventMsg.Append(cliStatusOutput);
                            eventMsg.Append("]");
                            eventMsg.Append(eventSeparator);

                            // Exactly one of the two interconnect links being down lowers the
                            // result only to Warning. Through WorstOf this cannot soften an Error
                            // already set above.
                            if (cliStatusOutput.Contains("link 0 down, link 1 up") || cliStatusOutput.Contains("link 0 up, link 1 down"))
                            {
                                eventType = this.WorstOf(eventType, EventLogEntryType.Warning);
                            }
                        }
                    }
                }

                MCWatchClusterStatusEvent evnt;
                // foundClusterDetails is set by any node that returned cf status without error, so
                // one reachable node is enough for a real result.
                if (!foundClusterDetails)
                {
                    evnt = MCWatchClusterStatusEvent.CLUSTER_STATUS_UNKNOWN;
                }
                else
                {
                    switch (eventType)
                    {
                        case EventLogEntryType.Error:
                            evnt = MCWatchClusterStatusEvent.CLUSTER_STATUS_ERROR;
                            break;
                        case EventLogEntryType.Warning:
                            evnt = MCWatchClusterStatusEvent.CLUSTER_STATUS_WARNING;
                            break;
                        default:
                            evnt = MCWatchClusterStatusEvent.CLUSTER_STATUS_OK;
                            break;
                    }
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// Loads the MCTB settings from the management group once for all pairs. If loading fails
        /// it returns false before writing any event, which InvokeMonitoringMethod passes on. Each
        /// pair then gets an OK or NOT_OK event from whether its settings exist and pass the checks
        /// below.
        /// </summary>
        private bool LogMCTBSettingsState(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogMCTBSettingsState");
            InitEventLog();

            MCTB_ConfigManager configManager = new MCTB_ConfigManager();
            if (!configManager.LoadConfigData(managementGroup))
            {
                log.Warn("Failed to load MCTB config data");
                return false;
            }

            foreach (MetroClusterPair pair in metroClusters)
            {
                bool configExists = true;
                bool configValid = true;
                StringBuilder eventMsg = new StringBuilder();

                // Settings are matched to a pair by uuid alone. A pair with no entry is reported
                // as NOT_OK at Warning level.
                MCTB_Config config = configManager.GetConfigByUuid(pair.uuid);
                if (config == null)
                {
                    eventMsg.Append(string.Format(loc("mctbSettingsNotFoundArg"), pair.namesString)).Append(eventSeparator);
                    configExists = false;
                }
                else
                {
                    eventMsg.Append(string.Format(loc("mctbSettingsExistArg"), pair.namesString)).Append(eventSeparator);
                    // Disabled settings are reported but not validated further, so an existing
                    // disabled entry still yields MCTB_SETTINGS_OK.
                    if (!config.Enable)
                    {
                        eventMsg.Append(loc("mctbDisabled")).Append(eventSeparator);
                    }
                    else
                    {
                        eventMsg.Append(loc("mctbEnabled")).Append(eventSeparator);
                        // The RPO must not be shorter than the polling interval. For example,
                        // RpoSeconds 60 with IntervalSeconds 120 marks the settings invalid, while
                        // 120 with 120 passes.
                        if (config.RpoSeconds < config.IntervalSeconds)
                        {
                            configValid = false;
                            eventMsg.Append(loc("rpoLessThanPollInterval")).Append(eventSeparator);
                        }

                        // When fencing is required, each node's RLM is tested with that node's own
                        // credentials: the first username and password go with rlmAddresses[0] and
                        // the second pair with rlmAddresses[1]. Either failure marks the settings
                        // invalid.
                        if (config.RequireFencing)
                        {
                            SCOMTaskClass task = new SCOMTaskClass();
                            if (task.TestRlmConnection(pair.rlmAddresses[0], config.Username1, config.Password1))
                            {
                                eventMsg.Append(string.Format(loc("rlmConnectionSucceededArg"), pair.names[0], pair.rlmAddresses[0]));
                            }
                            else
                            {
                                configValid = false;
                                eventMsg.Append(string.Format(loc("rlmConnectionFailedArg"), pair.names[0], pair.rlmAddresses[0]));
                            }

                            eventMsg.Append(eventSeparator);

                            if (task.TestRlmConnection(pair.rlmAddresses[1], config.Username2, config.Password2))
                            {
                                eventMsg.Append(string.Format(loc("rlmConnectionSucceededArg"), pair.names[1], pair.rlmAddresses[1]));
                            }
                            else
                            {
                                configValid = false;
                                eventMsg.Append(string.Format(loc("rlmConnectionFailedArg"), pair.names[1], pair.rlmAddresses[1]));
                            }

                            eventMsg.Append(eventSeparator);
                        }
                    }
                }

                EventLogEntryType eventType;
                MCWatchMCTBSettingsEvent evnt;
                // Both flags must hold for OK. Every other case, missing or invalid, is a Warning
                // with the same NOT_OK event ID.
                if (configExists && configValid)
                {
                    eventType = EventLogEntryType.Information;
                    evnt = MCWatchMCTBSettingsEvent.MCTB_SETTINGS_OK;
                }
                else
                {
                    eventType = EventLogEntryType.Warning;
                    evnt = MCWatchMCTBSettingsEvent.MCTB_SETTINGS_NOT_OK;
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// Asks each reachable controller for its unowned disks and merges the two answers. The
        /// same disk can be reported by both nodes of the pair, so duplicates are removed by serial
        /// number. The final branch sets the event from the merged list and overrides the severity
        /// built up in the loop.
        /// </summary>
        private bool LogDiskOwnership(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogDiskOwnership");
            InitEventLog();

            foreach (MetroClusterPair pair in metroClusters)
            {
                EventLogEntryType eventType = EventLogEntryType.Information;
                MCWatchDiskOwnerEvent evnt;
                StringBuilder eventMsg = new StringBuilder();
                List<string> unownedDisksList = new List<string>();
                HashSet<string> unownedDisksSet = new HashSet<string>();
                bool anyNodeReachable = false;

                for (int i = 0; i <= 1; ++i)
                {
                    NaFiler filer = SCOMUtilsClass.ConnectToFiler(pair.addresses[i], managementGroup);
                    if (filer != null)
                    {
                        anyNodeReachable = true;
                        // Null is passed for the second argument, and "unowned" selects disks
                        // without an owner.
                        DiskSanownDetailInfo[] sanOwnDisks = ZAPIUtilsClass.GetDiskOwnerList(filer, null, "unowned");
                        if (sanOwnDisks.Length > 0)
                        {
                            eventType = this.WorstOf(eventType, EventLogEntryType.Warning);
                            foreach (DiskSanownDetailInfo info in sanOwnDisks)
                            {
                                // Keyed by serial number but listed by name, so the name kept is
                                // the one from the first node that reported the disk. For example,
                                // serial S1 seen as "x" on node A and as "y" on node B appears
                                // once, as "x".
                                if (!unownedDisksSet.Contains(info.SerialNo))
                                {
                                    unownedDisksSet.Add(info.SerialNo);
                                    unownedDisksList.Add(info.Name);
                                }
                            }
                        }
                    }
                }

                // A single reachable node is enough for a definite OK or NOT_OK. Only when both
                // connections fail is the result UNKNOWN, at Information level.
                if (anyNodeReachable)
                {
                    if (unownedDisksList.Count > 0)
                    {
                        eventType = EventLogEntryType.Warning;
                        evnt = MCWatchDiskOwnerEvent.DISK_OWNERSHIP_NOT_OK;
                        eventMsg.Append(string.Format(loc("mcDisksUnownedArg"), string.Join(", ", unownedDisksList.ToArray()))).Append(eventSeparator);
                    }
                    else
                    {
                        eventType = EventLogEntryType.Information;
                        evnt = MCWatchDiskOwnerEvent.DISK_OWNERSHIP_OK;
                        eventMsg.Append(loc("mcDisksOwned")).Append(eventSeparator);
                    }
                }
                else
                {
                    eventType = EventLogEntryType.Information;
                    evnt = MCWatchDiskOwnerEvent.DISK_OWNERSHIP_UNKNOWN;
                    eventMsg.Append(loc("mcDiskOwnershipUnknown")).Append(eventSeparator);
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// For Fabric pairs only, lists disks whose names lack the switch:port.id form and warns if
        /// any are found. The check matches the type string case-insensitively, and every other
        /// type gets a not-applicable event without contacting the controllers. Disks are
        /// deduplicated by serial number across both nodes.
        /// </summary>
        private bool LogDiskFabricConnections(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogDiskFabricConnections");
            InitEventLog();

            // Splits a disk name into switch, port and id parts. For example, "sw1:5.126" gives
            // switch "sw1", port "5" and id "126". A name with no colon, such as "0a.16", does not
            // match and is counted as not on the fabric.
            Regex diskNameRegex = new Regex("(?<switch>.+):(?<port>.+)\\.(?<id_lun>.*)", RegexOptions.IgnoreCase);

            foreach (MetroClusterPair pair in metroClusters)
            {
                EventLogEntryType eventType = EventLogEntryType.Information;
                MCWatchFabricDisksEvent evnt;
                StringBuilder eventMsg = new StringBuilder();
                List<string> nonFabricDisksList = new List<string>();
                HashSet<string> nonFabricDisksSet = new HashSet<string>();
                // The type property is used as read from the pair object, so a null value would
                // throw here and end the check.
                if (!pair.type.Equals("Fabric", StringComparison.InvariantCultureIgnoreCase))
                {
                    eventType = EventLogEntryType.Information;
                    evnt = MCWatchFabricDisksEvent.FABRIC_MC_UNKNOWN_OR_NOT_APPLICABLE;
                    eventMsg.Append(loc("mcNotFabricMetroCluster")).Append(eventSeparator);
                }
                else
                {
                    bool anyNodeReachable = false;
                    for (int i = 0; i <= 1; ++i)
                    {
                        NaFiler filer = SCOMUtilsClass.ConnectToFiler(pair.addresses[i], managementGroup);
                        if (filer != null)
                        {
                            anyNodeReachable = true;
                            DiskDetailInfo[] disks = ZAPIUtilsClass.GetDiskList(filer);
                            foreach (DiskDetailInfo diskInfo in disks)
                            {
                                MatchCollection matches = diskNameRegex.Matches(diskInfo.Name);
                                // A disk fails the fabric test either when its name does not match
                                // or when the switch part is empty. It is recorded once per serial
                                // number, using the name from the first node that reported it.
                                if (matches.Count < 1 || string.IsNullOrEmpty(matches[0].Groups["switch"].Value))
                                {
                                    if (!nonFabricDisksSet.Contains(diskInfo.SerialNumber))
                                    {
                                        nonFabricDisksSet.Add(diskInfo.SerialNumber);
                                        nonFabricDisksList.Add(diskInfo.Name);
                                    }
                                }
                            }
                        }
                    }

                    if (anyNodeReachable)
                    {
                        if (nonFabricDisksList.Count > 0)
                        {
                            eventType = EventLogEntryType.Warning;
                            evnt = MCWatchFabricDisksEvent.FABRIC_MC_NOT_ALL_DISKS_ON_FABRIC;
                            eventMsg.Append(string.Format(loc("mcDisksNotOnFabricArg"), string.Join(", ", nonFabricDisksList.ToArray()))).Append(eventSeparator);
                        }
                        else
                        {
                            eventType = EventLogEntryType.Information;
                            evnt = MCWatchFabricDisksEvent.FABRIC_MC_ALL_DISKS_ON_FABRIC;
                            eventMsg.Append(loc("mcDisksOnFabric")).Append(eventSeparator);
                        }
                    }
                    else
                    {
                        eventType = EventLogEntryType.Information;
                        evnt = MCWatchFabricDisksEvent.FABRIC_MC_UNKNOWN_OR_NOT_APPLICABLE;
                        eventMsg.Append(loc("mcDiskFabricConnectionsUnknown")).Append(eventSeparator);
                    }
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }

        /// <summary>
        /// For Fabric pairs, counts each reachable node's own disks per switch and per pool, then
        /// reports every switch. A switch whose disks all sit in one pool adds Information, and a
        /// switch carrying disks from two or more pools raises Warning. The severity is shared
        /// across both nodes of the pair, so a warning from either node sets the final event ID.
        /// </summary>
        private bool LogPoolFabricConnections(ManagementGroup managementGroup, List<MetroClusterPair> metroClusters)
        {
            log.Info("LogPoolFabricConnections");
            InitEventLog();

            Regex diskNameRegex = new Regex("(?<switch>.+):(?<port>.+)\\.(?<id_lun>.*)", RegexOptions.IgnoreCase);

            foreach (MetroClusterPair pair in metroClusters)
            {
                EventLogEntryType eventType = EventLogEntryType.Information;
                MCWatchFabricPoolsEvent evnt;
                StringBuilder eventMsg = new StringBuilder();
                // Maps switch name to pool name to disk count. It is rebuilt for each reachable
                // node, so the counts reported under a controller come only from that node's disk
                // list.
                Dictionary<string, Dictionary<string, int>> fabricPoolsMap = new Dictionary<string, Dictionary<string, int>>();
                if (!pair.type.Equals("Fabric", StringComparison.InvariantCultureIgnoreCase))
                {
                    eventType = EventLogEntryType.Information;
                    evnt = MCWatchFabricPoolsEvent.FABRIC_MC_POOLS_UNKNOWN_OR_NOT_APPLICABLE;
                    eventMsg.Append(loc("mcNotFabricMetroCluster")).Append(eventSeparator);
                }
                else
                {
                    bool anyNodeReachable = false;
                    for (int i = 0; i <= 1; ++i)
                    {
                        NaFiler filer = SCOMUtilsClass.ConnectToFiler(pair.addresses[i], managementGroup);
                        string name = "";
                        if (filer != null)
                        {
                            name = pair.names[i];
                            anyNodeReachable = true;
                            // The map is reset for each node, but eventType is not, so severities
                            // found on node 0 carry over to node 1.
                            fabricPoolsMap.Clear();
                            DiskDetailInfo[] disks = ZAPIUtilsClass.GetDiskList(filer);
                            foreach (DiskDetailInfo diskInfo in disks)
                            {
                                // Disks whose RAID state is "partner" belong to the other node and
                                // are skipped, so each node reports only disks it owns. Disks with
                                // an empty pool are skipped next.
                                if ("partner".Equals(diskInfo.RaidState, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // disk owned by the partner, ignore
                                    continue;
                                }

                                if (string.IsNullOrEmpty(diskInfo.Pool))
                                {
                                    // pool empty, ignore
                                    continue;
                                }

                                MatchCollection matches = diskNameRegex.Matches(diskInfo.Name);
                                // Disks whose names do not parse as switch:port.id are not counted
                                // at all. The dedicated fabric check reports those instead.
                                if (matches.Count >= 1 && !string.IsNullOrEmpty(matches[0].Groups["switch"].Value))
                                {
                                    string switchName = matches[0].Groups["switch"].Value;
                                    Dictionary<string, int> currentPoolsDisksMap = null;
                                    // build a structure of pools and number of disks attached per pool
                                    // a structure of 1 switch - 1 pool, when found is an indication that disks are not spread across pools evenly
                                    if (!fabricPoolsMap.TryGetValue(switchName, out currentPoolsDisksMap))
                                    {
                                        fabricPoolsMap.Add(switchName, new Dictionary<string, int>());
                                    }

                                    currentPoolsDisksMap = fabricPoolsMap[switchName];
                                    int diskCount = 0;
                                    if (currentPoolsDisksMap.TryGetValue(diskInfo.Pool, out diskCount))
                                    {
                                        currentPoolsDisksMap[diskInfo.Pool] = diskCount + 1;
                                    }
                                    else
                                    {
                                        currentPoolsDisksMap.Add(diskInfo.Pool, 1);
                                    }

                                    // A second path through another switch is counted against the
                                    // same pool. If both paths go through the same switch, the
                                    // disk counts twice there. For example, primary "sw1:3.16" and
                                    // secondary "sw1:4.16" add 2 to sw1's count for that pool.
                                    if (!string.IsNullOrEmpty(diskInfo.SecondaryName))
                                    {
                                        matches = diskNameRegex.Matches(diskInfo.SecondaryName);
                                        if (matches.Count >= 1 && !string.IsNullOrEmpty(matches[0].Groups["switch"].Value))
                                        {
                                            switchName = matches[0].Groups["switch"].Value;
                                            currentPoolsDisksMap = null;
                                            // build a structure of pools and number of disks attached per pool
                                            // a structure of 1 switch - 1 pool, when found is an indication that disks are not spread across pools evenly
                                            if (!fabricPoolsMap.TryGetValue(switchName, out currentPoolsDisksMap))
                                            {
                                                fabricPoolsMap.Add(switchName, new Dictionary<string, int>());
                                            }

                                            currentPoolsDisksMap = fabricPoolsMap[switchName];
                                            diskCount = 0;
                                            if (currentPoolsDisksMap.TryGetValue(diskInfo.Pool, out diskCount))
                                            {
                                                currentPoolsDisksMap[diskInfo.Pool] = diskCount + 1;
                                            }
                                            else
                                            {
                                                currentPoolsDisksMap.Add(diskInfo.Pool, 1);
                                            }
                                        }
                                    }
                                }
                            }

                            eventMsg.Append(string.Format(loc("mcPoolConnectionsControllerArg"), name));
                            eventMsg.Append(eventSeparator).Append(eventSeparator);
                            // Switch names are sorted so the message lists switches in a stable
                            // order. Pools within a switch keep the dictionary's own order.
                            List<string> switchNamesList = new List<string>(fabricPoolsMap.Keys);
                            switchNamesList.Sort();
                            foreach (string switchName in switchNamesList)
                            {
                                Dictionary<string, int> switchPoolsDisks = fabricPoolsMap[switchName];
                                List<string> switchPoolsDisksKeys = new List<string>(switchPoolsDisks.Keys);
                                // A switch with a single pool adds Information, and the message
                                // gives its disk count and pool name.
                                if (switchPoolsDisksKeys.Count == 1)
                                {   // indicates pools are spread evenly
                                    eventType = this.WorstOf(eventType, EventLogEntryType.Information);
                                    eventMsg.Append(string.Format(loc("mcPoolConnectionsArg"), switchName, switchPoolsDisks[switchPoolsDisksKeys[0]], switchPoolsDisksKeys[0]));
                                    eventMsg.Append(eventSeparator);
                                }
                                else if (switchPoolsDisksKeys.Count > 1)
                                {   // indicates 1 switch - 1 pool connections. pool not spread evenly
                                    // Two or more pools on one switch raise Warning, but only the
                                    // first two pools in key order appear in the message. For
                                    // example, sw1 with 10 disks in one pool and 2 in another is
                                    // listed with both counts.
                                    eventType = this.WorstOf(eventType, EventLogEntryType.Warning);
                                    eventMsg.Append(string.Format(loc("mc2PoolConnectionsArg"), switchName,
                                        switchPoolsDisks[switchPoolsDisksKeys[0]], switchPoolsDisksKeys[0],
                                        switchPoolsDisks[switchPoolsDisksKeys[1]], switchPoolsDisksKeys[1]));
                                    eventMsg.Append(eventSeparator);
                                }
                            }
                            eventMsg.Append(eventSeparator);
                        }
                    }

                    // The event ID follows the accumulated severity. When neither node is
                    // reachable the map stays empty, and UNKNOWN is written at Information level.
                    if (anyNodeReachable)
                    {
                        switch (eventType)
                        {
                            case EventLogEntryType.Warning:
                                evnt = MCWatchFabricPoolsEvent.FABRIC_MC_NOT_ALL_DISKS_IN_CORRECT_POOLS;
                                break;
                            default:
                                evnt = MCWatchFabricPoolsEvent.FABRIC_MC_ALL_DISKS_IN_CORRECT_POOLS;
                                break;
                        }
                    }
                    else
                    {
                        eventType = EventLogEntryType.Information;
                        evnt = MCWatchFabricPoolsEvent.FABRIC_MC_POOLS_UNKNOWN_OR_NOT_APPLICABLE;
                        eventMsg.Append(loc("mcPoolConnectionsUnknown")).Append(eventSeparator);
                    }
                }

                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerNamesArg"), pair.namesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcControllerAddressesArg"), pair.addressesString));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("mcUuid"), pair.uuid));
                eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)evnt, (short)AppWatchEventCategory.METROCLUSTER);
            }

            return true;
        }
        #endregion

        #region SCVMM Monitor Events

        /// <summary>
        /// Runs per virtual machine rather than per controller pair, and is invoked directly with a
        /// server name instead of through InvokeMonitoringMethod. For each VM object, it finds the
        /// storage objects that reference the VM and checks the cf state of every controller they
        /// name. It then writes one SCVMM_PRO event: Warning if any controller is TAKEN OVER,
        /// otherwise OK, or UNKNOWN when some storage could not be checked.
        /// </summary>
        public bool LogMetroClusterMemberTakenOverProTip(string managementServerName)
        {
            log.Info("LogMetroClusterMemberTakenOverProTip: " + managementServerName);

            ManagementGroup managementGroup = null;
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error("Failed to connect to management group: " + managementServerName, ex);
                return false;
            }

            InitEventLog();

            // These caches live for the whole call and are shared by all VMs. filerMap holds
            // connections by address, filerFailureList stops retries to addresses that already
            // failed, and cfStatusMap holds successful cf results keyed by "address,name".
            Dictionary<string, NaFiler> filerMap = new Dictionary<string, NaFiler>();
            List<string> filerFailureList = new List<string>();
            Dictionary<string, CfStatusResult> cfStatusMap = new Dictionary<string, CfStatusResult>();

            SCOMUtilsClass.GetMonitoringClass(managementGroup, "System.Entity");
            MonitoringClass publicVmClass = SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.PRO.VirtualMachine.Public");
            MonitoringClass volumeClass = SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage");

            MonitoringClassProperty publicVmClassIdProperty = publicVmClass.GetMonitoringProperty("VmGuid");
            MonitoringClassProperty publicVmClassFqdnProperty = publicVmClass.GetMonitoringProperty("VmFqdn");
            MonitoringClassProperty publicVmClassNameProperty = publicVmClass.GetMonitoringProperty("VmName");
            MonitoringClassProperty publicVmClassHostProperty = publicVmClass.GetMonitoringProperty("HostFqdn");

            MonitoringClassProperty volumeClassFilerProperty = volumeClass.GetMonitoringProperty("ControllerAddress");
            MonitoringClassProperty volumeClassFilerNameProperty = volumeClass.GetMonitoringProperty("ControllerName");

            ReadOnlyCollection<MonitoringObject> vmInstances = managementGroup.GetMonitoringObjects(publicVmClass);
            foreach (MonitoringObject vmObject in vmInstances)
            {
                HashSet<string> unavailableVolumeSet = new HashSet<string>();
                HashSet<string> takenOverSet = new HashSet<string>();
                HashSet<string> normalSet = new HashSet<string>();

                string vmId = vmObject.GetMonitoringPropertyValue(publicVmClassIdProperty).ToString();
                string vmName = vmObject.GetMonitoringPropertyValue(publicVmClassNameProperty).ToString();
                string vmFqdn = vmObject.GetMonitoringPropertyValue(publicVmClassFqdnProperty).ToString();
                string vmHost = vmObject.GetMonitoringPropertyValue(publicVmClassHostProperty).ToString();

                // Builds a criteria string that selects storage objects by VmGuid. Single quotes
                // are doubled so that a value containing a quote, for example "o'b", becomes
                // 'o''b' and stays one string literal.
                MonitoringObjectCriteria volumeCriteria = new MonitoringObjectCriteria("VmGuid = '" + vmId.Replace("'", "''") + "'", volumeClass);
                ReadOnlyCollection<MonitoringObject> volumeInstances = managementGroup.GetMonitoringObjects(volumeCriteria);
                foreach (MonitoringObject volumeObject in volumeInstances)
                {
                    string filerAddress = volumeObject.GetMonitoringPropertyValue(volumeClassFilerProperty).ToString();
                    string filerName = volumeObject.GetMonitoringPropertyValue(volumeClassFilerNameProperty).ToString();

                    string volumeAndFilerName = filerAddress + "," + filerName;
                    // Storage objects missing either controller field are skipped entirely and
                    // count toward none of the sets, so they cannot turn the result into UNKNOWN.
                    if (string.IsNullOrEmpty(filerName) || string.IsNullOrEmpty(filerAddress))
                    {
                        log.Debug("Null or empty filer/address name");
                        // can't do anything about it
                        continue;
                    }

                    NaFiler filer = null;
                    // A failed connection is remembered by address, so every later volume on that
                    // controller, for this or any later VM, goes straight to the unavailable set
                    // without another connection attempt.
                    if (filerFailureList.Contains(filerAddress))
                    {
                        unavailableVolumeSet.Add(volumeAndFilerName);
                        continue;
                    }
                    else if (!filerMap.TryGetValue(filerAddress, out filer))
                    {
                        // This connection takes "localhost" as its second argument, unlike the
                        // pair checks, which pass the management group.
                        filer = SCOMUtilsClass.ConnectToFiler(filerAddress, "localhost");
                        if (filer == null)
                        {
                            log.Debug("Unavailable filer: " + filerAddress);
                            filerFailureList.Add(filerAddress);
                        }
                        else
                        {
                            filerMap.Add(filerAddress, filer);
                        }
                    }

                    if (filer == null)
                    {
                        log.Debug("Unavailable volume: " + volumeAndFilerName);
                        unavailableVolumeSet.Add(volumeAndFilerName);
                        continue;
                    }

                    CfStatusResult cfStatus = null;
                    // Only successful cf results are cached, so a failed query is retried for the
                    // next volume that names the same controller.
                    if (!cfStatusMap.TryGetValue(volumeAndFilerName, out cfStatus))
                    {
                        cfStatus = ZAPIUtilsClass.GetCfStatus(filer);
                        if (cfStatus != null && cfStatus.Errno == 0)
                        {
                            cfStatusMap.Add(volumeAndFilerName, cfStatus);
                        }
                    }

                    // Sets are per VM and keyed by "address,name", so several volumes on one
                    // controller count once. Only a cf state of exactly "TAKEN OVER", ignoring
                    // case, counts as taken over.
                    if (cfStatus == null || cfStatus.Errno != 0)
                    {
                        log.Debug("Unavailable cfStatus: " + volumeAndFilerName);
                        unavailableVolumeSet.Add(volumeAndFilerName);
                    }
                    else if ("TAKEN OVER".Equals(cfStatus.State, StringComparison.InvariantCultureIgnoreCase))
                    {
                        takenOverSet.Add(volumeAndFilerName);
                    }
                    else
                    {
                        normalSet.Add(volumeAndFilerName);
                    }

                }


                StringBuilder eventMsg = new StringBuilder();

                EventLogEntryType eventType = EventLogEntryType.Information;
                // Any taken-over controller makes the event a Warning. The unavailable set is not
                // shown in the message; it only changes the event ID in the branch below.
                if (takenOverSet.Count > 0)
                {
                    eventMsg.Append(string.Format(loc("vmStorageControllersTakenOverArg"), string.Join("; ", takenOverSet.ToArray())));
                    eventMsg.Append(eventSeparator);
                    eventMsg.Append(eventSeparator);
                    eventType = WorstOf(eventType, EventLogEntryType.Warning);
                }
                else
                {
                    eventMsg.Append(loc("VmStorageControllersNotTakenOver"));
                    eventMsg.Append(eventSeparator);
                    eventMsg.Append(eventSeparator);
                    eventType = EventLogEntryType.Information;
                }

                MCWatchProEvent eventId;
                switch (eventType)
                {
                    case EventLogEntryType.Warning:
                        eventId = MCWatchProEvent.VM_MC_NODE_TAKEN_OVER_PROTIP_WARNING;
                        break;
                    default:
                        // Without a takeover, any volume whose controller or cf status could not
                        // be read gives UNKNOWN instead of OK, though the entry level stays
                        // Information.
                        eventId = unavailableVolumeSet.Count > 0 ? MCWatchProEvent.VM_MC_NODE_TAKEN_OVER_PROTIP_UNKNOWN : MCWatchProEvent.VM_MC_NODE_TAKEN_OVER_PROTIP_OK;
                        break;
                }

                eventMsg.Append(string.Format(loc("vmNameArg"), vmName));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("vmGuidArg"), vmId));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("vmFqdnArg"), vmFqdn));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(string.Format(loc("vmHostArg"), vmHost));
                eventMsg.Append(eventSeparator);
                eventMsg.Append(loc("proTipStorageControllerTakenOver"));
                eventMsg.Append(eventSeparator);
                // Written under the SCVMM_PRO category, unlike the pair checks, which use
                // METROCLUSTER.
                this.eventLog.WriteEntry(eventMsg.ToString(), eventType, (int)eventId, (short)AppWatchEventCategory.SCVMM_PRO);
            }

            return true;
        }
        #endregion

        /// <summary>
        /// Returns the more severe of two entry types, ranking Error above Warning above
        /// Information. Any other type is treated as Information. For example, WorstOf(Warning,
        /// Information) is Warning, and WorstOf(Information, Error) is Error.
        /// </summary>
        private EventLogEntryType WorstOf(EventLogEntryType sev1, EventLogEntryType sev2)
        {
            if (sev1 == EventLogEntryType.Error || sev2 == EventLogEntryType.Error)
            {
                return EventLogEntryType.Error;
            }

            if (sev1 == EventLogEntryType.Warning || sev2 == EventLogEntryType.Warning)
            {
                return EventLogEntryType.Warning;
            }

            return EventLogEntryType.Information;
        }
    }
}
