/*
 * Base for tasks that run against a storage controller: it connects to the controller, then passes
 * the chosen action to the subclass's ProcessRequestImpl. ProcessRequest picks one of two paths
 * from the gui flag given to the constructor. With a GUI, the user enters controller credentials
 * in a dialog, and credentials stored in the local SCOM management group fill in when the dialog
 * has none. The dialog repeats until a connection succeeds or is cancelled. Without a GUI, only
 * the stored credentials from the management group on localhost are used, and any failure is
 * logged and returns false. Both paths set the shared filer and managementGroup fields that
 * subclasses read.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.EnterpriseManagement;
using GaldaLor.Ontapi.Filer;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Storage.Tasks.Properties;
using GaldaLor.OM.Server.Utility.Credentials;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.Logger;




namespace GaldaLor.OM.Storage.Tasks
{
    public abstract class BaseTaskClass
    {
        #region Private Field
        private const string LocalHost = "localhost";
        private const string LogSourceName = "DataONTAP task library";
        #endregion


        #region protected Fields
        /// <summary>
        /// Controller connection; null until a request path connects, and always set before
        /// ProcessRequestImpl runs.
        /// </summary>
        protected NaFiler filer = null;
        protected String filerAddress = string.Empty;
        protected String taskTarget = string.Empty;
        protected string loginUsername = string.Empty;
        protected string loginPassword = string.Empty;
        protected bool guiContextAvailable;
        /// <summary>
        /// Set by InitializeSCOMConnection on success and used for the credential lookup;
        /// SnapMirrorTask also reads it.
        /// </summary>
        protected ManagementGroup managementGroup = null;
        /// <summary>
        /// Stays null if InitEventLog fails.
        /// </summary>
        protected EventLog eventLog = null;
        #endregion

        #region Log
        /// <summary>
        /// logger. Use log4net for UI component. 
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
        /// <summary>
        /// Does the actual task once filer is connected; its return value becomes the result of
        /// ProcessRequest.
        /// </summary>
        protected abstract bool ProcessRequestImpl(TARGET_ACTION action);
       
        /// <summary>
        /// Only stores the arguments and sets up logging; no connection is made until
        /// ProcessRequest is called.
        /// </summary>
        public BaseTaskClass(string address, string targetObj, bool gui)
        {
            filerAddress = address; 
            taskTarget = targetObj; 
            guiContextAvailable = gui; 
            InitEventLog();
            LoggerUtils.InitializeLog4Net(Resources.logContext);
        }//end of constructor BaseTaskClass(string address, string targetObj, bool gui)

        public bool ProcessRequest(TARGET_ACTION action)
        {
            if (guiContextAvailable)
            {
                return ProcessRequestWithGuiContext(action);
            }
            else
            {
                return ProcessRequestWithoutGuiContext(action);
            }
        }

        private bool ProcessRequestWithGuiContext(TARGET_ACTION action)
        {
            CredentialsManager credMgr = new CredentialsManager();
            bool loginSuccess = false;
            bool LoginToManagementServerSucess = false;
            ControllerLoginDialog controllerLoginDialog = new ControllerLoginDialog();

            controllerLoginDialog.Controller = filerAddress;
            // Repeats until GetFilerConnection returns without throwing; a failed connection shows
            // the dialog again, so only Cancel leaves without a connection.
            while (!loginSuccess)
            {
                controllerLoginDialog.ShowDialog();
                if (controllerLoginDialog.Cancelled)
                {
                    log.Info("Controller login canceled");
                    return false;
                }
                else
                {
                    string userName = controllerLoginDialog.Userid;
                    string password = controllerLoginDialog.Password;
                    String domain = controllerLoginDialog.Domain;
                    bool requireHttps = false;

                    // When the dialog lacks usable login info, credentials stored in the
                    // management group for this address replace the dialog values; if the server
                    // login or the lookup fails, the dialog values are used as entered, with
                    // requireHttps left false.
                    if (!controllerLoginDialog.HasUsableLoginInfo())
                    {
                        LoginToManagementServerSucess = LoginToManagementServer();
                        if (LoginToManagementServerSucess)
                        {
                            try
                            {
                                credMgr.LoadCredentials(managementGroup);
                                FilerCreds filerCreds = credMgr.GetCredentialsByAddress(filerAddress);
                                userName = filerCreds.Userid;
                                password = filerCreds.Password;
                                domain = filerCreds.Domain;
                                requireHttps = filerCreds.RequireHttps;
                            }
                            catch (Exception) { }
                        }
                    }
                    // Joins domain and user, e.g. domain CORP and user admin give CORP\admin; with
                    // an empty domain the bare user name is used.
                    string userid = String.IsNullOrEmpty(domain) ? userName : domain + "\\" + userName;
                    

                    try
                    {
                        filer = GaldaLor.OM.Library.ZAPI.ZAPIUtils.GetFilerConnection(filerAddress, userid, password, requireHttps);
                        loginSuccess = true;
                    }
                    catch (Exception) { }
                }//end of else
            }//end of while
            return ProcessRequestImpl(action);
        }//end of ProcessRequestWithGuiContext(TARGET_ACTION action)



        private bool ProcessRequestWithoutGuiContext(TARGET_ACTION action)
        {
            CredentialsManager credMgr = new CredentialsManager();
            string usr = "";
            string pwd = "";
            string domain = "";
            // Defaults to true here, unlike the GUI path, so HTTPS is requested when the stored
            // credentials cannot be read.
            bool requireHttps = true;

            // Connects with the current process identity, since no prompt can be shown on this
            // path.
            bool LoginToManagementServerSucess = InitializeSCOMConnection(LocalHost);
            if (LoginToManagementServerSucess)
            {
                try
                {
                    // A failed lookup is ignored, and the empty defaults are then tried against
                    // the controller.
                    credMgr.LoadCredentials(managementGroup);
                    FilerCreds filerCreds = credMgr.GetCredentialsByAddress(filerAddress);
                    usr = filerCreds.Userid;
                    pwd = filerCreds.Password;
                    domain = filerCreds.Domain;
                    requireHttps = filerCreds.RequireHttps;

                }
                catch { }
            }
            else
            {
                log.Error(String.Format(Resources.ErrorMessageProcessRequestWithoutGuiContextHeader, Resources.ErrorMessageFailedToConnectToMgtServer));
                return false;
            }

            string pUserid = String.IsNullOrEmpty(domain) ? usr : domain + "\\" + usr;
            
            // Errors from the connection and from the task itself both land in the catch below and
            // are logged as a controller connection failure.
            try
            {
                filer = ZAPIUtilsClass.GetFilerConnection(filerAddress, pUserid, pwd, requireHttps);
                return this.ProcessRequestImpl(action);
            }
            catch (Exception)
            {
                log.Error(String.Format(Resources.ErrorMessageProcessRequestWithoutGuiContextHeader, Resources.ErrorMessageFailedToConnectToFiler));
                return false;
            }
        }

        /// <summary>
        /// Tries localhost with the current identity first; if that fails and a GUI is present,
        /// prompts for a server and credentials until a connection succeeds or the user cancels.
        /// </summary>
        private bool LoginToManagementServer()
        {
            bool success = InitializeSCOMConnection(LocalHost);
            if (!success)
            {
                if (!guiContextAvailable)
                {
                    return false;
                }
                ServerLoginDialog loginDialog = new ServerLoginDialog();
                // Prefills the server field with localhost when the dialog supplies none.
                if (String.IsNullOrEmpty(loginDialog.Server))
                {
                    loginDialog.Server = LocalHost;
                }

                while (!success)
                {
                    loginDialog.ShowDialog();
                    if (loginDialog.Cancelled)
                    {
                        return false;
                    }
                    success = InitializeSCOMConnection(loginDialog.Server, loginDialog.Userid, loginDialog.Password, loginDialog.Domain);

                }
            }
            return true;
        }
        #region Private methods

        protected bool InitializeSCOMConnection(string serverName)
        {
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(serverName);
            }
            catch (Exception e)
            {
                log.Error(Resources.ErrorMessageFailedToConnectToSCOM, e);
                return false;
            }
            return true;
        }

        private bool InitializeSCOMConnection(string serverName, string userid, string password, string domain)
        {
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(serverName, domain, userid, password);
            }
            catch (Exception e)
            {
                log.Error(Resources.ErrorMessageFailedToConnectToSCOM, e);
                return false;
            }
            return true;
        }

        private void InitEventLog()
        {
            try
            {
                // Registers the source on first use; any failure here is logged and leaves
                // eventLog null.
                if (!EventLog.SourceExists(SCOMUtilsClass.WINDOWS_LOG_SOURCE))
                {
                    EventLog.CreateEventSource(SCOMUtilsClass.WINDOWS_LOG_SOURCE, SCOMUtilsClass.WINDOWS_LOG_NAME);
                }
                this.eventLog = new EventLog(SCOMUtilsClass.WINDOWS_LOG_NAME, ".", SCOMUtilsClass.WINDOWS_LOG_SOURCE);
                // Caps the log at 10240 KB and lets new entries overwrite old ones when it is
                // full.
                this.eventLog.MaximumKilobytes = 10240;
                this.eventLog.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 7);
            }
            catch (Exception e)
            {
                log.Error(Resources.ErrorMessageFailedToInitEventLog, e);
            }
        }
        #endregion

        /// <summary>
        /// This method is used for diagnostic of problems when UserInterface is not available.  The text is
        /// written to the Windows EventLog on the computer running the task, which can iether be the SCOM server
        /// or an agent that is currently monitoring the Object that the task was opened on.
        /// </summary>
        /// <param name="entry"></param>
        public void Log(string entry)
        {
            // Writes through a new EventLog under LogSourceName rather than the eventLog field, so
            // it does not depend on InitEventLog; any error is swallowed and the entry is lost.
            try
            {
                EventLog eventLog = new EventLog();
                eventLog.Source = LogSourceName;
                eventLog.WriteEntry(entry);
            }
            catch (Exception)
            {
            }
        }//end of Log

    }//end of BaseTaskClass
}//end of namespace GaldaLor.OM.Storage.Tasks
