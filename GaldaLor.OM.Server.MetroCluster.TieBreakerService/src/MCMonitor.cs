/*
 * Watches one MetroCluster controller pair on its own thread. It decides when to force a cluster
 * takeover on the surviving controller and issues it. Each iteration sleeps for the configured
 * interval, fetches the pair's config from the MCMasterMonitor singleton, and, when the config is
 * valid and enabled, probes both sides by ping, API connection, cf status and aggregate mirror
 * state. A takeover needs four things: one side unreachable, the other reporting interconnect down
 * with partner ERROR or WAITING, its root aggregate mirror degraded, and that degradation younger
 * than RpoSeconds. Before the takeover the unreachable node is optionally powered off through its
 * RLM. Degradation start times persist across iterations in per-side fields. Outcomes are written
 * to a Windows event log, or to log4net when that log could not be opened.
 */
using System;
using System.Net.NetworkInformation;
using log4net;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Cf;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.OM.Server.MetroCluster.Library;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;
using System.Threading;
using System.Reflection;
using System.Diagnostics;

namespace GaldaLor.OM.Server.MetroCluster.TieBreakerService
{
    class MCMonitor
    {
        private static readonly ILog log = LogManager.GetLogger
            (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        public static readonly String WINDOWS_LOG_SOURCE = "DataONTAP MCTB Service";
        public static readonly String WINDOWS_LOG_NAME = "AppWatch";
        /// <summary>
        /// Event IDs written with takeover outcomes. A successful fencing request is logged with ID
        /// 0 instead.
        /// </summary>
        private enum MCTBServiceEvent { MCTB_CFOD_SUCCEEDED = 21000, MCTB_CFOD_FAILED = 21001 };

        /// <summary>
        /// Static, so one instance is shared by every monitor thread.
        /// </summary>
        private static SCOMTaskClass taskClass = new SCOMTaskClass();
        /// <summary>
        /// A DateTime of zero ticks serves as the "no degradation seen" marker in the two per-side
        /// timestamps.
        /// </summary>
        private static DateTime nullTime = new DateTime(0);
        /// <summary>
        /// Initialized once when the class is first used. It stays null if the source or log could
        /// not be set up.
        /// </summary>
        private static EventLog eventLog = GetEventLog();

        private Thread thread;
        private bool paused;
        private bool stopped;
        private String name1;
        private String name2;
        private String address1;
        private String address2;
        private String rlmAddress1;
        private String rlmAddress2;
        private String uuid;
        /// <summary>
        /// Refreshed from the master on every iteration. It also sets the next sleep length, so it
        /// must be assigned before the next loop pass.
        /// </summary>
        private MCTB_Config config;
        /// <summary>
        /// When side 1 was first seen degraded, or nullTime if it is not currently degraded. It
        /// feeds the RPO check and is written only by this monitor's thread.
        /// </summary>
        private DateTime timeOfFirstDegradation1;
        private DateTime timeOfFirstDegradation2;

        /// <summary>
        /// Index 0 of each array is side 1 and index 1 is side 2. The master passes only arrays
        /// already validated to hold exactly two elements.
        /// </summary>
        public MCMonitor(String uuidIN, String[] names, String[] addresses, String[] rlmAddresses)
        {
            uuid = uuidIN;
            name1 = names[0];
            name2 = names[1];
            address1 = addresses[0];
            address2 = addresses[1];
            rlmAddress1 = rlmAddresses[0];
            rlmAddress2 = rlmAddresses[1];
            timeOfFirstDegradation1 = nullTime;
            timeOfFirstDegradation2 = nullTime;
            paused = false;
            stopped = false;
        }

        public String UUID
        {
            get { return uuid; }
            private set { uuid = value; }
        }

        /// <summary>
        /// Rebuilt in the same delimiter format the master splits, for log messages.
        /// </summary>
        public String Addresses
        {
            get { return address1 + MCMasterMonitor.MC_DELIMITER[0] + address2; }
        }

        /// <summary>
        /// Set by MCMasterMonitor.SetUpMonitors on each checkpoint. A value that does not match the
        /// latest checkpoint marks this monitor as stale.
        /// </summary>
        public DateTime TimeOfLastRefresh { get; set; }

        #region Public methods
        /// <summary>
        /// Clears the flags before starting the thread. The first check happens only after one full
        /// sleep interval.
        /// </summary>
        public void Start()
        {
            paused = false;
            stopped = false;
            thread = new Thread(Go);
            thread.Start();
            log.InfoFormat("MCTB monitor started ({0})", uuid);
        }

        /// <summary>
        /// The interrupt cuts short the interval sleep so the thread enters the infinite pause wait
        /// without finishing the interval.
        /// </summary>
        public void Pause()
        {
            paused = true;
            if (thread != null)
            {
                thread.Interrupt();
            }
            log.InfoFormat("MCTB monitor paused ({0})", uuid);
        }

        public void Resume()
        {
            paused = false;
            if (thread != null)
            {
                thread.Interrupt();
            }
            log.InfoFormat("MCTB monitor resumed ({0})", uuid);
        }

        /// <summary>
        /// paused is cleared so a thread waiting in the pause loop can exit. The interrupt ends the
        /// current sleep, but an in-progress ping or API call runs to completion.
        /// </summary>
        public void Stop()
        {
            paused = false;
            stopped = true;
            if (thread != null)
            {
                thread.Interrupt();
            }
            log.InfoFormat("MCTB monitor stopped ({0})", uuid);
        }

        /// <summary>
        /// Does nothing if Start was never called. Otherwise it waits at most the given time and
        /// does not report whether the thread ended.
        /// </summary>
        public void Join(Int32 milliseconds)
        {
            if (thread != null)
            {
                thread.Join(milliseconds);
            }
        }

        public void Go()
        {
            // The sleep comes first, then the pause wait, then the stop check, so a Stop during
            // either wait exits before any filer is contacted.
            do
            {
                // Sleep for configured interval unless paused or stopped
                if (!paused)
                {
                    // Uses IntervalSeconds from the last fetched config, for example 30 gives
                    // 30000 ms. Before any config has been fetched it uses 10000 ms.
                    int sleepInterval = (config != null) ? config.IntervalSeconds * 1000 : 10000;
                    try
                    {
                        Thread.Sleep(sleepInterval);
                    }
                    catch (ThreadInterruptedException) { }
                }

                // If we're paused, sleep until interrupted
                while (paused)
                {
                    try
                    {
                        Thread.Sleep(System.Threading.Timeout.Infinite);
                    }
                    catch (ThreadInterruptedException) { }
                }
                // If we're stopped, break out of processing loop
                if (stopped)
                {
                    break;
                }

                // A null config, an invalid one or Enable false all skip the check silently, and
                // the loop sleeps again.
                config = MCMasterMonitor.Instance.GetMCTBConfigData(uuid);
                if (config != null)
                {
                    if (config.IsValid())
                    {
                        if (config.Enable)
                        {
                            NaFiler survivingFiler = null;
                            int survivingFilerNumber = -1;
                            bool cfodNeeded = false;
                            try
                            {
                                // An exception while probing leaves cfodNeeded false, so no
                                // fencing or takeover happens this pass. Degradation timestamps
                                // may already have been updated before the throw.
                                cfodNeeded = GetFilerForCFOD(out survivingFiler, out survivingFilerNumber);
                            }
                            catch (Exception e)
                            {
                                log.Error(String.Format("Failed to check takeover conditions ({0})", uuid), e);
                            }
                            if (cfodNeeded)
                            {
                                String rlmAddress, rlmUsername, rlmPassword, survName;
                                // Fencing targets the partner of the survivor. Survivor 1 means
                                // side 2's RLM address and credentials are used, and survivor 2
                                // the reverse. In a do-while loop `continue` jumps to the `while
                                // (!stopped)` test, so the default case abandons this pass.
                                switch (survivingFilerNumber)
                                {
                                    case 1:
                                        rlmAddress = rlmAddress2;
                                        rlmUsername = config.Username2;
                                        rlmPassword = config.Password2;
                                        survName = name1;
                                        break;
                                    case 2:
                                        rlmAddress = rlmAddress1;
                                        rlmUsername = config.Username1;
                                        rlmPassword = config.Password1;
                                        survName = name2;
                                        break;
                                    default:
                                        log.ErrorFormat("Could not determine RLM info for fencing request ({0})", uuid);
                                        continue;
                                }
                                if (config.RequireFencing)
                                {
                                    // When fencing is required, a failed power-off logs an error
                                    // and skips the takeover for this pass. The next iteration
                                    // re-evaluates from scratch.
                                    if (taskClass.SetRlmPowerOff(rlmAddress, rlmUsername, rlmPassword))
                                    {
                                        LogEvent(String.Format("Fencing request succeeded for RLM {0} ({1})", rlmAddress, uuid),
                                            EventLogEntryType.Warning);
                                    }
                                    else
                                    {
                                        LogEvent(String.Format("Fencing request failed for RLM {0} ({1})", rlmAddress, uuid),
                                            EventLogEntryType.Error, (int)MCTBServiceEvent.MCTB_CFOD_FAILED);
                                        continue;
                                    }
                                }
                                // Reached only after fencing succeeded or when fencing is not
                                // required.
                                if (IssueClusterFailoverOnDisaster(survivingFiler))
                                {
                                    LogEvent(String.Format("Cluster failover on disaster succeeded for {0} ({1})", survName, uuid),
                                        EventLogEntryType.Warning, (int)MCTBServiceEvent.MCTB_CFOD_SUCCEEDED);
                                }
                                else
                                {
                                    LogEvent(String.Format("Cluster failover on disaster failed for {0} ({1})", survName, uuid),
                                        EventLogEntryType.Error, (int)MCTBServiceEvent.MCTB_CFOD_FAILED);
                                }
                            }
                        }
                    }
                }

                // Check to see if we've been stopped again
                if (stopped)
                {
                    break;
                }

            } while (!stopped);
        }
        #endregion

        #region Private methods
        // Determines whether CFOD is warranted based on:
        //     ping (best to rely on TCP/IP if at all possible)
        //     API connection (useful for catching partition/quorum loss cases)
        //     CF_STATUS (catches lost interconnect and partner being down)
        //     Aggregate mirror status (if cluster link is alive)
        //     RPO (compare time difference between mirror degraded and now)
        private Boolean GetFilerForCFOD(out NaFiler survivingFiler, out int survivingFilerNumber)
        {
            survivingFiler = null;
            survivingFilerNumber = -1;
            Ping pingSender;
            pingSender = new Ping();
            // One ping per side per iteration. Any status other than Success counts as
            // unreachable.
            PingReply pingResult = pingSender.Send(address1);
            Boolean side1Ping = (pingResult.Status == IPStatus.Success);
            log.DebugFormat("Ping {1} result: {2}. ({0})", uuid, address1, side1Ping);
            pingSender = new Ping();
            pingResult = pingSender.Send(address2);
            Boolean side2Ping = (pingResult.Status == IPStatus.Success);
            log.DebugFormat("Ping {1} result: {2}. ({0})", uuid, address2, side2Ping);

            // At least one side must answer; otherwise there is no survivor to take over.
            if (!side1Ping && !side2Ping)
            {
                // we can't ping either side of the MetroCluster
                log.WarnFormat("Cannot ping either side, no CFOD possible ({0})", uuid);
                return false;
            }
            // Credentials for both sides are required even when one side is down. A missing entry
            // ends the check without touching the degradation timestamps.
            FilerCreds side1Creds = MCMasterMonitor.Instance.GetCredsForFiler(address1);
            if (side1Creds == null)
            {
                log.WarnFormat("Failed to get credentials for filer {0}/{1}. ({2})", name1, address1, uuid);
                return false;
            }
            FilerCreds side2Creds = MCMasterMonitor.Instance.GetCredsForFiler(address2);
            if (side2Creds == null)
            {
                log.WarnFormat("Failed to get credentials for filer {0}/{1}. ({2})", name2, address2, uuid);
                return false;
            }
            NaFiler side1Filer = null;
            // API connections are opened only to sides that answered ping. A null connection then
            // makes that side's cf status null and its mirror checks false.
            if (side1Ping)
            {
                side1Filer = ZAPIUtilsClass.GetFilerConnection(address1, side1Creds);
            }
            NaFiler side2Filer = null;
            if (side2Ping)
            {
                side2Filer = ZAPIUtilsClass.GetFilerConnection(address2, side2Creds);
            }
            if (side1Filer == null && side2Filer == null)
            {
                // we can't invoke APIs on either side of the MetroCluster
                log.WarnFormat("Cannot connect to either side, no CFOD possible ({0})", uuid);
                return false;
            }
            CfStatusResult cfStatus1 = null;
            if (side1Filer != null)
            {
                cfStatus1 = ZAPIUtilsClass.GetCfStatus(side1Filer);
            }
            CfStatusResult cfStatus2 = null;
            if (side2Filer != null)
            {
                cfStatus2 = ZAPIUtilsClass.GetCfStatus(side2Filer);
            }
            // A null filer, or a root aggregate that cannot be resolved, yields false, which
            // blocks a takeover to that side.
            Boolean side1Degraded = IsRootAggrMirrorDegraded(side1Filer);
            log.DebugFormat("IsRootAggrMirrorDegraded({0}): {1}. {2}", name1, side1Degraded, uuid);
            Boolean side2Degraded = IsRootAggrMirrorDegraded(side2Filer);
            log.DebugFormat("IsRootAggrMirrorDegraded({0}): {1}. {2}", name2, side2Degraded, uuid);

            // Side 2 is considered as survivor only when side 1 is unreachable. Ping already rules
            // out both being down, so at most one of the two blocks below can run its inner
            // checks.
            if (!side1Ping)
            {
                // can't ping side1, consider CFOD to side2
                if (side2Ping && CfStatusIndicatesNeededCFOD(cfStatus2))
                {
                    if (side2Degraded)
                    {
                        // mirror degraded on surviving site
                        // check RPO
                        log.DebugFormat("Conditions right for CFOD to {0}, checking RPO. ({1})", name2, uuid);
                        // If the degradation was not recorded earlier, it starts now. The elapsed
                        // time is then about 0, so the RPO test passes on first sight.
                        if (timeOfFirstDegradation2.CompareTo(nullTime) == 0)
                        {
                            timeOfFirstDegradation2 = DateTime.Now;
                        }
                        TimeSpan timeSinceFirstDegradation = DateTime.Now - timeOfFirstDegradation2;
                        log.InfoFormat("TimeSinceFirstDegradation = {0}, RPO = {1}. ({2})",
                            Convert.ToInt32(timeSinceFirstDegradation.TotalSeconds), config.RpoSeconds, uuid);
                        // Worked example: degradation first seen 120 s ago with RpoSeconds 300
                        // gives 120 < 300, so takeover is allowed. At 400 s the check fails every
                        // later pass until the timestamp is cleared. The seconds are rounded by
                        // Convert.ToInt32.
                        if (Convert.ToInt32(timeSinceFirstDegradation.TotalSeconds) < config.RpoSeconds)
                        {
                            // degradation has been present for < RPO window
                            log.WarnFormat("CFOD indicated for surviving filer {0}/{1}.  ({2})", name2, address2, uuid);
                            survivingFiler = side2Filer;
                            survivingFilerNumber = 2;
                            return true;
                        }
                        else
                        {
                            log.WarnFormat("CFOD not indicated for surviving filer {0}/{1} because RPO window not met. ({2})",
                                name2, address2, uuid);
                        }
                    }
                }
            }
            // Mirror image of the block above, with side 1 as survivor when side 2 cannot be
            // pinged.
            if (!side2Ping)
            {
                // can't ping side2, consider CFOD to side1
                if (side1Ping && CfStatusIndicatesNeededCFOD(cfStatus1))
                {
                    if (side1Degraded)
                    {
                        // mirror degraded on surviving site
                        // check RPO
                        log.DebugFormat("Conditions right for CFOD to {0}, checking RPO. ({1})", name1, uuid);
                        if (timeOfFirstDegradation1.CompareTo(nullTime) == 0)
                        {
                            timeOfFirstDegradation1 = DateTime.Now;
                        }
                        TimeSpan timeSinceFirstDegradation = DateTime.Now - timeOfFirstDegradation1;
                        log.InfoFormat("TimeSinceFirstDegradation = {0}, RPO = {1}. ({2})",
                            Convert.ToInt32(timeSinceFirstDegradation.TotalSeconds), config.RpoSeconds, uuid);
                        if (Convert.ToInt32(timeSinceFirstDegradation.TotalSeconds) < config.RpoSeconds)
                        {
                            // degradation has been present for < RPO window
                            log.WarnFormat("CFOD indicated for surviving filer {0}/{1}. ({2})", name1, address1, uuid);
                            survivingFiler = side1Filer;
                            survivingFilerNumber = 1;
                            return true;
                        }
                        else
                        {
                            log.WarnFormat("CFOD not indicated for surviving filer {0}/{1} because RPO window not met. ({2})",
                                name1, address1, uuid);
                        }
                    }
                }
            }

            // CFOD isn't indicated unless ping goes down
            // but we still want to track time from first degradation on either side
            Boolean side1isProblem = CfStatusNotOptimal(cfStatus1) || IsAnyAggrMirrorDegraded(side1Filer);
            Boolean side2isProblem = CfStatusNotOptimal(cfStatus2) || IsAnyAggrMirrorDegraded(side2Filer);

            if (side1isProblem && (timeOfFirstDegradation1.CompareTo(nullTime) == 0))
            {
                log.WarnFormat("First sign of degradation noticed on {0}/{1}. ({2})", name1, address1, uuid);
                timeOfFirstDegradation1 = DateTime.Now;
            }
            if (side2isProblem && (timeOfFirstDegradation2.CompareTo(nullTime) == 0))
            {
                log.WarnFormat("First sign of degradation noticed on {0}/{1}. ({2})", name2, address2, uuid);
                timeOfFirstDegradation2 = DateTime.Now;
            }
            // A timestamp is cleared only for a side that answered ping, so an unreachable side
            // keeps its start time. A reachable side whose API connection failed has no status and
            // no aggregates, so it reads as no problem and is cleared.
            if (side1Ping && !side1isProblem && (timeOfFirstDegradation1.CompareTo(nullTime) != 0))
            {
                log.InfoFormat("Degradation no longer present on {0}/{1}. ({2})", name1, address1, uuid);
                timeOfFirstDegradation1 = nullTime;
            }
            if (side2Ping && !side2isProblem && (timeOfFirstDegradation2.CompareTo(nullTime) != 0))
            {
                log.InfoFormat("Degradation no longer present on {0}/{1}. ({2})", name2, address2, uuid);
                timeOfFirstDegradation2 = nullTime;
            }

            return false;
        }

        /// <summary>
        /// True only when the interconnect is known to be down and the state is ERROR or WAITING,
        /// compared case-insensitively. An unknown (null) interconnect state or a null status
        /// returns false.
        /// </summary>
        private Boolean CfStatusIndicatesNeededCFOD(CfStatusResult cfStatus)
        {
            if (cfStatus == null)
            {
                return false;
            }

            if (cfStatus.IsInterconnectUp != null)
            {
                if (!cfStatus.IsInterconnectUp.Value)
                {
                    if ("ERROR".Equals(cfStatus.State, StringComparison.InvariantCultureIgnoreCase) ||
                        "WAITING".Equals(cfStatus.State, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // interconnect is down and partner is either at login prompt or halted
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True if the interconnect is known down, or if the state is ERROR or WAITING on its own.
        /// A null status counts as no problem.
        /// </summary>
        private Boolean CfStatusNotOptimal(CfStatusResult cfStatus)
        {
            if (cfStatus == null)
            {
                return false;
            }

            if (cfStatus.IsInterconnectUp != null)
            {
                if (!cfStatus.IsInterconnectUp.Value)
                {
                    return true;
                }
            }
            if ("ERROR".Equals(cfStatus.State, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            if ("WAITING".Equals(cfStatus.State, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resolves the chain root volume name, then that volume's containing aggregate, then that
        /// aggregate's info. Any empty name, or a lookup returning anything other than exactly one
        /// entry, yields null.
        /// </summary>
        private AggrInfo GetRootAggr(NaFiler filer)
        {
            if (filer == null)
            {
                return null;
            }
            String rootVolume = ZAPIUtilsClass.GetRootVolumeName(filer);
            if (String.IsNullOrEmpty(rootVolume))
            {
                return null;
            }
            VolumeInfo[] volInfos = ZAPIUtilsClass.GetVolumeList(filer, rootVolume);
            if (volInfos.Length != 1)
            {
                return null;
            }
            String rootAggr = volInfos[0].ContainingAggregate;
            if (String.IsNullOrEmpty(rootAggr))
            {
                return null;
            }
            AggrInfo[] aggrInfos = ZAPIUtilsClass.GetAggregateList(filer, rootAggr);
            if (aggrInfos.Length != 1)
            {
                return null;
            }
            return aggrInfos[0];
        }

        /// <summary>
        /// Both "mirror degraded" and "mirror resynchronizing" count as degraded, compared
        /// case-insensitively. A null aggregate counts as not degraded.
        /// </summary>
        private Boolean IsAggrMirrorDegraded(AggrInfo aggrInfo)
        {
            if (aggrInfo == null)
            {
                return false;
            }

            String mirrorStatus = aggrInfo.MirrorStatus;
            return (mirrorStatus.Equals("mirror degraded", StringComparison.InvariantCultureIgnoreCase) ||
                mirrorStatus.Equals("mirror resynchronizing", StringComparison.InvariantCultureIgnoreCase));
        }

        private Boolean IsRootAggrMirrorDegraded(NaFiler filer)
        {
            return IsAggrMirrorDegraded(GetRootAggr(filer));
        }

        /// <summary>
        /// Scans every aggregate on the filer without stopping early. The result is true if at
        /// least one is degraded, and false for a null filer or an empty list.
        /// </summary>
        private Boolean IsAnyAggrMirrorDegraded(NaFiler filer)
        {
            if (filer == null)
            {
                return false;
            }
            Boolean degradedFound = false;
            AggrInfo[] aggrInfos = ZAPIUtilsClass.GetAggregateList(filer);
            foreach (AggrInfo aggrInfo in aggrInfos)
            {
                if (IsAggrMirrorDegraded(aggrInfo))
                {
                    degradedFound = true;
                }
            }
            return degradedFound;
        }

        /// <summary>
        /// Returns false without calling the filer when there is no survivor connection. The
        /// detailed error from the takeover call is not logged.
        /// </summary>
        private Boolean IssueClusterFailoverOnDisaster(NaFiler filer)
        {
            if (filer == null)
            {
                return false;
            }
            String detailedError;
            return ZAPIUtilsClass.CfForceTakeover(filer, true, out detailedError);
        }

        /// <summary>
        /// Creates the event source on first use if it is missing. Any failure, including
        /// insufficient rights to create the source, is logged, and null is returned so LogEvent
        /// falls back to log4net. The log size cap is 65536 KB.
        /// </summary>
        private static EventLog GetEventLog()
        {
            EventLog eventLog = null;
            try
            {
                if (!EventLog.SourceExists(WINDOWS_LOG_SOURCE))
                {
                    EventLog.CreateEventSource(WINDOWS_LOG_SOURCE, WINDOWS_LOG_NAME);
                }
                eventLog = new EventLog(WINDOWS_LOG_NAME, ".", WINDOWS_LOG_SOURCE);
                eventLog.MaximumKilobytes = 65536;
            }
            catch (Exception e)
            {
                log.Error("Failed to init AppWatch log", e);
            }
            return eventLog;
        }

        private void LogEvent(String message, EventLogEntryType severity)
        {
            LogEvent(message, severity, 0);
        }

        /// <summary>
        /// When there is no event log, the message is sent to log4net at Warn level whatever its
        /// severity, and the event ID is dropped.
        /// </summary>
        private void LogEvent(String message, EventLogEntryType severity, int eventID)
        {
            if (eventLog == null)
            {
                log.Warn(message);
                return;
            }
            eventLog.WriteEntry(message, severity, eventID, (short)22);
        }
        #endregion Private methods
    }
}
