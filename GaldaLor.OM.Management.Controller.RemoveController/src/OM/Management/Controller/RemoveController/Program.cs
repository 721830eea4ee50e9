/*
 * Entry point that reads a server name and a controller IP from the command line, connects to the
 * management group on that server, and then runs the removal dialog for that IP. It first tries to
 * connect with the current identity. If that fails, it shows a login dialog repeatedly until a
 * connection succeeds or the user cancels. The connection is kept in a static field set by the
 * InitializeSCOMConnection overloads and handed to the dialog.
 */
using System;
using System.Windows.Forms;

using System.Net;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Administration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;

using GaldaLor.OM.Library.UserControls.Confirmation;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Management.Controller.RemoveController
{
    static class Program
    {
        private static ManagementGroup managementGroup;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string serverName = "localhost";
            IPAddress controllerIP = null;

            if(args.Length >= 2 && !string.IsNullOrEmpty(args[0]))
            {
                serverName = args[0];
                controllerIP = IPAddress.Parse(args[1]);
            }
            else
            {
                Application.Exit();
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            bool connectionEstablished = InitializeSCOMConnection(serverName);

            if (!connectionEstablished)
            {
                ServerLoginDialog dlg = new ServerLoginDialog();

                // Pre-fills the login dialog with the command-line server name unless it already
                // holds a value.
                if (string.IsNullOrEmpty(dlg.Server))
                {
                    dlg.Server = serverName;
                }

                // Cancelling returns from Main without running the removal dialog, and each failed
                // attempt shows the login dialog again.
                do
                {
                    dlg.ShowDialog();
                    if (dlg.Cancelled)
                    {
                        return;
                    }

                    connectionEstablished = InitializeSCOMConnection(dlg.Server, dlg.Userid, dlg.Password, dlg.Domain);
                }
                while (!connectionEstablished);
            }

            Application.Run(new ControllerRemoveDialog(controllerIP, managementGroup));
        }

        /// <summary>
        /// Any connection exception is logged and turned into false, leaving managementGroup
        /// unchanged.
        /// </summary>
        static bool InitializeSCOMConnection(String serverName)
        {
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(serverName);
            }
            catch (Exception ex)
            {
                SCOMUtilsClass.Log(ex.Message, "DataOntap Remove Controller");
                return false;
            }

            return true;
        }

        static bool InitializeSCOMConnection(String serverName, String userid, String password, String domain)
        {
            try
            {
                // The helper takes the domain before the user id, unlike this method's own
                // parameter order.
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(serverName, domain, userid, password);
            }
            catch (Exception ex)
            {
                SCOMUtilsClass.Log(ex.Message, "DataOntap Remove Controller");
                return false;
            }

            return true;
        }
    }
}
