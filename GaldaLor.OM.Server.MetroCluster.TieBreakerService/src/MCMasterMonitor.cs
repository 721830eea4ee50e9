/*
 * Runs the tie-breaker service's master thread, which keeps one MCMonitor running for each
 * MetroCluster controller pair known to the local management group. Every fifteen minutes the
 * thread connects to the management group on localhost and reloads the tie-breaker config and
 * filer credentials. It then reconciles the monitor list against the ControllerPair objects: it
 * starts monitors for new pairs and stops those whose pair is gone. Monitor threads call back into
 * the singleton for config and credentials, so both managers are guarded by locks. Pause, Resume
 * and Stop set flags and interrupt the sleeping thread so it acts on them at once.
 */
using System;
using System.Collections.Generic;
using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Server.MetroCluster.Library;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;
using System.Threading;
using System.Collections.ObjectModel;
using System.Reflection;

namespace GaldaLor.OM.Server.MetroCluster.TieBreakerService
{
    /// <summary>
    /// Process-wide singleton. The private constructor and the static instance mean the service and
    /// every MCMonitor share one monitor list and one pair of config and credential managers.
    /// </summary>
    public sealed class MCMasterMonitor
    {
        private static readonly ILog log = LogManager.GetLogger
            (System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Separator between the two sides in the pair properties. It is used both to split the
        /// properties and to rebuild MCMonitor.Addresses, so the two formats stay in step.
        /// </summary>
        public static string[] MC_DELIMITER = { "<-->" };
        /// <summary>
        /// 15 * 60 * 1000 = 900000 ms between checkpoints.
        /// </summary>
        public static readonly int FIFTEEN_MINUTES = (15 * 60 * 1000);

        /// <summary>
        /// Built eagerly when the type initializes, so the log4net setup in the constructor runs
        /// once per process.
        /// </summary>
        private static readonly MCMasterMonitor instance = new MCMasterMonitor();

        private Thread masterThread;
        private bool paused;
        private bool stopped;
        private List<MCMonitor> monitors;
        private CredentialsManager credsManager;
        private MCTB_ConfigManager configManager;
        /// <summary>
        /// Separate locks let a credential lookup from a monitor thread proceed while the config
        /// data is being reloaded, and the reverse.
        /// </summary>
        private object credsManagerLock = new object();
        private object configManagerLock = new object();

        private MCMasterMonitor()
        {
            LoggerUtilsClass.InitializeLog4Net("mctb_serv");
            paused = false;
            stopped = false;
            monitors = new List<MCMonitor>();
        }

        public static MCMasterMonitor Instance { get { return instance; } }

        #region Public methods
        /// <summary>
        /// Clears both flags before starting a new thread, so a Start after Stop runs a fresh loop
        /// instead of exiting at once.
        /// </summary>
        public void Start()
        {
            paused = false;
            stopped = false;
            masterThread = new Thread(Go);
            masterThread.Start();
            log.Info("MCTB service started");
        }

        /// <summary>
        /// Monitors are paused before the master. The interrupt wakes the master from its
        /// fifteen-minute sleep so it drops into the infinite pause wait. If the master is
        /// mid-checkpoint, .NET keeps the interrupt pending until the thread next blocks.
        /// </summary>
        public void Pause()
        {
            // Pause all monitors
            foreach (MCMonitor m in monitors)
            {
                m.Pause();
            }
            // Pause master
            paused = true;
            if (masterThread != null)
            {
                masterThread.Interrupt();
            }
            log.Info("MCTB service paused");
        }

        /// <summary>
        /// Clearing paused and then interrupting wakes the infinite sleep in Go. The while loop
        /// sees the flag is false and goes on to a checkpoint immediately.
        /// </summary>
        public void Resume()
        {
            // Resume all monitors
            foreach (MCMonitor m in monitors)
            {
                m.Resume();
            }
            // Resume master
            paused = false;
            if (masterThread != null)
            {
                masterThread.Interrupt();
            }
            log.Info("MCTB service resumed");
        }

        /// <summary>
        /// Monitors are signalled first so their threads wind down while the master is being
        /// joined. Each Join waits at most 3000 ms, so Stop can return while a thread is still
        /// finishing a ping or API call. paused is cleared so a paused thread leaves its wait loop
        /// and reaches the stopped check.
        /// </summary>
        public void Stop()
        {
            // Stop all monitors
            foreach (MCMonitor m in monitors)
            {
                m.Stop();
            }
            // Stop master
            paused = false;
            stopped = true;
            if (masterThread != null)
            {
                masterThread.Interrupt();
                masterThread.Join(3000);
            }
            // Join all monitor threads
            foreach (MCMonitor m in monitors)
            {
                m.Join(3000);
            }
            log.Info("MCTB service stopped");
        }

        public void Go()
        {
            // Each pass waits out any pause, exits if stopped, runs one checkpoint, then sleeps up
            // to 900000 ms. The stopped flag is checked both before and after the checkpoint so a
            // Stop during a slow checkpoint ends the loop without another sleep.
            do
            {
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

                log.Debug("MCTB service checkpoint (refresh config data, refresh credentials, set up monitor threads)");
                ManagementGroup mg = this.ConnectToManagementGroup();
                // A failed connection returns null. The checkpoint is skipped, and the next
                // attempt comes after the usual sleep.
                if (mg != null)
                {
                    try
                    {
                        // Config and credentials are reloaded before monitors are reconciled, so
                        // new monitors find current data when they make their first query.
                        this.RefreshMCTBConfigData(mg);
                        this.RefreshCredentials(mg);
                        this.SetUpMonitors(mg);
                    }
                    catch (Exception e)
                    {
                        log.Error("Go - caught exception during checkpoint", e);
                    }
                }

                // Check to see if we've been stopped again
                if (stopped)
                {
                    break;
                }
                // Sleep for fifteen minutes unless paused or stopped
                if (!paused)
                {
                    try
                    {
                        Thread.Sleep(FIFTEEN_MINUTES);
                    }
                    catch (ThreadInterruptedException) { }
                }

            } while (!stopped);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Always targets the local management server. Returns null rather than throwing, so Go can
        /// decide to skip the checkpoint.
        /// </summary>
        private ManagementGroup ConnectToManagementGroup()
        {
            String managementServer = "localhost";
            log.Debug("ConnectToManagementGroup - connecting to managementgroup on " + managementServer);
            try
            {
                return SCOMUtilsClass.ConnectToManagementGroup(managementServer);
            }
            catch (Exception e)
            {
                log.Error("ConnectToManagementGroup - caught exception during managementgroup connection", e);
                return null;
            }
        }

        /// <summary>
        /// Reconciles the monitor list against the ControllerPair objects in the management group.
        /// Every monitor that matches or is created in this pass is stamped with the same DateTime
        /// `now`, and any monitor still holding an older stamp afterwards is treated as stale.
        /// </summary>
        private void SetUpMonitors(ManagementGroup managementGroup)
        {
            DateTime now = DateTime.Now;
            ManagementPackCriteria mpCriteria = new ManagementPackCriteria("Name = 'DataONTAP.MetroCluster'");
            managementGroup.Reconnect();
            ReadOnlyCollection<ManagementPack> mps = managementGroup.GetManagementPacks(mpCriteria);
            // With zero or several matching management packs the method returns before the stale
            // sweep, so existing monitors keep running unchanged.
            if (mps.Count == 0)
            {
                log.Error("SetUpMonitors - DataONTAP.MetroCluster Management Pack not installed.");
                return;
            }
            if (mps.Count > 1)
            {
                log.Error("SetUpMonitors - More than one DataONTAP.MetroCluster Management Pack installed.");
                return;
            }
            ManagementPack mp = mps[0];
            log.DebugFormat("SetUpMonitors - DataONTAP.MetroCluster management pack version = {0}", mp.Version.ToString());

            MonitoringClass monClass = SCOMUtilsClass.GetMonitoringClass(managementGroup,
                "DataONTAP.MetroCluster.ControllerPair");
            // All MCPairs have uuid
            MonitoringClassProperty uuidProperty = monClass.GetMonitoringProperty("uuid");
            // All MCPairs have ipAddresses, names, rlmAddresses
            MonitoringClassProperty ipAddressesProperty = monClass.GetMonitoringProperty("ipAddresses");
            MonitoringClassProperty namesProperty = monClass.GetMonitoringProperty("names");
            MonitoringClassProperty rlmAddressesProperty = monClass.GetMonitoringProperty("rlmAddresses");

            ReadOnlyCollection<MonitoringObject> prcs = managementGroup.GetMonitoringObjects(monClass);
            if (prcs.Count > 0)
            {
                log.DebugFormat("SetUpMonitors - {0} MetroCluster pair(s) found.", prcs.Count);
            }
            else
            {
                log.WarnFormat("SetUpMonitors - No MetroCluster pairs found.");
            }

            foreach (MonitoringObject prc in prcs)
            {
                // Get info about MetroCluster pair
                String uuid = prc.GetMonitoringPropertyValue(uuidProperty).ToString();

                // See if we're already watching it
                Boolean foundMonitor = false;
                foreach (MCMonitor monitor in monitors)
                {
                    // Matched monitors are only re-stamped. Their names and addresses are not
                    // re-read, so changed addresses reach a pair only if its uuid changes.
                    if (monitor.UUID == uuid)
                    {
                        monitor.TimeOfLastRefresh = now;
                        foundMonitor = true;
                        break;
                    }
                }
                if (foundMonitor)
                {
                    continue;
                }

                // Parse properties
                String ipAddresses = prc.GetMonitoringPropertyValue(ipAddressesProperty).ToString();
                String[] addresses = ipAddresses.Split(MC_DELIMITER, StringSplitOptions.None);
                String names = prc.GetMonitoringPropertyValue(namesProperty).ToString();
                String[] names_arr = names.Split(MC_DELIMITER, StringSplitOptions.None);
                String rlmAddresses = prc.GetMonitoringPropertyValue(rlmAddressesProperty).ToString();
                String[] rlmAddresses_arr = rlmAddresses.Split(MC_DELIMITER, StringSplitOptions.None);

                // Validate properties
                if (addresses.Length != 2 || names_arr.Length != 2 || rlmAddresses_arr.Length != 2)
                {
                    log.WarnFormat("SetUpMonitors - Invalid MetroCluster object found.  Names: {0}, Addresses: {1}",
                        names, ipAddresses);
                }
                else
                {
                    // Valid MC pair, create monitor
                    MCMonitor monitor = new MCMonitor(uuid, names_arr, addresses, rlmAddresses_arr);
                    // The monitor is stamped before it is added so the stale sweep below does not
                    // remove it.
                    monitor.TimeOfLastRefresh = now;
                    monitors.Add(monitor);
                    monitor.Start();
                    log.InfoFormat("Set up new MCTB monitor for {0}/{1}. ({2})", names, ipAddresses, uuid);
                }
            }

            // Remove any monitors that weren't refreshed
            List<MCMonitor> staleMonitors = new List<MCMonitor>();
            foreach (MCMonitor m in monitors)
            {
                // Exact comparison against this pass's `now`. A monitor last stamped on the
                // previous checkpoint, about fifteen minutes earlier, fails it and is removed.
                if (m.TimeOfLastRefresh != now)
                {
                    staleMonitors.Add(m);
                    // Only signals the thread to stop. It is not joined, so it may still be
                    // finishing its current check after removal.
                    m.Stop();
                    log.InfoFormat("Removing stale monitor for {0}. ({1})", m.Addresses, m.UUID);
                }
            }
            // Removal is done after the loop because removing from the list while iterating over
            // it with foreach would throw.
            monitors.RemoveAll(m => { return staleMonitors.Contains(m); });
        }

        /// <summary>
        /// Creates the manager lazily on first use and reuses it afterwards. A load failure is
        /// logged and swallowed, so lookups continue against whatever the manager held before.
        /// </summary>
        private void RefreshCredentials(ManagementGroup managementGroup)
        {
            lock (credsManagerLock)
            {
                if (credsManager == null)
                {
                    credsManager = new CredentialsManager();
                }
                try
                {
                    credsManager.LoadCredentials(managementGroup);
                    log.Debug("Updated credentials");
                }
                catch (Exception e)
                {
                    log.Error(String.Format("RefreshCredentials - failed to load credentials: {0}", managementGroup), e);
                }
            }
        }

        /// <summary>
        /// Same lazy-create-and-reuse pattern as RefreshCredentials. LoadConfigData reports failure
        /// through its return value, not an exception.
        /// </summary>
        private void RefreshMCTBConfigData(ManagementGroup managementGroup)
        {
            lock (configManagerLock)
            {
                if (configManager == null)
                {
                    configManager = new MCTB_ConfigManager();
                }
                if (!configManager.LoadConfigData(managementGroup))
                {
                    log.ErrorFormat("RefreshMCTBConfigData - failed to load config data: {0}", managementGroup);
                }
                else
                {
                    log.Debug("Updated MCTB config data");
                }
            }
        }

        /// <summary>
        /// Called from MCMonitor threads. It returns null until the first credential refresh has
        /// created the manager; otherwise the lookup runs under the lock so it cannot interleave
        /// with LoadCredentials.
        /// </summary>
        public FilerCreds GetCredsForFiler(string filerAddress)
        {
            if (credsManager == null)
                return null;
            FilerCreds creds;
            lock (credsManagerLock)
            {
                creds = credsManager.GetCredentialsByAddress(filerAddress);
            }
            return creds;
        }

        /// <summary>
        /// Called by each monitor on every iteration. It returns null before the first config load,
        /// and the monitor then skips the check for that pass.
        /// </summary>
        public MCTB_Config GetMCTBConfigData(string uuid)
        {
            if (configManager == null)
                return null;
            MCTB_Config config;
            lock (configManagerLock)
            {
                config = configManager.GetConfigByUuid(uuid);
            }
            return config;
        }

        #endregion Private methods
    }
}
