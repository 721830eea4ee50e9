using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Qtree;
using GaldaLor.Ontapi.Filer.Snapmirror;
using GaldaLor.Ontapi.Filer.SystemApi;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.OM.Library.CustomExceptions;
using GaldaLor.OM.Library.EventLog;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.ZAPI;

namespace GaldaLor.OM.Server.SnapMirror {
    /// <summary>
    ///     SnapMirrorStates holds the standard SnapMirror status.
    /// </summary>
    public enum SnapMirrorStates {
        /// <summary>
        ///     Unknown
        /// </summary>
        Unknown = 6,

        /// <summary>
        ///     Uninitialized
        /// </summary>
        Uninitialized = 1,

        /// <summary>
        ///     Broken
        /// </summary>
        Broken = 3,

        /// <summary>
        ///     Snapmirrored
        /// </summary>
        Snapmirrored = 2,

        /// <summary>
        ///     Quiesced
        /// </summary>
        Quiesced = 4,

        /// <summary>
        ///     Source
        /// </summary>
        Source = 5
    }

    /// <summary>
    /// Performs data collection for the SnapMirror classes.
    /// </summary>
    [ComVisible(true), Guid("BDA3202C-49FB-4d46-A313-4A732A0FADD5")]
    public class SnapMirror {

        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const ulong SecondsPerMinute = 60;

        private ManagementGroup managementGroup;

        private EventLog eventLog;

        private SnapmirrorStatusInfo foundSnapMirrorInfo;

        private ulong lagWarningThreshold = 4320;

        private ulong lagErrorThreshold = 8640;

        private List<SnapmirrorStatusInfo> allSnapMirrorList = new List<SnapmirrorStatusInfo>();

        private List<Hashtable> eventLogList = new List<Hashtable>();

        private string keyMatchInfo = "matched";

        private string keyFilerName = "filerName";

        private string keyFilerAddress = "filerAddress";

        /// <summary>
        /// Constructor SnapMirror class
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public SnapMirror() {
        }

        /// <summary>
        /// Constructor SnapMirror class
        /// </summary>
        /// 
        /// <param name="mgtServer">the management server</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public SnapMirror(string mgtServer) {
            init(mgtServer);
        }

        /// <summary>
        /// Connect to the management server.
        /// </summary>
        /// 
        /// <param name="mgtServer">the management group server</param>
        public void init(string mgtServer) {
            // Connection failures are only logged, which leaves managementGroup or eventLog unset.
            // Later calls then fail, and GetAllControllerSnapMirrorStatus reports that failure as
            // false.
            try {
                logger.Debug(
                    String.Format(
                        Properties.Resources.DebugMessageConnectToManagementGroup,
                        mgtServer));

                managementGroup = Utils.ConnectToManagementGroup(mgtServer);
                eventLog = Events.GetEventLog();
            }
            catch (Exception e) {
                logger.Debug(
                    String.Format(
                        Properties.Resources.DebugMessageSnapMirrorInitFailed,
                        e.Message), 
                    e);
            }
        }

        #region Discovery

        /// <summary>
        /// Discovery SnapMirror on all GaldaLor controllers
        /// </summary>
        /// 
        /// <param name="mgtServer">the management group server</param>
        /// 
        /// <param name="warningThreshold">warning threshold for lag time to violate</param>
        /// 
        /// <param name="criticalThreshold">critical threshold for lag time to violate</param>
        /// 
        /// <returns>Return true if SnapMirror succeeded, otherwise false</returns>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public bool GetAllControllerSnapMirrorStatus(string mgtServer, ulong warningThreshold, ulong criticalThreshold) {
            init(mgtServer);
            lagWarningThreshold = warningThreshold;
            lagErrorThreshold = criticalThreshold;

