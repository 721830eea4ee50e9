// The product's service program (SnapMgrServiceHost): a Windows
// service (run here with mono-service) that starts the cloning, provisioning and discovery
// services as ScServiceProviders; their endpoints are in the program's config file.
using System;
using System.Collections.Generic;
using System.ServiceProcess;

namespace GaldaLor.SystemCenter
{
    public class SnapMgrServiceHost : ServiceBase
    {
        private readonly List<ScServiceProvider> providers = new List<ScServiceProvider>();

        public SnapMgrServiceHost()
        {
            this.ServiceName = ScEventName.EventSource;
            this.CanStop = true;
            this.CanShutdown = true;
        }

        static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new SnapMgrServiceHost() });
        }

        /// <summary>
        /// Starts every service provider; one that fails to start stops those already started.
        /// </summary>
        public void StartServices()
        {
            try
            {
                foreach (ScServiceProvider provider in new ScServiceProvider[] { new ScCloningService(), new ScProvisioningService(), new ScDiscoveryService() })
                {
                    provider.Start(new ScContext());
                    providers.Add(provider);
                    LogManager.Log("SnapMgrServiceHost: started " + provider.GetType().Name);
                }
            }
            catch (Exception ex)
            {
                LogManager.Log("SnapMgrServiceHost: start failed", ex);
                StopServices();
                throw;
            }
        }

        public void StopServices()
        {
            foreach (ScServiceProvider provider in providers)
                provider.Stop(null);
            providers.Clear();
        }

        protected override void OnStart(string[] args)
        {
            StartServices();
        }

        protected override void OnStop()
        {
            StopServices();
        }

        protected override void OnShutdown()
        {
            StopServices();
        }
    }
}
