/*
 * Hosts the tie-breaker as a Windows service that can be stopped, paused and continued, and is
 * notified on shutdown. The constructor configures log4net from a LogSettings.xml next to the
 * assembly, or from one at the root of C:, and ignores any failure. Every service-control callback
 * is forwarded to the MCMasterMonitor singleton. Public wrapper methods expose the same handlers
 * for direct calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Reflection;
using System.ServiceProcess;
using log4net;
using log4net.Config;

namespace GaldaLor.OM.Server.MetroCluster.TieBreakerService
{
    public class MCTB_Service : System.ServiceProcess.ServiceBase
    {
        private static readonly ILog log = LogManager.GetLogger
            (MethodBase.GetCurrentMethod().DeclaringType);

        private System.ComponentModel.IContainer components;
        private ResourceManager xlatRM;
        private MCMasterMonitor master;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "MCTB_Service";
        }

        public MCTB_Service()
        {
            this.InitializeComponent();
            // The process ID and the "mc_serv" context are pushed before configuration so they are
            // available to log4net layouts.
            GlobalContext.Properties["PID"] = Process.GetCurrentProcess().Id;
            NDC.Push("mc_serv");
            try
            {
                // Takes everything up to and including the last backslash of the assembly path.
                // For example, D:\svc\tb.exe gives D:\svc\LogSettings.xml. With no backslash the
                // index is -1 and only the bare file name is left.
                string myPath = MethodBase.GetCurrentMethod().DeclaringType.Assembly.Location;
                int slashIX = myPath.LastIndexOf('\\');
                string propPath = myPath.Remove(slashIX + 1) + "LogSettings.xml";
                if (File.Exists(propPath))
                    XmlConfigurator.Configure(new System.IO.FileInfo(propPath));
                else if (File.Exists(@"C:\LogSettings.xml"))
                    XmlConfigurator.Configure(new System.IO.FileInfo(@"C:\LogSettings.xml"));
            }
            catch (Exception) { }
            xlatRM = new ResourceManager("GaldaLor.OM.Server.MetroCluster.Library.MetroClusterResources",
                this.GetType().Assembly);
            this.CanStop = true;
            this.CanPauseAndContinue = true;
            this.CanShutdown = true;
        }

        public void Start()
        {
            OnStart(new string[0]);
        }

        protected override void OnStart(string[] args)
        {
            // The master is fetched here, so OnPause, OnContinue or OnStop assume OnStart has
            // already run.
            master = MCMasterMonitor.Instance;
            master.Start();
        }

        public void Pause()
        {
            OnPause();
        }

        protected override void OnPause()
        {
            // Call pause on all threads
            master.Pause();
        }

        public void Resume()
        {
            OnContinue();
        }

        protected override void OnContinue()
        {
            // Call resume on all threads
            master.Resume();
        }

        public void Stop()
        {
            OnStop();
        }

        protected override void OnStop()
        {
            // Call stop on all threads
            master.Stop();
        }

        public void Shutdown()
        {
            OnShutdown();
        }

        /// <summary>
        /// Shutdown is handled exactly like Stop, giving threads up to about three seconds each to
        /// finish.
        /// </summary>
        protected override void OnShutdown()
        {
            // Call stop on all threads
            master.Stop();
        }

    }
}