            try {
                getSnapMirrorStatusOnAllControllers();
            }
            catch (Exception e) {
                logger.Error(e.Message, e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// begin Discovery SnapMirror on all GaldaLor controllers
        /// </summary>
        /// <returns>returns the number of controllers that failed as an integer</returns>
        public int getSnapMirrorStatusOnAllControllers() {
            List<IPAddress> filerAddresses = Utils.GetControllerIPAddresses(managementGroup);

            // Leftover unmatched sides from a previous run are dropped, so pairing only considers
            // relationships reported in this run.
            allSnapMirrorList.Clear();
            eventLogList.Clear();
            var controllerCount = 0;
            MonitoringConnector connector = createSnapMirrorConnector();
            var dataSource = new SnapshotMonitoringDiscoveryData();

            foreach (var filerAddress in filerAddresses) {
                try {
                    marshalSnapMirrorStatusToSCOM(filerAddress, dataSource);
                }
                catch (Exception e) {
                    logger.Error(
                        string.Format(
                            Properties.Resources.ErrorMessageErrorInMarshalSnapMirrorStatus, 
                            filerAddress.ToString(), e.Message),
                        e);
                    // This counts controllers whose whole collection failed. Single relationships
                    // that fail inside a controller are not counted.
                    controllerCount++;
                }
            }

            // A single commit covers every controller. It runs even when some controllers failed,
            // so their relationships are simply absent from this discovery snapshot.
            dataSource.Commit(connector);

            // Process event logs after SnapMirror objects were commit to DB
            foreach(var logEntry in eventLogList) {
                var matchedInfo = (SnapmirrorStatusInfo) logEntry[keyMatchInfo];
                var systemName = (string) logEntry[keyFilerName];
                var filerAddress = (IPAddress) logEntry[keyFilerAddress];
                try {
                    logSnapMirrorRelationshipEvent(matchedInfo, systemName, filerAddress);
                }
                catch (Exception e) {
                    logger.Error(Properties.Resources.ErrorMessageSnapMirrorEventNotLogged +
                        e.Message, e);
                }
            }

            return controllerCount;
        }

        /// <summary>
        /// Get SnapMirror default volume and Flex Volume and qtrees 
        /// status and submit to SCOM
        /// </summary>
        /// <param name="filerAddress">the filer address</param>
        /// 
        /// <param name="discoveryData">the SCOM discovery data</param>
        private void marshalSnapMirrorStatusToSCOM(IPAddress filerAddress,
            SnapshotMonitoringDiscoveryData discoveryData) {

            var filer = Utils.ConnectToFiler(
                filerAddress.ToString(),
                managementGroup);

            if (filer == null) {
                throw new Exception(string.Format(Properties.Resources.ExceptionMessageNoConnectionToFiler,
                    filerAddress.ToString()));
            }

            SnapmirrorGetStatusResult snapmirrorStatusResult = null;
            snapmirrorStatusResult = ZAPIUtils.GetSnapMirrorStatus(filer);

            // A controller that reports SnapMirror as unavailable, or returns no status list, is
            // skipped quietly and not counted as failed.
            if ((snapmirrorStatusResult == null) ||
                (snapmirrorStatusResult.SnapmirrorStatus == null) ||
                (snapmirrorStatusResult.IsAvailable == null) ||
                (snapmirrorStatusResult.IsAvailable.Value == false)) {
                logger.Info(string.Format(Properties.Resources.InfoMessageNoSnapMirrorInfo,
                    filer.Name));
                return;
            }

            VolumeInfo[] filerVols = ZAPIUtils.GetVolumeList(filer);
            SystemInfo filerInfo = ZAPIUtils.GetSystemInfo(filer);

            List<VolumeInfo> tradVols = filerTradVolumes(filerVols);
            foreach (SnapmirrorStatusInfo snapMirrorInfo in snapmirrorStatusResult.SnapmirrorStatus) {
          
                // skip snapmirror relationships that reside in traditional volumes
                if (resideInTradVolume(snapMirrorInfo, tradVols, filerInfo)) {
                    continue;
                }
                try {
                    // Throws for the first side of a relationship seen in this run. The catch
                    // below then skips the Include, the event push and the entry removal for that
                    // side.
                    SnapmirrorStatusInfo relationshipInfo =
                            findMatchedRelationshipInfo(snapMirrorInfo);

                    CustomMonitoringObject smObj =
                            createSCOMSnapMirrorObj(relationshipInfo, filer);

                    discoveryData.Include(smObj);
                    pushToEventLogList(relationshipInfo, filerInfo.SystemName,
                        filerAddress);
                    // This must follow a successful match. Otherwise the parked partner would stay
                    // in allSnapMirrorList and could be paired with a second entry that has the
                    // same paths.
                    removeFoundEntry();
                }
                catch (Exception e) {

                    logger.Error(e.Message, e);
                }
            }

            // log SnapMirror state for volumes and qtrees
            logSnapMirrorState(filer, snapmirrorStatusResult.SnapmirrorStatus, filerVols, filerInfo);
        }

        /// <summary>
        /// Cache the event entry for this snapmirror info for later processing
        /// </summary>
        /// 
        /// <param name="matchedInfo">
        /// the matched SnapMirror status information
        /// </param>
        /// 
        /// <param name="systemName">
        /// the filer system name
        /// </param>
        /// 
        /// <param name="filerAddress">
        /// the filer address
        /// </param>
        private void pushToEventLogList(SnapmirrorStatusInfo matchedInfo, string systemName,
            IPAddress filerAddress) {

            var entryTable = new Hashtable();
            entryTable.Add(keyMatchInfo, matchedInfo);
            entryTable.Add(keyFilerName, systemName);
            entryTable.Add(keyFilerAddress, filerAddress);

            eventLogList.Add(entryTable);
        }

        /// <summary>
        /// Remove found entries
        /// </summary>
        private void removeFoundEntry() {
            if(foundSnapMirrorInfo != null) {
                allSnapMirrorList.Remove(foundSnapMirrorInfo);
            }

            foundSnapMirrorInfo = null;
        }

        /// <summary>
        /// Find the SnapMirror status info for destination to calculate lag time
        /// </summary>
        /// <param name="info">
        /// The source's info.
        /// </param>
        /// 
        /// <returns>
        /// Returns found destination snapmirror info
        /// </returns>
        private SnapmirrorStatusInfo findMatchedRelationshipInfo(SnapmirrorStatusInfo info) {

            foreach(SnapmirrorStatusInfo targetInfo in allSnapMirrorList) {
                try {
                    if (isMatchFound(info, targetInfo)) {

                        // Store the found status to remove from allSnapMirrorList
                        foundSnapMirrorInfo = targetInfo;
                        // The pair is keyed by whichever side is not in "source" state, so the
                        // lag, state and status recorded come from the destination's report. If
                        // both sides report "source", the stored second entry is used.
                        return getRelationshipStateInDestination(info, targetInfo);
                    }
                }
                catch (Exception) {
                    // no match found. continue;
                }
            }
            // if the incomping snapmirror status is not added to the list ONLY then it has a match in later comparison
            // otherwise, no match is found
            allSnapMirrorList.Add(info);

            // The caller catches and logs this for every first-seen side, so one such error per
            // relationship is expected on each run.
            throw new NullReferenceException(string.Format(Properties.Resources.ExceptionMessageNoSnapMirrorMatchFound,
                info.SourceLocation, info.DestinationLocation));
        }

        /// <summary>
        /// Check if match is found between status set one and two.
        /// </summary>
        /// 
        /// <param name="infoOne">
        /// the SnapMirror status information one
        /// </param>
        /// 
        /// <param name="infoTwo">
        /// the SnapMirror status information two
        /// </param>
        /// 
        /// <returns>
        /// true if match is found. Otherwise, false
        /// </returns>
        private bool isMatchFound(SnapmirrorStatusInfo infoOne, SnapmirrorStatusInfo infoTwo) {
            // check exact match first
            string clusterOneSrcVol = infoOne.SourceLocation;
            string clusterOneDestVol = infoOne.DestinationLocation;
            string clusterTwoSrcVol = infoTwo.SourceLocation;
            string clusterTwoDestVol = infoTwo.DestinationLocation;
            // An exact match needs no parsing or lookups. Paths that differ only in how the filer
            // is named, such as an IP address on one side and a host name on the other, fall
            // through to the checks below.
            if(clusterOneSrcVol.Equals(clusterTwoSrcVol) &&
                clusterOneDestVol.Equals(clusterTwoDestVol)) {
                return true;
            }

            // Check for different filername combinations. 
            // Possible combinations:
            // ip-to-ip, ip-to-hostname (or vice-versa), hostname-to-hostname
            // parse volume name
            string[] clusterOneSrcTokens = clusterOneSrcVol.Split(
                new Char[] { ':' });
            // A location must split into exactly "filer:path". Anything with no colon, or with
            // more than one, counts as no match rather than an error thrown to the caller.
            if(clusterOneSrcTokens.Length != 2) {
                logger.Error(string.Format(
                    Properties.Resources.ErrorMessageProblemParsingSMPath, 
                    clusterOneSrcVol));
                return false;
            }

            var clusterOneSrcFilerName = clusterOneSrcTokens[0];
            var clusterOneSrcVolName = clusterOneSrcTokens[1]; 
            string[] clusterTwoSrcTokens = clusterTwoSrcVol.Split(
                new Char[] {':'});
            if(clusterTwoSrcTokens.Length != 2) {
                logger.Error(string.Format(
                    Properties.Resources.ErrorMessageProblemParsingSMPath, 
                    clusterTwoSrcVol));
                return false;
            }

            var clusterTwoSrcFilerName = clusterTwoSrcTokens[0];
            var clusterTwoSrcVolName = clusterTwoSrcTokens[1];

            string[] clusterOneDestTokens = clusterOneDestVol.Split(
                new Char[] {':'});
            if(clusterOneDestTokens.Length != 2) {
                logger.Error(string.Format(
                    Properties.Resources.ErrorMessageProblemParsingSMPath,
                    clusterOneDestVol));
                return false;
            }

            var clusterOneDestFilerName = clusterOneDestTokens[0];
            var clusterOneDestVolName = clusterOneDestTokens[1];
            string[] clusterTwoDestTokens = clusterTwoDestVol.Split(
                new Char[] { ':' });
            if(clusterTwoDestTokens.Length != 2) {
                logger.Error(string.Format(
                    Properties.Resources.ErrorMessageProblemParsingSMPath,
                    clusterTwoDestVol));
                return false;
            }

            var clusterTwoDestFilerName = clusterTwoDestTokens[0];
            var clusterTwoDestVolName = clusterTwoDestTokens[1];
            

            // if the end part volume names are not equal, a match is not found
            if(!(clusterOneSrcVolName.Equals(clusterTwoSrcVolName) )||
                !(clusterOneDestVolName.Equals(clusterTwoDestVolName))) {

                return false;
            }

            // check if src and dest filer names (including physical and mgt names) are the same
            bool check1Result = checkNameIsIPAddress(clusterTwoSrcFilerName);
            bool check2Result = checkNameIsIPAddress(clusterOneSrcFilerName);

            if(check1Result && check2Result) {
                // both are ip addresses
                if(!(clusterTwoSrcFilerName.Trim().Equals(clusterOneSrcFilerName.Trim()))) {
                    return false;
                }
            }
            else {
                // at least one is not ip address, do lookup
                Controller clusterOneSrcFiler =
                    lookupController(clusterOneSrcFilerName);

                Controller clusterTwoSrcFiler =
                    lookupController(clusterTwoSrcFilerName);

                // Names that resolve to controllers with the same management IP address count as
                // the same filer. This covers an IP address on one side and a host name on the
                // other.
                if(!(clusterOneSrcFiler.MC_IpAddress.Equals(
                    clusterTwoSrcFiler.MC_IpAddress))) {

                    return false;
                }
            }

            check1Result = checkNameIsIPAddress(clusterOneDestFilerName);
            check2Result = checkNameIsIPAddress(clusterTwoDestFilerName);

            if(check1Result && check2Result) {
                // both are ip addresses
                if(!(clusterOneDestFilerName.Equals(clusterTwoDestFilerName))) {

                    return false;
                }
            }
            else {
                // at least one is not ip address, do lookup
                Controller clusterOneDestFiler =
                    lookupController(clusterOneDestFilerName);

                Controller clusterTwoDestFiler =
                    lookupController(clusterTwoDestFilerName);

                if(!(clusterOneDestFiler.MC_IpAddress.Equals(
                    clusterTwoDestFiler.MC_IpAddress))) {

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Lookup controller by filer name
        /// </summary>
        /// 
        /// <param name="filerName">
        /// The filer system name
        /// </param>
        /// 
        /// <returns>
        /// Return controller object if found. Otherwise, an exception is thrown.
        /// </returns>
        private Controller lookupController(string filerName) {
            Controller controller = null;
            List<string> criterias = new List<string>();
            // Single quotes are doubled so that a name containing a quote still forms a valid
            // criteria string. A null name yields the literal criteria "== ''".
            var escapedFilerName = filerName == null ? null : filerName.Replace("'", "''");
            var filerAddressCriteria = "ipAddress == '" + escapedFilerName + "'";
            var filerNameCriteria = "name == '" + escapedFilerName + "'";
            // The LIKE criterion lets a short host name such as filer1 match a controller stored
            // under a fully qualified name such as filer1.example.
            var filerDomainNameCriteria = "name LIKE '" + escapedFilerName + ".%'";
            criterias.Add(filerAddressCriteria);
            criterias.Add(filerNameCriteria);
            criterias.Add(filerDomainNameCriteria);
            List<MonitoringObject> filerObjs =
                ControllerUtils.GetSCOMControllerWithMultiOrCriteria(
                    managementGroup, criterias);

            // When several controllers satisfy the criteria, only the first returned is used.
            if(filerObjs.Count > 0) {
                controller = new Controller(filerObjs[0], managementGroup);
            }
            else {
                throw new GaldaLorControllerNotFoundException(string.Format(
                    Properties.Resources.ExceptionMessageControllerNotFoundInDB,
                    filerName));
            }

            return controller;
        }

        /// <summary>
        /// Check if a name is an IP address type.
        /// </summary>
        /// 
        /// <param name="checkName">
        /// name needs to be checked
        /// </param>
        /// 
        /// <returns>
        /// true if name is an IP address type
        /// </returns>
        private bool checkNameIsIPAddress(string checkName) {
            try {
                // Any parse failure, including a null name, means "not an IP address"; the caller
                // then falls back to a controller lookup.
                IPAddress.Parse(checkName);
                return true;
            }
            catch(Exception) {
                return false;
            }
        }

        /// <summary>
        /// Get Relationship state in its destination
        /// </summary>
        /// 
        /// <param name="infoOne">
        /// SnapMirror status info one
        /// </param>
        /// 
        /// <param name="infoTwo">
        /// SnapMirror status info two
        /// </param>
        /// 
        /// <returns>
        /// Returns relationship info that state is not "source"
        /// </returns>
        private SnapmirrorStatusInfo getRelationshipStateInDestination(
            SnapmirrorStatusInfo infoOne, SnapmirrorStatusInfo infoTwo) {

            // The comparison is exact and case-sensitive, so any other spelling of "source" is
            // treated as a destination state.
            if(!("source".Equals(infoOne.State))) {
                return infoOne;
            }

            return infoTwo;
        }

        /// <summary>
        /// Log SnapMirror Monitoring event message to event log for event workFlow to pick up.
        /// </summary>
        /// <param name="snapmirrorInfo">
        /// SnapmirrorStatusInfo object hold the SnapMirror status information
        /// </param>
        /// <param name="systemName">
        /// The Data ONTAP system name
        /// </param>
        /// <param name="filerAddress">
        /// The filer IP address
        /// </param>
        private void logSnapMirrorRelationshipEvent(SnapmirrorStatusInfo snapmirrorInfo, string systemName, 
            IPAddress filerAddress) {

            var logMessage = new StringBuilder();
            logMessage.Append(String.Format(Properties.Resources.EventLogControllerArgument, systemName));
            logMessage.Append(Events.EventSeparator);
            logMessage.Append(String.Format(Properties.Resources.EventLogAddressArgument, filerAddress.ToString()));
            logMessage.Append(Events.EventSeparator);
            logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorSourceArgument, 
                snapmirrorInfo.SourceLocation));
            logMessage.Append(Events.EventSeparator);
            logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorDestinationArgument,
                snapmirrorInfo.DestinationLocation));
            logMessage.Append(Events.EventSeparator);
            logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorStateArgument, snapmirrorInfo.State));
            logMessage.Append(Events.EventSeparator);
            logMessage.Append(Events.EventSeparator);

