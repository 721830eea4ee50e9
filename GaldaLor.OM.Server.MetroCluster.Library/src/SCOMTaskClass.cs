/*
 * Exposes MetroCluster task entry points to COM callers. InitiateClusterFailoverOnDisaster only
 * tries to connect to the management group and reports whether that worked. Each RLM method
 * creates an RlmPowerController with console output enabled and runs one of its operations on a
 * new thread. It waits a fixed time, calls Abort if the thread is still running, and then returns
 * whatever Success or Status holds at that point.
 */
using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;

using log4net;

using Microsoft.EnterpriseManagement;

using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Server.MetroCluster.Library {
    /// <summary>
    /// MetroCluster tasks: failover request and RLM power control.
    /// </summary>
    [ComVisible(true)]
    [Guid("36AD2FEA-94FB-4252-9147-6B519846B383")]
    public class SCOMTaskClass : IGaldaLorSCOMMetroClusterTask 
    {
        /// <summary>
        /// One logger is shared by all instances and named after this class.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        private System.Resources.ResourceManager xlatRM;

        public SCOMTaskClass()
        {
            // Logging is set up under the "mc_task" name before any task method can log.
            LoggerUtilsClass.InitializeLog4Net("mc_task");
            xlatRM = new System.Resources.ResourceManager("GaldaLor.OM.Server.MetroCluster.Library.MetroClusterResources", GetType().Assembly);
        }
        
        //-------------------------------------------------------------------------------------
        //- This method connects to the management group and reports success
        //- when the connection could be made
        //-------------------------------------------------------------------------------------
        public bool InitiateClusterFailoverOnDisaster(
            string managementServerName, 
            string uuid,
            bool fencing)
        {
            log.Debug("InitiateClusterFailoverOnDisaster - connecting to managementgroup on " + managementServerName);
            try
            {
                // The management group returned here is not kept; only whether the call throws
                // decides the result.
                SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to connect to mgt group: {0}", managementServerName), ex);
                return false;
            }

            // Success is written to standard output as well as returned, so a caller reading the
            // console also sees it.
            System.Console.WriteLine("InitiateClusterFailoverOnDisaster succeeded");
            return true;
        }

        public bool TestRlmConnection(string address, string username, string password)
        {
            try
            {
                // The controller holds the RLM address and credentials, and the selected operation
                // runs on it from the worker thread.
                RlmPowerController rlmpc = new RlmPowerController(address, username, password);
                rlmpc.ConsoleOutput = true;
                Thread thread = new Thread(new ThreadStart(rlmpc.TestRlmConnection));
                thread.Start();
                // Waits up to 15000 ms (15 s); on timeout Abort is called, and Success is still
                // read afterwards as it stands.
                if (!thread.Join(15000))
                {
                    rlmpc.Abort();
                }
                return rlmpc.Success;
            }
            catch(Exception ex)
            {
                // Reached when constructing the controller or starting the thread throws, and the
                // result is then false.
                log.Error(string.Format("Failed to start TestRlmConnection thread for RLM {0}", address), ex);
            }
            return false;
        }

        public bool SetRlmPowerOff(string address, string username, string password)
        {
            try
            {
                RlmPowerController rlmpc = new RlmPowerController(address, username, password);
                rlmpc.ConsoleOutput = true;
                Thread thread = new Thread(new ThreadStart(rlmpc.RlmPowerOff));
                thread.Start();
                // Same 15-second wait and Abort as the connection test, but running the power-off
                // operation.
                if (!thread.Join(15000))
                {
                    rlmpc.Abort();
                }
                return rlmpc.Success;
            }
            catch(Exception ex)
            {
                log.Error(string.Format("Failed to start RlmPowerOff thread for RLM {0}", address), ex);
            }
            return false;
        }

        public bool SetRlmPowerOn(string address, string username, string password)
        {
            try
            {
                RlmPowerController rlmpc = new RlmPowerController(address, username, password);
                rlmpc.ConsoleOutput = true;
                Thread thread = new Thread(new ThreadStart(rlmpc.RlmPowerOn));
                thread.Start();
                // Same 15-second pattern, running the power-on operation.
                if (!thread.Join(15000))
                {
                    rlmpc.Abort();
                }
                return rlmpc.Success;
            }
            catch(Exception ex)
            {
                log.Error(string.Format("Failed to start RlmPowerOn thread for RLM {0}", address), ex);
            }
            return false;
        }

        public string GetRlmPowerStatus(string address, string username, string password)
        {
            try
            {
                RlmPowerController rlmpc = new RlmPowerController(address, username, password);
                rlmpc.ConsoleOutput = true;
                Thread thread = new Thread(new ThreadStart(rlmpc.GetRlmPowerStatus));
                thread.Start();
                // The status query gets 150000 ms (150 s), ten times the wait used by the other
                // RLM tasks.
                if (!thread.Join(150000))
                {
                    rlmpc.Abort();
                }
                // Status is returned whether or not the thread finished in time.
                return rlmpc.Status;
            }
            catch(Exception ex)
            {
                log.Error(string.Format("Failed to start GetRlmPowerStatus thread for RLM {0}", address), ex);
            }
            // "unknown" is returned only when setup or thread start threw.
            return "unknown";
        }
    }
}
