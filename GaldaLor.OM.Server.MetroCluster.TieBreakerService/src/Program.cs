using System.ServiceProcess;

namespace GaldaLor.OM.Server.MetroCluster.TieBreakerService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
			{ 
				new MCTB_Service() 
			};
            // Blocks under the service control manager until the service stops.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