            // default errorType to Information
            var eventId = Events.SnapMirrorEventID.SnapMirrorStateUnknown;
            var errorType = EventLogEntryType.Information;

            // The state string is mapped to SnapMirrorStates and compared as an int, because the
            // enum values are not in declaration order.
            var snapmirrorState = ((int) SnapMirrorUtils.mapSnapMirrorState(snapmirrorInfo.State));
            switch (snapmirrorState) {
                case (int) SnapMirrorStates.Snapmirrored:
                    eventId = Events.SnapMirrorEventID.SnapMirrorInfoMessage;
                    errorType = EventLogEntryType.Information;
                    logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorInState, "snapmirrored"));
                    break;

                case (int) SnapMirrorStates.Quiesced:
                    eventId = Events.SnapMirrorEventID.SnapMirrorInfoMessage;
                    errorType = EventLogEntryType.Information;
                    logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorInState, "quiesced"));
                    break;

                // A source-state relationship produces an Information event with no state line
                // appended.
                case (int) SnapMirrorStates.Source:
                    eventId = Events.SnapMirrorEventID.SnapMirrorInfoMessage;
                    errorType = EventLogEntryType.Information;
                    break;

                case (int) SnapMirrorStates.Unknown:
                    eventId = Events.SnapMirrorEventID.SnapMirrorStateUnknown;
                    errorType = EventLogEntryType.Information;
                    logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorInState, "unknown"));
                    break;

                case (int) SnapMirrorStates.Broken:
                    eventId = Events.SnapMirrorEventID.SnapMirrorCriticalMessage;
                    errorType = EventLogEntryType.Error;
                    logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorInState, "broken-off"));
                    break;

                case (int) SnapMirrorStates.Uninitialized:
                    eventId = Events.SnapMirrorEventID.SnapMirrorWarningMessage;
                    errorType = EventLogEntryType.Warning;
                    logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorInState, "uninitialized"));
                    break;

                default:
                    eventId = Events.SnapMirrorEventID.SnapMirrorInfoMessage;
                    errorType = EventLogEntryType.Information;
                    break;
            }

            logMessage.Append(Events.EventSeparator);

            // check lag thresholds
            // ensure the threhold is converted to seconds
            var lagTime = Convert.ToUInt64(snapmirrorInfo.LagTime);
            // With the defaults, 4320 minutes × 60 = 259200 s (3 days) for warning and 8640 × 60 =
            // 518400 s (6 days) for critical. A lag of 300000 s gives a warning showing 5000
            // minutes.
            ulong lagWarningThresholdSeconds = lagWarningThreshold * SecondsPerMinute;
            ulong lagErrorThresholdSeconds = lagErrorThreshold * SecondsPerMinute;
            ulong currentLagTimeMinutes;
            // Normal ordering, where warning is not above critical: critical is tested first, so a
            // lag past both thresholds reports only the critical message.
            if (lagWarningThresholdSeconds <= lagErrorThresholdSeconds) {
                if (lagTime >= lagErrorThresholdSeconds) {
                    eventId = Events.SnapMirrorEventID.SnapMirrorCriticalMessage;
                    errorType = EventLogEntryType.Error;
                    currentLagTimeMinutes = lagTime / SecondsPerMinute;
                    logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorExceedsCriticalThreshold,
                        currentLagTimeMinutes, lagErrorThreshold));
                }
                else if (lagTime >= lagWarningThresholdSeconds) {

                    // can only go to warning if the state passes all other threshold checks
                    errorType = Events.WorstOf(errorType, EventLogEntryType.Warning);

                    // catch the case where the state is a warning when it passes all other checks
                    if (errorType == EventLogEntryType.Warning) {
                        eventId = Events.SnapMirrorEventID.SnapMirrorWarningMessage;
                        currentLagTimeMinutes = lagTime / SecondsPerMinute;
                        logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorExceedsWarningThreshold,
                            currentLagTimeMinutes, lagWarningThreshold));
                    }
                    else {
                        eventId = Events.SnapMirrorEventID.SnapMirrorCriticalMessage;
                        currentLagTimeMinutes = lagTime / SecondsPerMinute;
                        logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorExceedsCriticalThreshold,
                            currentLagTimeMinutes, lagErrorThreshold));
                    }
                }
            }
            else {
                if (lagTime >= lagWarningThresholdSeconds) {

                    // can only go to warning if the state passes all other threshold checks
                    errorType = Events.WorstOf(errorType, EventLogEntryType.Warning);

                    // catch the case where the state is a warning when it passes all other checks
                    if (errorType == EventLogEntryType.Warning) {
                        eventId = Events.SnapMirrorEventID.SnapMirrorWarningMessage;
                        currentLagTimeMinutes = lagTime / SecondsPerMinute;
                        logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorExceedsWarningThreshold,
                            currentLagTimeMinutes, lagWarningThreshold));
                    }
                    else {
                        eventId = Events.SnapMirrorEventID.SnapMirrorCriticalMessage;
                        currentLagTimeMinutes = lagTime / SecondsPerMinute;
                        logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorExceedsCriticalThreshold,
                            currentLagTimeMinutes, lagErrorThreshold));
                    }
                } 
                else if (lagTime >= lagErrorThresholdSeconds) {
                    eventId = Events.SnapMirrorEventID.SnapMirrorCriticalMessage;
                    errorType = EventLogEntryType.Error;
                    currentLagTimeMinutes = lagTime / SecondsPerMinute;
                    logMessage.Append(String.Format(Properties.Resources.EventLogSnapMirrorExceedsCriticalThreshold,
                        currentLagTimeMinutes, lagErrorThreshold));
                }
            }

            logMessage.Append(Events.EventSeparator);

            // Each event is tagged with the SnapMirror object type as its category, so the event
            // workflow can tell these apart from volume and qtree events written below.
            eventLog.WriteEntry(logMessage.ToString(),
                errorType,
                (int) eventId,
                (short) Events.EventCategory.SNAPMIRROR);
        }

        /// <summary>
        /// Filter filer volume list to only traditional volumes
        /// </summary>
        /// <param name="filerVolumes">VolumeInfo[] hold filer volumes</param>
        /// <returns>
        /// traditional volume list
        /// </returns>
        public static List<VolumeInfo> filerTradVolumes(VolumeInfo[] filerVolumes) {
            var tradInfo = new List<VolumeInfo>();

            foreach (VolumeInfo info in filerVolumes) {
                // The type comparison ignores case; a volume with a null Type would throw here and
                // fail the whole controller.
                if (info.Type.Equals("trad", StringComparison.InvariantCultureIgnoreCase)) {
                    tradInfo.Add(info);
                }
            }

            return tradInfo;
        }

        /// <summary>
        /// Check is the snapmirror relationship is within a traditional volume
        /// </summary>
        /// <param name="snapMirrorInfo">snapmirror info</param>
        /// <param name="tradVols">traditional volume list</param>
        /// <param name="filerInfo">the Data ONTAP system info</param>
        /// <returns>
        /// returns true if the snapmirror relationship is within traditional volume.
        /// Otherwise, false
        /// </returns>
        private bool resideInTradVolume(SnapmirrorStatusInfo snapMirrorInfo, 
            List<VolumeInfo> tradVols, SystemInfo filerInfo) {

            var sourceLocation = snapMirrorInfo.SourceLocation;
            var destinationLocation = snapMirrorInfo.DestinationLocation;

            foreach (VolumeInfo tradInfo in tradVols) {
                // if source volume path or destination volume path contains this traditional volume
                // ignore the snapmirror relationship
                var tradPattern = new Regex("^" + filerInfo.SystemName + ":" + tradInfo.Name + "$");
                var tradQtreePath =
                    new Regex("^" + filerInfo.SystemName + ":/vol/" + tradInfo.Name + "/(?<qtreename>\\S+)");
                // A relationship is skipped if either end lies in a traditional volume on this
                // controller; an end on another controller is never matched here.
                if (tradPattern.Match(sourceLocation).Success || tradQtreePath.Match(sourceLocation).Success ||
                    tradPattern.Match(destinationLocation).Success ||
                    tradQtreePath.Match(destinationLocation).Success) {

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts an SDK snapmirror info into an SCOM ControllerSnapMirror info object.
        /// </summary>
        /// <param name="info">
        /// The source's info.
        /// </param>
        /// <param name="filer">
        /// The filer.
        /// </param>
        /// <returns>
        /// the SCOM object to return
        /// </returns>
        /// <exception cref="MonitoringException">
        /// thrown when the keys or the display name are not set
        /// </exception>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", MessageId = "System.Convert.ToInt64(System.String)"
            )]
        public ControllerSnapMirror createSCOMSnapMirrorObj(SnapmirrorStatusInfo info, NaFiler filer) {
            var controllerMirror = new ControllerSnapMirror(managementGroup);

            controllerMirror.SetKeySourcePath(info.SourceLocation);
            controllerMirror.SetKeyDestinationPath(info.DestinationLocation);
            // LagTime is parsed as a signed seconds count and shown as days, hours and minutes.
            // Any seconds remainder is dropped.
            controllerMirror.MC_Lag = calculateLagTime(Convert.ToInt64(info.LagTime));
            controllerMirror.MC_State = info.State;
            controllerMirror.MC_Status = info.Status;
            controllerMirror.MC_DisplayName = string.Format(Properties.Resources.ControllerSnapMirrorObjDisplayName,
                info.SourceLocation,
                info.DestinationLocation);

            // Key and display-name checks run before the object is returned, so an incomplete
            // object never reaches discoveryData.Include.
            var isKeySet = controllerMirror.CheckKeyValuesSet();
            if (!isKeySet) {
                throw new MonitoringException(Properties.Resources.ControllerSnapMirrorKeysNotSet);
            }

            var isDisplayNameSet = controllerMirror.CheckDisplayNameSet();
            if (!isDisplayNameSet) {
                throw new MonitoringException(Properties.Resources.ControllerSnapMirrorDisplayNameNotSet);
            }

            return controllerMirror;
        }

        /// <summary>
        /// Calculate SnapMirror relationship lag time in string value
        /// </summary>
        /// <param name="lagTime">SnapMirror relationship lag time</param>
        /// <returns>returns lag time as string value</returns>
        private string calculateLagTime(long lagTime) {
            var lagTimeString = new StringBuilder();
            // Example: 93784 s is 1 day, 2 hours, 3 minutes and 4 seconds, which gives "1 <day>, 2
            // <hours>, 3 <minutes>" using the resource unit words. Days are not capped, so 40 days
            // stay as 40 days.
            var lagSpan = TimeSpan.FromSeconds(lagTime);
            var days = lagSpan.Days;
            var hours = lagSpan.Hours;
            var minutes = lagSpan.Minutes;

            var separator = ",";
            var space = " ";

            formatValueWithUnit(lagTimeString, days, Properties.Resources.StringDay,
                Properties.Resources.StringDays);

            lagTimeString.Append(separator);
            lagTimeString.Append(space);

            formatValueWithUnit(lagTimeString, hours, Properties.Resources.StringHour,
                Properties.Resources.StringHours);

            lagTimeString.Append(separator);
            lagTimeString.Append(space);

            formatValueWithUnit(lagTimeString, minutes, Properties.Resources.StringMinute,
                    Properties.Resources.StringMinutes);

            return lagTimeString.ToString();
        }

        /// <summary>
        /// Format values with time unit string. Whether the unit should be
        /// singular unit or plural unit form.
        /// </summary>
        /// <param name="lagTimeString">the string to appendd value with unit</param>
        /// <param name="value">the value to be appended to the string</param>
        /// <param name="singleUnit">singular unit form</param>
        /// <param name="multiUnit">plural unit form</param>
        private void formatValueWithUnit(StringBuilder lagTimeString, int value, string singleUnit,
            string multiUnit) {

            // Zero, and any negative component from a negative lag, is written as "0" with the
            // plural unit.
            if (value < 1) {
                lagTimeString.Append("0 " + multiUnit);
            }

            if (value == 1) {
                lagTimeString.Append(formatTimeString(value, singleUnit));
                return;
            }

            if (value > 1) {
                lagTimeString.Append(formatTimeString(value, multiUnit));
                return;
            }
        }

        /// <summary>
        /// Format value and unit
        /// </summary>
        /// <param name="value">value to be formated</param>
        /// <param name="unit">the unit needs to be attached to the value</param>
        /// <returns>returns the combinged formated string of value and unit</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1304:SpecifyCultureInfo", MessageId = "System.UInt64.ToString"
            )]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.UInt64.ToString"
            )]
        private string formatTimeString(int value, string unit) {
            const string space = " ";
            return value.ToString() + space + unit;
        }

        /// <summary>
        /// Create SNAPSHOT discovery connector for the snapshot
        /// </summary>
        /// <returns>Returns SNAPSHOT discovery connector</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format")]
        private MonitoringConnector createSnapMirrorConnector() {
            MonitoringConnector connector = null;
            // This fixed id identifies the same connector on every run, so discovery data from
            // earlier runs is replaced rather than duplicated.
            var connectorId = new Guid("29873335-ACF1-40aa-8FF4-94C1D864B2E7");

            var fxAdmin = managementGroup.GetConnectorFrameworkAdministration();
            try {
                managementGroup.Reconnect();
                connector = fxAdmin.GetMonitoringConnector(connectorId);
            }
            catch (ObjectNotFoundException e) {
                logger.DebugFormat(
                    Properties.Resources.ControllerSnapMirrorConnectorCreateDebugMsg, 
                    connectorId, e.Message);

                // create SNAPSHOT discovery connector 
                ConnectorInfo info = new ConnectorInfo();
                info.Description = Properties.Resources.ControllerSnapMirrorConnectorDescription;
                info.DisplayName = Properties.Resources.ControllerSnapMirrorConnectorName;
                info.Name = Properties.Resources.ControllerSnapMirrorConnectorName;
                // Discovery data under this connector is not managed by the connector itself, so
                // it is not tied to connector ownership.
                info.DiscoveryDataIsManaged = false;

                connector = fxAdmin.Setup(info, connectorId);
            } 
            catch(ServerDisconnectedException e) {
                logger.Warn(Properties.Resources.ConnectionDropMsg, e);
                managementGroup.Reconnect();
                fxAdmin = managementGroup.GetConnectorFrameworkAdministration();
                connector = fxAdmin.GetMonitoringConnector(connectorId);
            }
                

            // A connector must be initialized before discovery data can be committed through it.
            if (connector != null && !connector.Initialized) {
                connector.Initialize();
            }

            return connector;
        }

        #endregion Discovery

        /// <summary>
        /// Writes one event per flex volume and one per non-root qtree on this controller. Volumes
        /// and qtrees without recorded transfer errors get an Information event, so earlier error
        /// states can clear.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private bool logSnapMirrorState(NaFiler filer, SnapmirrorStatusInfo[] snapMirrorInfo,
            VolumeInfo[] volumes, SystemInfo filerInfo) {

            if (filer == null) {
                logger.Error(Properties.Resources.ErrorMessageFailToConnectToFiler);
                return false;
            }

            logger.Debug(string.Format(Properties.Resources.DebugMessageLogSnapMirrorState, filer.Address));

            if (eventLog == null) {
                logger.Error(Properties.Resources.ErrorMessageGetEventLog);
                return false;
            }

            // No relationships is not a failure, so nothing is written and true is returned.
            if (snapMirrorInfo == null || snapMirrorInfo.Length == 0) {
                logger.Debug(Properties.Resources.DebugMessageFailToGetSystemInfo);
                return true;
            }

            var volSnapMirrorErrors = new Dictionary<string, int>();
            var qtreeSnapMirrorErrors = new Dictionary<string, int>();
            var volumesHavingSnapMirrorErrors = new HashSet<string>();
            var qtreesHavingSnapMirrorErrors = new HashSet<string>();

            // The expire event will (hopefully) clear the state
            // and clean up anything left. If we don't have an entry for the volume or qtree
            // Then it's in Ok state, and can be cleared (since we can't generate
            // Additional entries to clear them..

            // compose something that will match our filer name under ontap, like (filer1:)

            var filerNamePrefix = filerInfo.SystemName + ":";
            var volPattern = new Regex("^" + filerInfo.SystemName + ":(?<volname>\\S+)$");

            var mirrorDestinationPattern =
                new Regex("^" + filerInfo.SystemName + ":/vol/(?<volname>\\S+)/-");

            var qtreePattern =
                new Regex("^" + filerInfo.SystemName + ":/vol/(?<volname>\\S+)/(?<qtreename>\\S+)");


            foreach (SnapmirrorStatusInfo info in snapMirrorInfo) {
                try {
                    // does the source or destination location have an error
                    var gotError = !string.IsNullOrEmpty(info.CurrentTransferError);

                    // Does the source path start with this filer name?
                    // We identify the "Source" of the snapmirror as being where it's source
                    // is also on this filer. If you have a source somewhere else, then you'll 
                    // need to look at the destination for this
                    string srcVolName = null;
                    string srcQtreeName = null;
                    if (info.SourceLocation.StartsWith(filerNamePrefix, StringComparison.InvariantCultureIgnoreCase)) {

                        Match match = mirrorDestinationPattern.Match(info.SourceLocation);
                        if (match.Success) {
                            // add volume off of a mirror destination path
                            srcVolName = match.Groups["volname"].Value;
                            volumesHavingSnapMirrorErrors.Add(srcVolName);
                            if (gotError) {
                                int count;
                                if (volSnapMirrorErrors.TryGetValue(srcVolName, out count)) {
                                    volSnapMirrorErrors[srcVolName] = count + 1;
                                }
                                else {
                                    volSnapMirrorErrors.Add(srcVolName, 1);
                                }

                            }
                        }
                            // otherwise, see if it's a mirrored qtree
                        else if ((match = qtreePattern.Match(info.SourceLocation)).Success) {
                            // add volume and qtree off of a mirror destination path
                            srcVolName = match.Groups["volname"].Value;
                            srcQtreeName = match.Groups["qtreename"].Value;

                            string volQtreeName = srcVolName
                                                  + "/"
                                                  + srcQtreeName;

                            qtreesHavingSnapMirrorErrors.Add(volQtreeName);
                            if (gotError) {
                                int count;
                                if (qtreeSnapMirrorErrors.TryGetValue(volQtreeName, out count)) {
                                    qtreeSnapMirrorErrors[volQtreeName] = count + 1;
                                }
                                else {
                                    qtreeSnapMirrorErrors.Add(volQtreeName, 1);
                                }

                            }
                        }
                            // otherwise, see if this is a volume being mirrored
                        else if ((match = volPattern.Match(info.SourceLocation)).Success) {
                            // see if the source path was for a volume - see if any qtree errors are under this
                            srcVolName = match.Groups["volname"].Value;
                            volumesHavingSnapMirrorErrors.Add(srcVolName);
                            if (gotError) {
                                int count;
                                if (volSnapMirrorErrors.TryGetValue(srcVolName, out count)) {
                                    volSnapMirrorErrors[srcVolName] = count + 1;
                                }
                                else {
                                    volSnapMirrorErrors.Add(srcVolName, 1);
                                }

                            }
                        }
                    }

                    // Does the destination path start with this filer name?
                    // We identify the "Destination" of the snapmirror as being where it's destination
                    // is also on this filer. If you have a destination somewhere else, then you'll 
                    // need to look at the source for this
                    if (info.DestinationLocation.StartsWith(filerNamePrefix, StringComparison.InvariantCultureIgnoreCase)) {
                        Match match;
                        // see if it's a mirrored qtree
                        if ((match = qtreePattern.Match(info.DestinationLocation)).Success) {
                            srcVolName = match.Groups["volname"].Value;
                            srcQtreeName = match.Groups["qtreename"].Value;

                            string volQtreeName = srcVolName
                                                  + "/"
                                                  + srcQtreeName;

                            qtreesHavingSnapMirrorErrors.Add(volQtreeName);
                            if (gotError) {
                                int count;
                                if (qtreeSnapMirrorErrors.TryGetValue(volQtreeName, out count)) {
                                    qtreeSnapMirrorErrors[volQtreeName] = count + 1;
                                }
                                else {
                                    qtreeSnapMirrorErrors.Add(volQtreeName, 1);
                                }

                            }
                        }
                            // otherwise, see if this is a volume being mirrored
                        else if ((match = volPattern.Match(info.DestinationLocation)).Success) {
                            // see if the source path was for a volume - see if any qtree errors are under this
                            srcVolName = match.Groups["volname"].Value;
                            volumesHavingSnapMirrorErrors.Add(srcVolName);
                            if (gotError) {
                                int count;
                                if (volSnapMirrorErrors.TryGetValue(srcVolName, out count)) {
                                    volSnapMirrorErrors[srcVolName] = count + 1;
                                }
                                else {
                                    volSnapMirrorErrors.Add(srcVolName, 1);
                                }

                            }
                        }
                    }
                }
                catch (Exception e) {

                    // do nothing, continue with the next snapmirror relationship
                    logger.Info(e.Message, e);
                }
            }

            // Now, we need to log a message either way - we log an error if we had an error, otherwise, an Ok event
            foreach (VolumeInfo vol in volumes) {
                // skip non-flex volumes
                if (!vol.Type.Equals("flex", StringComparison.InvariantCultureIgnoreCase)) {
                    continue;
                }

                string volName = vol.Name;


                var volSnapMirrorEvent = new StringBuilder();

                var eventLogEntryType = EventLogEntryType.Information;
                var eventID = Events.VolumeEventID.VOLUME_SNAPMIRROR_OK;

                // first, write the error event
                // if the volume is listed in the hash then it had 1 or more source/destination path with errors
                if (volumesHavingSnapMirrorErrors.Contains(vol.Name)) {
                    int count = 0;
                    if (volSnapMirrorErrors.TryGetValue(vol.Name, out count)) {
                        volSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogVolumeSnapMirrorError,
                            vol.Name, count));
                        volSnapMirrorEvent.Append(Events.EventSeparator);
                        eventLogEntryType = EventLogEntryType.Error;
                        eventID = Events.VolumeEventID.VOLUME_SNAPMIRROR_ERROR;
                    }
                    else {
                        volSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogVolumeSnapMirrorOK,
                            vol.Name));
                        volSnapMirrorEvent.Append(Events.EventSeparator);
                        eventLogEntryType = EventLogEntryType.Information;
                        eventID = Events.VolumeEventID.VOLUME_SNAPMIRROR_OK;
                    }
                }

                // always populate these fields
                volSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogControllerArgument,
                    filerInfo.SystemName));
                volSnapMirrorEvent.Append(Events.EventSeparator);
                volSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogAddressArgument, filer.Address));
                volSnapMirrorEvent.Append(Events.EventSeparator);
                volSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogVolumeUuidArgument, vol.Uuid));
                volSnapMirrorEvent.Append(Events.EventSeparator);
                // save that event

                eventLog.WriteEntry(volSnapMirrorEvent.ToString(),
                    eventLogEntryType,
                    (int) eventID,
                    (short) Events.EventCategory.VOLUME);

                // now, go through the qtrees (we get the qtrees this way because we need
                // The volume uuid - which we need to put on the qtree
                QtreeInfo[] qtrees = ZAPIUtils.GetQTreeList(filer, vol);
                foreach (QtreeInfo qtree in qtrees) {
                    if (!qtree.Id.HasValue) {
                        continue;
                    }

                    // skip the 0 qtree 
                    if (qtree.Id.Value == 0) { 
                        continue; 
                    }

                    var qtreeSnapMirrorEvent = new StringBuilder();
                    var eventType = EventLogEntryType.Information;
                    var eventIdentifier = Events.QtreeEventID.QTREE_SNAPMIRROR_OK;

                    // fully qualified qtree name
                    var fullQtreeName = "/vol/" + qtree.Volume + "/" + qtree.Qtree;

                    // This key has the same "volume/qtree" form as the keys built from the
                    // relationship paths above, so it must be kept in step with them.
                    string volQtreeName = qtree.Volume + "/" + qtree.Qtree;
                    // if the qtree is listed in the hash then it had 1 or more source/destination path with errors
                    if (qtreesHavingSnapMirrorErrors.Contains(volQtreeName)) {
                        int count = 0;
                        if (qtreeSnapMirrorErrors.TryGetValue(volQtreeName, out count)) {
                            qtreeSnapMirrorEvent.Append(
                                String.Format(Properties.Resources.EventLogQtreeSnapMirrorErrors,
                                fullQtreeName, count));
                            qtreeSnapMirrorEvent.Append(Events.EventSeparator);
                            eventType = EventLogEntryType.Error;
                            eventIdentifier = Events.QtreeEventID.QTREE_SNAPMIRROR_ERROR;
                        }
                        else {
                            qtreeSnapMirrorEvent.Append(
                                String.Format(Properties.Resources.EventLogQtreeSnapMirrorOK, fullQtreeName));
                            qtreeSnapMirrorEvent.Append(Events.EventSeparator);
                            eventType = EventLogEntryType.Information;
                            eventIdentifier = Events.QtreeEventID.QTREE_SNAPMIRROR_OK;
                        }
                    }

                    // always populate these fields
                    qtreeSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogControllerArgument,
                        filerInfo.SystemName));
                    qtreeSnapMirrorEvent.Append(Events.EventSeparator);
                    qtreeSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogAddressArgument,
                        filer.Address));
                    qtreeSnapMirrorEvent.Append(Events.EventSeparator);
                    qtreeSnapMirrorEvent.Append(String.Format(Properties.Resources.EventLogQtreeUidArgument,
                        vol.Uuid + "_" + qtree.Id.Value));
                    qtreeSnapMirrorEvent.Append(Events.EventSeparator);
                    // save that event

                    eventLog.WriteEntry(qtreeSnapMirrorEvent.ToString(),
                        eventType,
                        (int) eventIdentifier,
                        (short) Events.EventCategory.QTREE);
                }
            }

            return true;
        }

        /// <summary>
        /// Push snapmirror lag time to datawarehouse for snapmirror lag time report.
        /// </summary>
        /// <param name="mgtServer">the management group server</param>
        public void pushSnapMirrorLagTimeForReportToDB(string mgtServer) {
            init(mgtServer);
            var genMonitoringCls = ControllerSnapMirror.GetMonitoringClass(managementGroup);
            var smObjList = managementGroup.GetMonitoringObjects(genMonitoringCls);

            var lagLookupMap = new Dictionary<string, SMLagLookup>();
            var hMap = new Dictionary<string, Controller>();
            foreach (MonitoringObject smObj in smObjList) {
                try {
                    var genSMObj = new ControllerSnapMirror(smObj, managementGroup);
                    // Lag stored on the object as days/hours/minutes text is converted back to
                    // hours for the performance data.
                    var lagTime = SnapMirrorUtils.ParseLagTimeToHours(genSMObj.MC_Lag);

                    // create performance data
                    var smLagPerf = new CustomMonitoringPerformanceData(
                        ControllerSnapMirror.GetMonitoringClass(managementGroup).Name,
                        "SnapMirror Longest Lag Time",
                        lagTime);

                    smLagPerf.InstanceName = genSMObj.MC_DisplayName;
                    smLagPerf.TimeSampled = DateTime.UtcNow;

                    // add the monitor object into the DB
                    smObj.InsertCustomMonitoringPerformanceData(smLagPerf);

                    // Relationships are grouped under the destination controller's name, which is
                    // used for the per-controller average below.
                    var filerObj = lookupDestinationController(genSMObj.MC_DestinationPath, hMap);
                    if (lagLookupMap.ContainsKey(filerObj.MC_Name)) {
                        lagLookupMap[filerObj.MC_Name].addLagTime(genSMObj.MC_Lag);
                    }
                    else {
                        lagLookupMap.Add(filerObj.MC_Name, new SMLagLookup(filerObj));
                        lagLookupMap[filerObj.MC_Name].addLagTime(genSMObj.MC_Lag);
                    }
                }
                catch (Exception e) {
                    // One object that cannot be read, parsed or resolved to a controller is
                    // skipped; the others still get recorded.
                    logger.Error(e.Message, e);
                    continue;
                }
            }

            // optimized to O(n)
            foreach (string filerName in lagLookupMap.Keys) {
                try {
                    var avgLagTime = lagLookupMap[filerName].getAverageLagTimeInHours();
                    var avgLagPerf = new CustomMonitoringPerformanceData(Controller.GetMonitoringClass(managementGroup).Name,
                        "SnapMirror Average Lag Time Per Controller",
                        avgLagTime);

                    // The instance name is the controller's IP address, so report rows per
                    // controller are keyed by address.
                    avgLagPerf.InstanceName = lagLookupMap[filerName].ControllerGenObject.MC_IpAddress;
                    avgLagPerf.TimeSampled = DateTime.UtcNow;

                    // add the average lag time of the snapmirror relationship on the controller
                    managementGroup.GetMonitoringObject(
                        lagLookupMap[filerName].ControllerGenObject.Id.Value)
                                   .InsertCustomMonitoringPerformanceData(avgLagPerf);
                }
                catch (Exception e) {
                    logger.Error(e.Message, e);
                    continue;
                }
            }
        }

        /// <summary>
        /// Lookup controller object by facility using destination path for 
        /// optimization from O(n^2) to O(n)
        /// </summary>
        /// <param name="destPath">the snapmirror destination path</param>
        /// <param name="hashMap">cache of controllers already looked up by filer name</param>
        /// <returns>the destination controller</returns>
        private Controller lookupDestinationController(string destPath, Dictionary<string, Controller> hashMap) {
            string[] destTokens = destPath.Split(new Char[] {':'});
            // A destination path without exactly one colon cannot name its filer, so the
            // relationship is left out of the per-controller average.
            if(destTokens.Length != 2) {
                logger.Error(string.Format(
                    Properties.Resources.ErrorMessageProblemParsingSMPath, destPath));
                throw new Exception(string.Format(
                    Properties.Resources.ErrorMessageProblemParsingSMPath, destPath));
            }

            var destFilerName = destTokens[0];
            // Lookups are cached per destination filer name for this run, so each distinct name
            // costs at most one query to the management group.
            if(hashMap.ContainsKey(destFilerName)) {
                return hashMap[destFilerName];
            }

            // lookup not cached yet
            var destFiler =
                lookupController(destFilerName);
            hashMap.Add(destFilerName, destFiler);

            return destFiler;
        }
    }
}
