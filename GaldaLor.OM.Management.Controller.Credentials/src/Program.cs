/*
 * Starts the credentials manager window after connecting to a management group. The optional first
 * argument names the server, and the optional second is handed to the dialog as an authoring
 * resource id. It first tries to connect as the current user. If that fails, it keeps showing a
 * login dialog until a connection works or the user cancels. Both connection helpers store their
 * result in the shared static managementGroup field, which Main then passes to the dialog.
 */
using System;
using System.Windows.Forms;
using Microsoft.EnterpriseManagement;
using System.Diagnostics;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Management.Controller.Credentials
{
    static class Program
    {
        /// <summary>
        /// There should only ever be one instance of this
        /// MG and it should not be passed as a function argument to make the code clearer.
        /// </summary>
        private static ManagementGroup managementGroup;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Used when the first argument is missing or empty.
            string serverName = "localhost";
            if (args.Length >= 1 && !String.IsNullOrEmpty(args[0]))
            {
                serverName = args[0];
            }

            // Stays empty when no second argument is given, and is passed on that way.
            string authoringResourceId = "";
            if (args.Length >= 2 && !String.IsNullOrEmpty(args[1]))
            {
                authoringResourceId = args[1];
            }

            bool connected = InitializeSCOMConnection(serverName);

            if (!connected)
            {
                ServerLoginDialog loginDialog = new ServerLoginDialog();
                // Keeps any server the dialog already holds; otherwise pre-fills the server that
                // just failed.
                if (String.IsNullOrEmpty(loginDialog.Server))
                {
                    loginDialog.Server = serverName;
                }

                do
                {
                    loginDialog.ShowDialog();

                    // Cancelling ends Main without opening the credentials dialog.
                    if (loginDialog.Cancelled)
                    {
                        return;
                    }

                    connected = InitializeSCOMConnection(loginDialog.Server, loginDialog.Userid, loginDialog.Password, loginDialog.Domain);
                } while (!connected);
            }

            Application.Run(new CredentialsManagerDialog(managementGroup, authoringResourceId));
        }

        private static bool InitializeSCOMConnection(string serverName)
        {
            try
            {
                // On an exception the field is left unchanged and false is returned, which sends
                // Main to the login dialog.
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(serverName);
            } 
            catch (Exception ex)
            {
                Log(ex.Message);
                return false;
            }

            return true;
        }

        private static bool InitializeSCOMConnection(string serverName, string userid, string password, string domain)
        {
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(serverName, domain, userid, password);
            }
            catch (Exception ex)
            {
                Log(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes an entry to the Event Log
        /// </summary>
        public static void Log(string entry)
        { 
            // Any exception from creating or writing the entry is swallowed, so a logging failure
            // cannot break the connection attempts that call this.
            try
            {
                EventLog el = new EventLog();
                el.Source = "DataONTAP credentials manager";
                el.WriteEntry(entry);
            }
            catch (Exception)
            {
                // just ignore this if logging fails.
            }
        }
    }
}
