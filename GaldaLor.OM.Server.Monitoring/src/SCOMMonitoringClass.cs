/*
 * Runs storage-controller health checks and writes the results as entries in a Windows event log.
 * Entry points connect to a management group, list the filer addresses it holds, connect to each
 * filer, and then run a check. The check is either named at run time and found by reflection, or
 * called directly. Each check reads status from the filer through ZAPIUtils, picks a severity and
 * event ID, and writes one entry per controller or per aggregate. The aggregate space check also
 * pushes a used-space performance sample to the matching monitoring object. Every check calls
 * InitEventLog before it writes, because the checks share the eventLog field.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Reflection;

using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utility;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Cf;
using GaldaLor.Ontapi.Filer.SystemApi;

namespace GaldaLor.OM.Server.Monitoring
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("77FA6C2B-678A-4b6e-A6AE-9F0299402008")]
	public partial class SCOMMonitoringClass : IGaldaLorSCOMMonitoring
    {
        /// <summary>
        /// Looks up localized message templates by key from the resources embedded in this
        /// assembly; loc reads through it.
        /// </summary>
        private System.Resources.ResourceManager xlatRM;

        /// <summary>
        /// The shared log that every check writes to. InitEventLog assigns it, and each check calls
        /// InitEventLog before its first WriteEntry.
        /// </summary>
        private EventLog eventLog;

        public SCOMMonitoringClass()
        {
            // Sets up logging before anything else so that failures later in construction or in
            // the checks can be logged.
            LoggerUtilsClass.InitializeLog4Net("mon");
            xlatRM = new System.Resources.ResourceManager(
                "GaldaLor.OM.Server.Monitoring.MonitoringLibraryResources",
                GetType().Assembly);
        }
        /// <summary>
        /// Returns the localized template for key, or null when the key is missing; string.Format
        /// then throws on a null template.
        /// </summary>
        private string loc(string key)
        {
            return xlatRM.GetString(key);
        }

        private void CleanEventLogs()
        {
 	        // Enumerates every event log on the local machine and deletes the one named exactly
 	        // "AppWatch" (case-sensitive Equals), removing its entries and registration.
 	        EventLog[] eventLogList = EventLog.GetEventLogs();
	        foreach( EventLog evLog in eventLogList )
	        {
		        if( evLog.Log.Equals( "AppWatch" ) )
		        {
			        EventLog.Delete( evLog.Log );
		        }
	        }
        }

        private void InitEventLog()
        {
            try
            {
                // Registering a source needs rights the process may lack, so the registration and
                // the settings below sit inside the try; a failure is only logged.
                if (!EventLog.SourceExists(SCOMUtilsClass.WINDOWS_LOG_SOURCE))
                {
                    EventLog.CreateEventSource(SCOMUtilsClass.WINDOWS_LOG_SOURCE, SCOMUtilsClass.WINDOWS_LOG_NAME);
                }
                // "." targets the local machine, and the source ties each entry written through
                // this instance to the registered log.
                eventLog = new EventLog(SCOMUtilsClass.WINDOWS_LOG_NAME, ".", SCOMUtilsClass.WINDOWS_LOG_SOURCE);
                // 65536 KB caps the log at 64 MB; once it is full, older entries are overwritten
                // as needed rather than new writes failing.
                eventLog.MaximumKilobytes = 65536;
                eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 7);
            }
            catch (Exception ex)
            {
                // The error is swallowed, so later WriteEntry calls depend on eventLog having been
                // assigned by this or an earlier call.
                log.Error("Failed to init AppWatch log", ex);
            }
        }

        /// <summary>
        /// Runs the check named methodName once per filer. A check must be an instance method of
        /// this class with the signature (filer type, string, management group type) that returns
        /// bool. Returns true only if every filer connected, the method was found, and every call
        /// returned true; with no filers it returns true.
        /// </summary>
        public bool InvokeMonitoringMethod(string managementServerName, string methodName)
        {
            ManagementGroup managementGroup = null;

            log.InfoFormat("InvokeMonitoringMethod: {0}", methodName);
            log.Debug("PerformMonitoringMethod - connecting to managementgroup on " + managementServerName);
            try
            {
                // If the management group cannot be reached, nothing else can run, so the method
                // returns false before listing any filers.
                managementGroup = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to connect to mgt group: {0}", 
                    managementServerName), ex);
                return false;
            }

            List<string> filerAddresses = GaldaLor.OM.Library.SCOM.Utils.GetFilerAddresses( managementGroup );
            bool failed = false;

            foreach (string filerAddress in filerAddresses)
            {
                // A filer that cannot be reached marks the whole run as failed but does not stop
                // the others from being checked.
                NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
                if (filer == null)
                {
                    failed = true;
                    continue;
                }

                // NonPublic is included because the check overloads that take an NaFiler are
                // private; the public (string, ManagementGroup) overloads have a different
                // parameter list and are never matched here.
                BindingFlags methodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                // The signature is built from the runtime types of the filer and the management
                // group, so the lookup matches methods declared with those exact types.
                Type[] monitoringMethodParameters =
                    {
                        filer.GetType(),
                        System.Type.GetType( "System.String" ),
                        managementGroup.GetType()
                    };
                MethodInfo methodInfo = GetType().GetMethod(
                    methodName,
                    methodFlags, null,
                    monitoringMethodParameters, null);
                // An unknown method name fails for every filer in the same way, so the loop is
                // abandoned and false is returned at once, even if earlier filers succeeded.
                if (methodInfo == null)
                {
                    log.Error( string.Format( "No such method: {0}", methodName ) );
                    return false;
                }

                try
                {
                    object[] parametersToInvoke = { filer, filerAddress, managementGroup };
                    // Invoke wraps any exception thrown by the check, and the catch below logs it
                    // and moves on to the next filer.
                    object ret = methodInfo.Invoke(this, parametersToInvoke);
                    // A return value that is not a bool, including null from a void method, is
                    // treated as a failure, just like false.
                    if (ret is bool)
                    {
                        if (!((bool)ret) )
                        {
                            failed = true;
                        }
                    }
                    else
                    {
                        failed = true;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Failed to invoke method {0}", methodName), ex);
                    failed = true;
                }
            }

            return !failed;
        }


        /// <summary>
        /// Same flow as InvokeMonitoringMethod, but the target signature has a trailing int and the
        /// threshold is passed through unchanged to each call.
        /// </summary>
        public bool InvokeSingleThresholdMonitoringMethod(string managementServerName, string methodName, int threshold)
        {
            ManagementGroup managementGroup = null;

            log.InfoFormat("InvokeSingleThresholdMonitoringMethod: {0}, threshold = {1}", methodName, threshold);
            log.Debug("PerformMonitoringMethod - connecting to managementgroup on " + managementServerName);
            try
            {
                managementGroup = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to connect to mgt group: {0}",
                    managementServerName), ex);
                return false;
            }

            List<string> filerAddresses = GaldaLor.OM.Library.SCOM.Utils.GetFilerAddresses(managementGroup);
            bool failed = false;

            foreach (string filerAddress in filerAddresses)
            {
                NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
                if (filer == null)
                {
                    failed = true;
                    continue;
                }

                BindingFlags methodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                // The trailing Int32 must match the fourth parameter of the target method, or the
                // lookup returns null and the whole run returns false.
                Type[] monitoringMethodParameters =
                    {
                        filer.GetType(),
                        System.Type.GetType( "System.String" ),
                        managementGroup.GetType(),
                        System.Type.GetType( "System.Int32" )
                    };
                MethodInfo methodInfo = GetType().GetMethod(
                    methodName,
                    methodFlags, null,
                    monitoringMethodParameters, null);
                if (methodInfo == null)
                {
                    log.Error(string.Format("No such method: {0}", methodName));
                    return false;
                }

                try
                {
                    object[] parametersToInvoke = { filer, filerAddress, managementGroup, threshold };
                    object ret = methodInfo.Invoke(this, parametersToInvoke);
                    
                    if (ret is bool)
                    {
                        if (!((bool)ret))
                        {
                            failed = true;
                        }
                    }
                    else
                    {
                        failed = true;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Failed to invoke method {0}", methodName), ex);
                    failed = true;
                }
            }

            return !failed;
        }


        /// <summary>
        /// Same flow as InvokeMonitoringMethod, with two trailing ints; warningThreshold and
        /// criticalThreshold are passed through in that order, for example to
        /// LogAggregateUsedSpace.
        /// </summary>
        public bool InvokeDoubleThresholdMonitoringMethod(string managementServerName, string methodName,
            int warningThreshold, int criticalThreshold)
        {
            ManagementGroup managementGroup = null;

            log.InfoFormat("InvokeDoubleThresholdMonitoringMethod: {0}, warning threshold = {1}, critical threshold = {2}", 
                methodName, warningThreshold, criticalThreshold);
            log.Debug("PerformMonitoringMethod - connecting to managementgroup on " + managementServerName);
            try
            {
                managementGroup = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to connect to mgt group: {0}",
                    managementServerName), ex);
                return false;
            }

            List<string> filerAddresses = GaldaLor.OM.Library.SCOM.Utils.GetFilerAddresses(managementGroup);
            bool failed = false;

            foreach (string filerAddress in filerAddresses)
            {
                NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
                if (filer == null)
                {
                    failed = true;
                    continue;
                }

                BindingFlags methodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                Type[] monitoringMethodParameters =
                    {
                        filer.GetType(),
                        System.Type.GetType( "System.String" ),
                        managementGroup.GetType(),
                        System.Type.GetType( "System.Int32" ),
                        System.Type.GetType( "System.Int32" )
                    };
                MethodInfo methodInfo = GetType().GetMethod(
                    methodName,
                    methodFlags, null,
                    monitoringMethodParameters, null);
                if (methodInfo == null)
                {
                    log.Error(string.Format("No such method: {0}", methodName));
                    return false;
                }

                try
                {
                    // The argument order must follow the Type array above, so that the warning
                    // value lands in the first int parameter.
                    object[] parametersToInvoke = { filer, filerAddress, managementGroup, warningThreshold, criticalThreshold };
                    object ret = methodInfo.Invoke(this, parametersToInvoke);
                    if (ret is bool)
                    {
                        if (!((bool)ret))
                        {
                            failed = true;
                        }
                    }
                    else
                    {
                        failed = true;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(string.Format("Failed to invoke method {0}", methodName), ex);
                    failed = true;
                }
            }

            return !failed;
        }

        /// <summary>
        /// Runs the connection-protocol check on every filer without reflection, and returns true
        /// only if every call returned true.
        /// </summary>
        public bool LogControllerConnectionProtocolAll(string managementServerName)
        {
            ManagementGroup managementGroup = null;

            log.Debug("LogControllerConnectionProtocolAll - connecting to managementgroup on " + managementServerName);
            try
            {
                managementGroup = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to connect to mgt group: {0}",
                    managementServerName), ex);
                return false;
            }

            List<string> filerAddresses = GaldaLor.OM.Library.SCOM.Utils.GetFilerAddresses(managementGroup);
            bool failed = false;

            foreach (string filerAddress in filerAddresses)
            {
                // No null check here: the filer overload handles a null filer itself by writing a
                // connection-failed entry.
                NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
                bool ok = LogControllerConnectionProtocol(filer, filerAddress, managementGroup);
                if (!ok)
                {
                    failed = true;
                }
            }

            return !failed;
        }


        /// <summary>
        /// Public entry point for a single filer: connects and then delegates. Because its
        /// signature is (string, ManagementGroup), the reflection dispatchers never select it.
        /// </summary>
        public bool LogGlobalSystemHealth(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogGlobalSystemHealth: " + filerAddress);

            NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogGlobalSystemHealth( filer, filerAddress, managementGroup );
        }

        /// <summary>
        /// Writes one entry that reports the controller's global status. Severity follows the
        /// status: critical and nonrecoverable give Error 1002, OK gives Information 1000, and
        /// other, noncritical and unknown give Warning 1001.
        /// </summary>
        private bool LogGlobalSystemHealth( NaFiler filer, string filerAddress, ManagementGroup managementGroup )
        {
            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }
            InitEventLog();


            SystemInfo systemInfo = ZAPIUtils.GetSystemInfo(filer);
            ZAPIUtils.FilerGlobalStatus globalStatus = ZAPIUtils.GetFilerGlobalStatus(filer);
            string globalStatusMessage = ZAPIUtils.GetFilerGlobalStatusMessage(filer);
           
            string globalStatusDescription = "";
            // A status outside these six cases leaves the description empty, and the severity
            // switch below then writes no entry, yet the method still returns true.
            switch (globalStatus)
            {
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_OTHER :
                    globalStatusDescription = loc("globalStatusOther");
                    break;
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_UNKNOWN:
                    globalStatusDescription = loc("globalStatusUnknown");
                    break;
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_OK:
                    globalStatusDescription = loc("globalStatusOK");
                    break;
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_NONCRITICAL:
                    globalStatusDescription = loc("globalStatusNoncritical");
                    break;
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_CRITICAL:
                    globalStatusDescription = loc("globalStatusCritical");
                    break;
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_NONRECOVERABLE:
                    globalStatusDescription = loc("globalStatusNonrecoverable");
                    break;
            }

            StringBuilder sb = new StringBuilder();
            // The message is built from parts joined by eventSeparator: the status description,
            // the filer's own status text, the system name, and the address.
            sb.Append(string.Format(loc("controllerGlobalStatusArg"), globalStatusDescription));
            sb.Append(eventSeparator);
            sb.Append(globalStatusMessage);
            sb.Append(eventSeparator);
            sb.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
            sb.Append(eventSeparator);
            sb.Append(string.Format(loc("addressArg"), filerAddress));
            switch (globalStatus)
            {
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_CRITICAL:
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_NONRECOVERABLE:
                    eventLog.WriteEntry(sb.ToString(), EventLogEntryType.Error, 1002, (short)AppWatchEventCategory.FILER);
                    break;
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_OK:
                    eventLog.WriteEntry(sb.ToString(), EventLogEntryType.Information, 1000, (short)AppWatchEventCategory.FILER);
                    break;
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_OTHER:
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_NONCRITICAL:
                case ZAPIUtils.FilerGlobalStatus.NOTIFY_UNKNOWN:
                    eventLog.WriteEntry(sb.ToString(), EventLogEntryType.Warning, 1001, (short)AppWatchEventCategory.FILER);
                    break;
            }

            return true;
        }

        public bool LogControllerClusterStatus(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogControllerClusterStatus: " + filerAddress);

            NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogControllerClusterStatus(filer, filerAddress, managementGroup);
        }

        /// <summary>
        /// Writes one cluster-status entry for the controller. The first matching branch below sets
        /// the text, the severity and the event ID.
        /// </summary>
        private bool LogControllerClusterStatus( NaFiler filer, string filerAddress, ManagementGroup managementGroup )
        {
			log.Debug( "LogControllerClusterStatus: " + filerAddress );

			if( filer == null )
			{
				log.Error( MonitoringLibraryResources.failedConnectToFiler );
				return false;
			}
            InitEventLog();

            SystemInfo systemInfo = ZAPIUtils.GetSystemInfo(filer);
            CfStatusResult cfStatusResult = ZAPIUtils.GetCfStatus(filer);
            StringBuilder sb = new StringBuilder();

            EventLogEntryType eventType;
            AppWatchFilerEvent filerEvent;
            // A missing result or an unknown enabled flag is reported as Information, so a
            // controller whose cluster state cannot be read does not raise an alert.
            if (cfStatusResult == null || cfStatusResult.IsEnabled == null)
            {
                sb.Append(loc("controllerClusterStatusUnknown"));
                eventType = EventLogEntryType.Information;
                filerEvent = AppWatchFilerEvent.FILER_CLUSTER_UNKNOWN;
            }
            else if (cfStatusResult.IsEnabled.Value == false)
            {
                sb.Append(loc("controllerClusterStatusDisabled"));
                eventType = EventLogEntryType.Error;
                filerEvent = AppWatchFilerEvent.FILER_CLUSTER_CRITICAL;
            }
            else if (cfStatusResult.State.Contains("CONNECTED") == false)
            {
                sb.Append(string.Format(loc("controllerClusterStatusArg"), cfStatusResult.State));
                eventType = EventLogEntryType.Warning;
                filerEvent = AppWatchFilerEvent.FILER_CLUSTER_WARNING;
            }
            else
            {
                sb.Append(string.Format(loc("controllerClusterStatusArg"), cfStatusResult.State));
                eventType = EventLogEntryType.Information;
                filerEvent = AppWatchFilerEvent.FILER_CLUSTER_OK;
            }

            sb.Append(eventSeparator);
            sb.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
            sb.Append(eventSeparator);
            sb.Append(string.Format(loc("addressArg"), filerAddress));

            // The event ID is the numeric value of the chosen AppWatchFilerEvent, so the four
            // outcomes can be told apart by ID alone.
            eventLog.WriteEntry(sb.ToString(), eventType, (int)filerEvent, (short)AppWatchEventCategory.FILER);
			return true;
        }

        /// <summary>
        /// Public per-filer wrapper; the filer may be null and is passed on as is, because the
        /// overload reports that case.
        /// </summary>
        public bool LogControllerConnectionProtocol(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogControllerConnectionProtocol: " + filerAddress);

            NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogControllerConnectionProtocol(filer, filerAddress, managementGroup);
        }

        /// <summary>
        /// Reports how the controller is reached. A null filer gives an Error entry, HTTP gives a
        /// Warning, and HTTPS gives Information. Unlike the other checks, a failed connection still
        /// produces an entry and returns true.
        /// </summary>
        private bool LogControllerConnectionProtocol(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogControllerConnectionProtocol: " + filerAddress);

            InitEventLog();
            StringBuilder sb = new StringBuilder();

            // Only the null-filer branch and the two protocol branches reach WriteEntry; each one
            // assigns filerEvent, which the compiler's definite-assignment check requires.
            EventLogEntryType eventType = EventLogEntryType.Information;
            AppWatchFilerEvent filerEvent;
            if (filer == null)
            {
                sb.Append(string.Format(loc("controllerConnectionFailArg"), filerAddress));
                eventType = EventLogEntryType.Error;
                filerEvent = AppWatchFilerEvent.FILER_CONNECTION_FAILED;
            }
            else
            {
                SystemInfo systemInfo = ZAPIUtils.GetSystemInfo(filer);
                if (filer.Protocol == ServerProtocol.HTTP)
                {
                    sb.Append(string.Format(loc("controllerConnectionHttpArg"), systemInfo.SystemName));
                    eventType = EventLogEntryType.Warning;
                    filerEvent = AppWatchFilerEvent.FILER_CONNECTION_HTTP;
                }
                else if (filer.Protocol == ServerProtocol.HTTPS)
                {
                    sb.Append(string.Format(loc("controllerConnectionHttpsArg"), systemInfo.SystemName));
                    eventType = EventLogEntryType.Information;
                    filerEvent = AppWatchFilerEvent.FILER_CONNECTION_HTTPS;
                }
                else
                {
                    // Any other protocol returns false without writing an entry, so the run that
                    // called it counts as failed.
                    return false;
                }
            }
            sb.Append(eventSeparator);
            sb.Append(string.Format(loc("addressArg"), filerAddress));
            eventLog.WriteEntry(sb.ToString(), eventType, (int)filerEvent, (short)AppWatchEventCategory.FILER);
            return true;
        }

        public bool LogAggregateState(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogAggregateState: " + filerAddress);
            NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogAggregateState(filer, filerAddress, managementGroup);
        }

        /// <summary>
        /// Writes one state entry per aggregate whose Type is "aggr" (case-insensitive); other
        /// entries in the list are skipped. Severity is worked out in two passes: hard errors
        /// first, then softer warnings only when there is no error.
        /// </summary>
        private bool LogAggregateState(NaFiler filer, string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogAggregateState: " + filerAddress);

            if (filer == null)
            {
                log.Error(MonitoringLibraryResources.failedConnectToFiler);
                return false;
            }

            InitEventLog();

            SystemInfo systemInfo = ZAPIUtils.GetSystemInfo(filer);
            AggrInfo[] aggrList = ZAPIUtils.GetAggregateList(filer);

            foreach (AggrInfo aggr in aggrList)
            {
                if (aggr.Type.Equals("aggr", StringComparison.InvariantCultureIgnoreCase))
                {
                    StringBuilder sb = new StringBuilder();
                    EventLogEntryType eventType = EventLogEntryType.Information;
                    AppWatchAggregateEvent aggrEvent = AppWatchAggregateEvent.AGGREGATE_STATE_OK;

                    // The Error conditions are: inconsistent, a RAID status containing "invalid",
                    // or a state containing "failed". All of them are case-sensitive substring
                    // tests.
                    if ((aggr.IsInconsistent != null) && (aggr.IsInconsistent.Value == true))
                    {
                        eventType = EventLogEntryType.Error;
                    }
                    else if (aggr.RaidStatus.Contains("invalid"))
                    {
                        eventType = EventLogEntryType.Error;
                    }
                    else if (aggr.State.Contains("failed"))
                    {
                        eventType = EventLogEntryType.Error;
                    }
                    // For example, state "offline" with RAID status "invalid" stays Error rather
                    // than being downgraded to Warning, because this block is skipped.
                    if (eventType != EventLogEntryType.Error) // only add additional errors if it's not an object-centric error
                    {
                        if (aggr.State.Contains("offline") ||
                            aggr.State.Contains("partial") ||
                            aggr.State.Contains("restricted") ||
                            aggr.State.Contains("iron_restricted") ||
                            aggr.State.Contains("unknown")
                            )
                        {
                            eventType = EventLogEntryType.Warning;
                        }
                        else if (aggr.RaidStatus.Contains("degraded") ||
                            aggr.RaidStatus.Contains("needs check") ||
                            aggr.RaidStatus.Contains("out-of-date")
                            )
                        {
                            eventType = EventLogEntryType.Warning;
                        }
                    }

                    // The event ID follows the final severity: Error gives the critical ID,
                    // Warning gives the warning ID, and anything else gives OK.
                    switch (eventType)
                    {
                        case EventLogEntryType.Error:
                            aggrEvent = AppWatchAggregateEvent.AGGREGATE_STATE_CRITICAL;
                            break;
                        case  EventLogEntryType.Warning:
                            aggrEvent = AppWatchAggregateEvent.AGGREGATE_STATE_WARNING;
                            break;
                        case EventLogEntryType.Information:
                        default:
                            aggrEvent = AppWatchAggregateEvent.AGGREGATE_STATE_OK;
                            break;
                    }

                    sb.Append(string.Format(loc("aggregateStateArg"), aggr.Name, aggr.State));
                    sb.Append(eventSeparator);
                    sb.Append(string.Format(loc("aggregateRaidStatusArg"), aggr.Name, aggr.RaidStatus));
                    sb.Append(eventSeparator);
                    // The inconsistency line appears only for flagged aggregates, so most messages
                    // have one part fewer.
                    if ((aggr.IsInconsistent != null) && (aggr.IsInconsistent.Value == true))
                    {
                        sb.Append(string.Format(loc("aggregateInconsistentArg"), aggr.Name));
                        sb.Append(eventSeparator);
                    }
                    sb.Append(string.Format(loc("controllerArg"), systemInfo.SystemName));
                    sb.Append(eventSeparator);
                    sb.Append(string.Format(loc("addressArg"), filerAddress));
                    sb.Append(eventSeparator);
                    sb.Append(string.Format(loc("aggregateUuidArg"), aggr.Uuid));
                    eventLog.WriteEntry(sb.ToString(), eventType, (int)aggrEvent, (short)AppWatchEventCategory.AGGREGATE);
                }
            }

            return true;
        }

        public bool LogAggregateUsedSpace(string filerAddress, ManagementGroup managementGroup,
            int warningThreshold, int criticalThreshold)
        {
            log.Debug("LogAggregateUsedSpace: " + filerAddress);

            NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogAggregateUsedSpace(filer, filerAddress, 
                managementGroup, warningThreshold, criticalThreshold);
        }

        /// <summary>
        /// For each aggregate whose Type is "aggr", writes an entry for used space and, where
        /// possible, records the percentage as performance data. The critical threshold is checked
        /// before the warning threshold.
        /// </summary>
        private bool LogAggregateUsedSpace(NaFiler filer, string filerAddress, ManagementGroup managementGroup,
            int warningThreshold, int criticalThreshold)
        {
            log.Debug( "LogAggregateUsedSpace: " + filerAddress);
			if( filer == null )
			{
				log.Error( MonitoringLibraryResources.failedConnectToFiler );
				return false;
			}
            InitEventLog();

            SystemInfo systemInfo = ZAPIUtils.GetSystemInfo(filer);
            AggrInfo[] aggrList = ZAPIUtils.GetAggregateList(filer);

            foreach (AggrInfo aggr in aggrList)
            {
                if (aggr.Type.Equals("aggr", StringComparison.InvariantCultureIgnoreCase))
                {
                    StringBuilder sb = new StringBuilder();
                    EventLogEntryType eventType;
                    AppWatchAggregateEvent aggrEvent;
                    // No percentage, or an offline aggregate, gives an Information "unknown"
                    // entry. Neither the performance lookup nor the threshold comparison is done,
                    // so .Value is never read while it is null.
                    if ( (aggr.SizePercentageUsed == null) ||
                        (aggr.State.Contains("offline")) )
                    {
                        sb.Append(string.Format(MonitoringLibraryResources.aggregateSpaceUsedUnknownArg, aggr.Name));
                        eventType = EventLogEntryType.Information;
                        aggrEvent = AppWatchAggregateEvent.AGGREGATE_SPACE_UTILIZATION_OK;
                    }
                    else
                    {
                    // Find the Aggregate MonitoringObject
                    MonitoringObjectCriteria mgCriteria = new MonitoringObjectCriteria(
						"uuid='" + (aggr.Uuid ?? string.Empty).Replace("'", "''") + "'", 
						GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageAggregate.GetMonitoringClass( managementGroup )
						);
                    ReadOnlyCollection<MonitoringObject> objectCol = managementGroup.GetMonitoringObjects(mgCriteria);
                    // With zero or several matching objects, no sample is inserted and only a
                    // debug line is logged, but the threshold entry below is still written.
                    if (objectCol.Count == 0)
                    {
                        log.Debug( string.Format(MonitoringLibraryResources.failedFindAggregate, aggr.Name) );
                    }
                    else if (objectCol.Count != 1)
                    {
                        log.Debug( string.Format(MonitoringLibraryResources.foundMultipleAggregates, aggr.Uuid) );
                    }
                    else
                    {
                        // The sample is tied to the aggregate class by name, uses the used-space
                        // counter, and names the aggregate's UUID as its instance; the percentage
                        // is widened to double.
                        CustomMonitoringPerformanceData perfData =
                            new CustomMonitoringPerformanceData(
								GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageAggregate.GetMonitoringClass( managementGroup ).Name,
								MonitoringLibraryResources.aggrUsedSpaceCounter, 
								(double)aggr.SizePercentageUsed.Value);
                        perfData.InstanceName = aggr.Uuid;
                        // The timestamp is UTC, so samples do not depend on the server's time
                        // zone.
                        perfData.TimeSampled = System.DateTime.UtcNow;
                        objectCol[0].InsertCustomMonitoringPerformanceData(perfData);
                    }
                        sb.Append(string.Format(MonitoringLibraryResources.aggregateSpaceUsedArg, aggr.Name, aggr.SizePercentageUsed.Value));
                        // Worked example: with warning 80 and critical 90, 85% gives Warning,
                        // while 90% and 95% give Error. If warning is 95 and critical is 90, then
                        // 92% still gives Error, because the critical test runs first.
                        if (aggr.SizePercentageUsed.Value >= criticalThreshold)
                        {
                            eventType = EventLogEntryType.Error;
                            aggrEvent = AppWatchAggregateEvent.AGGREGATE_SPACE_UTILIZATION_CRITICAL;
                            
                        }
                        else if (aggr.SizePercentageUsed.Value >= warningThreshold)
                        {
                            eventType = EventLogEntryType.Warning;
                            aggrEvent = AppWatchAggregateEvent.AGGREGATE_SPACE_UTILIZATION_WARNING;
                        }
                        else
                        {
                            eventType = EventLogEntryType.Information;
                            aggrEvent = AppWatchAggregateEvent.AGGREGATE_SPACE_UTILIZATION_OK;
                        }
                    }
                    // Every aggregate entry, known or unknown, ends with the system name, the
                    // address and the UUID, so the aggregate can be matched to its monitoring
                    // object.
                    sb.Append(eventSeparator);
                    sb.Append(string.Format(MonitoringLibraryResources.controllerArg, systemInfo.SystemName));
                    sb.Append(eventSeparator);
                    sb.Append(string.Format(MonitoringLibraryResources.addressArg, filerAddress));
                    sb.Append(eventSeparator);
                    sb.Append(string.Format(MonitoringLibraryResources.aggregateUuidArg, aggr.Uuid));
					eventLog.WriteEntry(sb.ToString(), eventType, (int)aggrEvent, (short)AppWatchEventCategory.AGGREGATE);
                }
            }
            return true;
        }

        /// <summary>
        /// Public per-filer entry point: connects to the filer and delegates to the overload that
        /// takes an NaFiler, without checking the connection result first.
        /// </summary>
        public bool LogVolumeState(string filerAddress, ManagementGroup managementGroup)
        {
            log.Debug("LogVolumeState: " + filerAddress);

            NaFiler filer = GaldaLor.OM.Library.SCOM.Utils.ConnectToFiler(filerAddress, managementGroup);
            return LogVolumeState(filer, filerAddress, managementGroup);
        }
    }
}
