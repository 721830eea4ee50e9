/*
 * Lets a user view and edit the stored credentials for every controller monitoring object in a
 * management group, testing each new set by opening a connection before saving it. Construction
 * starts loadingBackgroundWorker, which loads the credentials store and then queues one
 * thread-pool item per controller to build Controller rows from cached credentials, waiting on a
 * ManualResetEvent until an interlocked counter reaches zero. Selecting rows copies their values
 * into the edit fields. Apply or OK runs saveBackgroundWorker, which checks the edited fields
 * against each selected controller in the same fan-out way and saves only those that connected.
 * Failures gathered in connectionFailedResult are shown in one error dialog, and controllers whose
 * connection state changed since load are written to the event log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

using log4net;
using System.Collections.ObjectModel;
using System.Reflection;
using GaldaLor.OM.Library.UserControls.Error;
using GaldaLor.OM.Library;
using GaldaLor.OM.Server.Utility.Credentials;
using GaldaLor.OM.Server.Utility;
using GaldaLor.Ontapi;
using GaldaLor.Library.UserControls.Table;
using System.Net.NetworkInformation;
using System.Threading;
using GaldaLor.OM.Library.UserControls.MessageBox;


namespace GaldaLor.OM.Management.Controller.Credentials
{
    public partial class CredentialsManagerDialog : Form
    {
        /// <summary>
        /// LoadCredentials is called on this in the loading worker before doLoadingWork looks up
        /// credentials by address through it.
        /// </summary>
        private CredentialsManager credentialsManager = new CredentialsManager();
        private ManagementGroup managementGroup;
        /// <summary>
        /// Rows bound to the table; filled under a lock by concurrent doLoadingWork calls, and
        /// changed in place when a save validates them.
        /// </summary>
        private List<Controller> controllerList = new List<Controller>();
        /// <summary>
        /// Clone() results of the rows as loaded, filled only once after loading;
        /// sendUpdateCredentialsOKEvent compares against them to find controllers whose connection
        /// state changed.
        /// </summary>
        private List<Controller> savedControllerList = new List<Controller>();
        /// <summary>
        /// Controllers that passed validation in the current save; cleared at the start of each
        /// save and added to under a lock from pool threads.
        /// </summary>
        private List<Controller> updateControllerList = new List<Controller>();
        private CredentialsTable credentialsTable;
        /// <summary>
        /// Countdown of outstanding load work items: it starts at the controller count, each
        /// doLoadingWork decrements it, and the call reaching zero signals doneLoadingEvent.
        /// </summary>
        private int numberOfControllers;
        /// <summary>
        /// Countdown of outstanding validation work items, used like numberOfControllers but
        /// signalling doneValidateCredentialsEvent.
        /// </summary>
        private int selectedRowsCount;
        private ManualResetEvent doneLoadingEvent;
        private ManualResetEvent doneValidateCredentialsEvent;
        /// <summary>
        /// Connection errors from the current save, keyed by controller name, or by address when
        /// the name is empty.
        /// </summary>
        private Dictionary<string, Exception> connectionFailedResult = new Dictionary<string, Exception>();
        /// <summary>
        /// Matches any of * + , / : ; &lt; = &gt; ? [ ] \ and the double quote; one such character
        /// anywhere rejects the user name.
        /// </summary>
        private Regex invalidUserNamePattern = new Regex(@"[\*\+\,\/\:\;\<\=\>\?\[\]\\\""]+");
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Builds the form, adds the credentials table to the split container's first panel and
        /// starts loading at once, so the table stays empty until the loading worker completes.
        /// </summary>
        public CredentialsManagerDialog(ManagementGroup managementGroup, String controllerArg)
        {
            InitializeComponent();

            this.credentialsTable = new CredentialsTable();
            this.credentialsTable.Dock = DockStyle.Fill;
            this.credentialsTable.SelectionChanged += new EventHandler(CredentialsTable_SelectionChanged);

            this.splitContainer1.Panel1.Controls.Add(this.credentialsTable);

            this.Icon = BrandResourceManager.GetAppIcon();

            this.managementGroup = managementGroup;

            loadData();
        }

        private void loadData()
        {
            loadingBackgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the loading worker's thread and blocks it until every row is built. The early
        /// return on zero controllers matters: with no work items queued nothing would set
        /// doneLoadingEvent and WaitOne would never return.
        /// </summary>
        private void LoadControllers()
        {
            MonitoringClass mc = GaldaLor.OM.Library.Generated.DataONTAP.Controller.GetMonitoringClass(managementGroup);
            ReadOnlyCollection<MonitoringObject> controllerCollection = this.managementGroup.GetMonitoringObjects(mc);
            numberOfControllers = controllerCollection.Count;
            if (numberOfControllers == 0) return;

            doneLoadingEvent = new ManualResetEvent(false);
            foreach (MonitoringObject controllerObject in controllerCollection)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(doLoadingWork), controllerObject);
            }
            doneLoadingEvent.WaitOne();
        }

        /// <summary>
        /// Builds one Controller from a monitoring object's address and name plus any cached
        /// credentials for that address; with no cache entry the row gets empty user, password and
        /// domain, with HTTPS required. The list add is locked because several pool threads run
        /// this at once.
        /// </summary>
        private void doLoadingWork(Object cObject)
        {
            MonitoringObject controllerObject = (MonitoringObject)cObject;
            GaldaLor.OM.Library.Generated.DataONTAP.Controller controllerGaldaLorObject = new GaldaLor.OM.Library.Generated.DataONTAP.Controller(controllerObject,
                managementGroup);
            String address = controllerGaldaLorObject.MC_IpAddress;
            String name = controllerGaldaLorObject.MC_Name;
            FilerCreds credentialsDBCache = credentialsManager.GetCredentialsByAddress(address);

            String userid = "";
            String password = "";
            String domain = "";
            bool requireHttps = true;

            if (credentialsDBCache != null)
            {
                userid = credentialsDBCache.Userid;
                password = credentialsDBCache.Password;
                domain = credentialsDBCache.Domain;
                requireHttps = credentialsDBCache.RequireHttps;
            }

            Controller controller = new Controller(name, address, userid, password, domain, requireHttps);
            lock(this.controllerList)
            {
                this.controllerList.Add(controller);
            }

            if (Interlocked.Decrement(ref numberOfControllers) == 0)
            {
                doneLoadingEvent.Set();
            }
        }
       
        /// <summary>
        /// Clears old errors and disables Apply, then either flags an empty user name or starts the
        /// save worker; Apply stays disabled until a field change enables it again.
        /// </summary>
        private void saveData()
        {
            this.errorProvider.Clear();
            updateApplyButton(false);
            if (String.IsNullOrEmpty(useridTextBox.Text))
            {
                this.errorProvider.SetError(useridTextBox, Properties.Resources.ErrorMessageUserNameEmpty);
            }
            else
            {
                this.saveBackgroundWorker.RunWorkerAsync();
            }
        }

        #region Events
        /// <summary>
        /// Exits the whole application, not only this dialog.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            saveData();
        }

        /// <summary>
        /// Any loading exception is handed back through e.Result so the completed handler can show
        /// and log it on the UI thread.
        /// </summary>
        private void loadingBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.UseWaitCursor = true;
            try
            {
                this.credentialsManager.LoadCredentials(this.managementGroup);
                LoadControllers();
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// On success binds the loaded rows, keeps clones of them for later change detection and
        /// selects the first row, which fires SelectionChanged and fills the edit fields. With no
        /// controllers every control except Cancel is disabled, leaving nothing to edit.
        /// </summary>
        private void loadingBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
            if ((e.Result != null) && (e.Result is Exception))
            {
                Exception exc = (Exception)e.Result;
                GaldaLor.OM.Library.UserControls.Error.DefaultErrorDetails ed = new DefaultErrorDetails(exc.Message, exc);
                ErrorDialog.ShowDialog(ed);
                logger.Error(exc.Message, exc);
            }
            else
            {
                this.credentialsTable.fillTableInfo(this.controllerList);
                foreach (Controller item in controllerList)
                {
                    savedControllerList.Add((Controller)item.Clone());
                }

                if (credentialsTable.RowCount > 0)
                {
                    //Select the first row.
                    credentialsTable.Rows[0].Selected = true;
                }
                else
                {
                    updateAllControlsExceptCancelButton(false);
                }

                totalControllerCountTextBox.Text = credentialsTable.Rows.Count.ToString();
            }
        }

        private void updateAllControlsExceptCancelButton(bool value)
        {
             updateApplyButton(value);
             buttonOK.Enabled = value;

             useridTextBox.Enabled = value;
             passwordTextBox.Enabled = value;
             domainTextBox.Enabled = value;
             useHTTPsCheckBox.Enabled = value;
        }

        /// <summary>
        /// Exactly one selected row shows its own values; several show the MultiValue placeholder
        /// with HTTPS checked; none clears the fields.
        /// </summary>
        private void CredentialsTable_SelectionChanged(object sender, EventArgs e)
        {
            if (this.credentialsTable.SelectedRows.Count == 1)
            {
                Controller cont = (Controller)this.credentialsTable.SelectedRows[0].DataBoundItem;

                controllerTextBox.Text = cont.Name;
                useridTextBox.Text = cont.Userid;
                passwordTextBox.Text = cont.Password;
                domainTextBox.Text = cont.Domain;
                useHTTPsCheckBox.Checked = cont.RequireHttps;
            } else if ( this.credentialsTable.SelectedRows.Count > 1){
                controllerTextBox.Text = Properties.Resources.MultiValue;
                useridTextBox.Text = Properties.Resources.MultiValue;
                passwordTextBox.Text = Properties.Resources.MultiValue;
                useHTTPsCheckBox.Checked = true;
            } else {
                controllerTextBox.Text = String.Empty;
                useridTextBox.Text = String.Empty;
                passwordTextBox.Text = String.Empty;
                domainTextBox.Text = String.Empty;
                useHTTPsCheckBox.Checked = true;
            }
            // Setting the fields above fires their TextChanged and CheckedChanged handlers, which
            // enable Apply; this final call disables it again so that only a user edit enables it.
            updateApplyButton(false);
        }
        private bool isCredentialsValid(Controller item, string userName, string domain, string password, bool requireHttps)
        {
            string userWithDomain = String.IsNullOrEmpty(domain) ? userName : domain + "\\" + userName;
            try
            {
                ZAPIUtilsClass.GetFilerConnection(item.Address, userWithDomain, password, requireHttps);
                return true;
            }
            catch (Exception exc)
            {
                lock (connectionFailedResult)
                {
                    if (String.IsNullOrEmpty(item.Name))
                        connectionFailedResult.Add(item.Address, exc);
                    else
                        connectionFailedResult.Add(item.Name, exc);
                }
            }
            return false;
        }
        /// <summary>
        /// An enabled Apply means unsaved edits, so OK saves first and the save completion decides
        /// whether to exit; otherwise OK exits straight away.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (buttonApply.Enabled)
            {
                saveData();
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Resets the per-save state, queues one validation per selected row and waits for all of
        /// them; the zero-selection return avoids waiting on an event nothing would set.
        /// Credentials are saved only when at least one controller connected, and a save exception
        /// comes back through e.Result.
        /// </summary>
        private void saveBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.UseWaitCursor = true;
            connectionFailedResult.Clear();
            updateControllerList.Clear();
            selectedRowsCount = credentialsTable.SelectedRows.Count;
            if (selectedRowsCount == 0) return;

            doneValidateCredentialsEvent = new ManualResetEvent(false);
            foreach (DataGridViewRow selectedRow in credentialsTable.SelectedRows)
            {
                Controller controller = (Controller)selectedRow.DataBoundItem;
                ThreadPool.QueueUserWorkItem(new WaitCallback(doValidateCredentialWork), controller);
            }
            doneValidateCredentialsEvent.WaitOne();

            if (updateControllerList.Count > 0)
            {
                try
                {
                    saveCredentials();
                }
                catch (Exception exc)
                {
                    e.Result = exc;
                }
            }
        }

        /// <summary>
        /// Checks the edited fields against one controller. The user name, password and domain are
        /// trimmed, and the Controller is updated and marked connected only on success, so a failed
        /// controller keeps its old values. Every call decrements selectedRowsCount, and the call
        /// reaching zero releases the waiting save worker.
        /// </summary>
        private void doValidateCredentialWork(Object cObject)
        {
            Controller controller = (Controller)cObject;
            String password ="";
            String domain = "";
            String userName = useridTextBox.Text.Trim();
            if (!String.IsNullOrEmpty(passwordTextBox.Text))
            {
                password = passwordTextBox.Text.Trim();
            }
            if (!String.IsNullOrEmpty(domainTextBox.Text))
            {
                domain = domainTextBox.Text.Trim();
            }
            bool requireHttps = useHTTPsCheckBox.Checked;
            if (isCredentialsValid(controller, userName, domain, password, requireHttps))
            {
                lock (updateControllerList)
                {
                    updateControllerList.Add(controller);
                }

                controller.Userid = userName;
                controller.Password = password;
                controller.Domain = domain;
                controller.RequireHttps = requireHttps;

                controller.IsConnectionValid = true;
            }
            if (Interlocked.Decrement(ref selectedRowsCount) == 0)
            {
                doneValidateCredentialsEvent.Set();
            }
        }

        /// <summary>
        /// Builds one FilerCreds per validated controller, keyed by address, and hands them all to
        /// the credentials manager in a single SaveCredentials call.
        /// </summary>
        private void saveCredentials()
        {
            Dictionary<String, FilerCreds> savdCredentialsDict = new Dictionary<String, FilerCreds>();
            FilerCreds fc;
            foreach (Controller item in updateControllerList)
            {
                fc = new FilerCreds(item.Name, item.Userid, item.Password, item.Domain, item.RequireHttps);
                savdCredentialsDict.Add(item.Address, fc);
            }
            this.credentialsManager.SaveCredentials(this.managementGroup, savdCredentialsDict);
        }

        /// <summary>
        /// A save exception is shown and logged. Otherwise the event-log entry is written first,
        /// then every connection failure is listed in one error dialog with any corrective actions.
        /// With no failures the application exits only when the form's DialogResult is OK, which
        /// clicking the OK button sets, so a save from Apply alone keeps the dialog open.
        /// </summary>
        private void saveBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.UseWaitCursor = false;
            if ((e.Result != null) && (e.Result is Exception))
            {
                Exception exc = (Exception)e.Result;
                GaldaLor.OM.Library.UserControls.Error.DefaultErrorDetails ed = new DefaultErrorDetails(exc.Message, exc);
                ErrorDialog.ShowDialog(ed);
                logger.Error(exc.Message, exc);
            }
            else
            {
                //It can happen that between apply credentials and validating the credentials the connection status
                // for the controllers could have changed. So make sure the table shows the correct status for all 
                // the controllers after validation.
                this.credentialsTable.Refresh();
                StringBuilder errorDetails = new StringBuilder();
                StringBuilder correctiveActions = new StringBuilder();

                sendUpdateCredentialsOKEvent();

                if (connectionFailedResult.Count > 0)
                {
                    foreach (KeyValuePair<string, Exception> item in connectionFailedResult)
                    {
                        errorDetails.AppendLine(Properties.Resources.ErrorMessageSaveFailedHeader + " " + item.Key + " " + Properties.Resources.ErrorMessageSaveFailedFailed + ": ");
                        errorDetails.AppendLine(item.Value.Message);
                        errorDetails.AppendLine();
                        try
                        {
                            // Rethrowing the stored exception lets the catch clauses choose by
                            // type: SSL failures supply their own corrective action,
                            // authentication failures get the fixed valid-credentials hint, and
                            // other types add none.
                            throw item.Value;
                        }
                        catch (NaConnectionSSLException connEx)
                        {
                            correctiveActions.AppendLine(connEx.GetCorrectiveAction());

                        }
                        catch (NaAuthException)
                        {
                            correctiveActions.AppendLine(Properties.Resources.CorrectiveActionEnterValidCredentials);

                        }
                        catch (Exception)
                        { }
                        logger.Info(item.Value.Message, item.Value);
                    }
                    DefaultErrorDetails ed = new DefaultErrorDetails(errorDetails.ToString());
                    if (correctiveActions.Length > 0)
                    {
                        ed.SetCorrectiveAction(correctiveActions.ToString());
                    }
                    ErrorDialog.ShowDialog(ed);
                }
                else
                {
                    //If there are no connection errors, close the dialog.
                    if (this.DialogResult == DialogResult.OK)
                    {
                        Application.Exit();
                    }
                }
            }
        }

        /// <summary>
        /// Writes one Information entry listing name:address for each validated controller whose
        /// IsConnectionValid differs from its load-time clone. Validated controllers are always
        /// marked connected, so this picks out those that were not connected at load. Nothing is
        /// written when no controller changed state.
        /// </summary>
        private void sendUpdateCredentialsOKEvent()
        {
            System.Diagnostics.EventLog log = GaldaLor.OM.Library.EventLog.Events.GetEventLog();
            StringBuilder builder = new StringBuilder();
            bool eventLogContainer = false;
            builder.Append(Properties.Resources.EventCredentialsUpdated);
            foreach (Controller changedItem in updateControllerList)
            {
                try
                {
                    // Find returns null when no load-time row has this address, and such
                    // controllers are left out.
                    Controller connectedItem = savedControllerList.Find(item => item.Address.Equals(changedItem.Address));
                    if (connectedItem != null && connectedItem.IsConnectionValid != changedItem.IsConnectionValid)
                    {
                        builder.Append(Environment.NewLine);
                        builder.Append(changedItem.Name);
                        builder.Append(":");
                        builder.Append(changedItem.Address);
                        eventLogContainer = true;
                    }
                }
                catch (Exception) { }
            }
            if (eventLogContainer)
            {
                log.WriteEntry(builder.ToString(), System.Diagnostics.EventLogEntryType.Information,
                                (int)GaldaLor.OM.Library.EventLog.Events.FilerEventID.FILER_CREDENTIALS_OK, (short)GaldaLor.OM.Library.EventLog.Events.EventCategory.FILER);
            }
        }

        /// <summary>
        /// Checks the trimmed user name on every change. An empty name, one longer than 32
        /// characters, or one containing a pattern character sets an error and disables Apply, in
        /// that order, so only the first problem shows. For example, " admin " trims to "admin" and
        /// passes, while "dom\admin" fails on the backslash.
        /// </summary>
        private void useridTextBox_TextChanged(object sender, EventArgs e)
        {
            this.errorProvider.Clear();
            String useridString = useridTextBox.Text.Trim();
            if (useridString.Length == 0)
            {
                this.errorProvider.SetError(useridTextBox, Properties.Resources.ErrorMessageUserNameEmpty);
                updateApplyButton(false);
                return;
            }
            if (useridString.Length > 32)
            {
                this.errorProvider.SetError(useridTextBox, Properties.Resources.ErrorMessageUserNameTooLong);
                updateApplyButton(false);
                return;
            }
            if (invalidUserNamePattern.IsMatch(useridString))
            {
                this.errorProvider.SetError(useridTextBox, Properties.Resources.ErrorMessageUserNameInvalidChar);
                updateApplyButton(false);
                return;
            }
            updateApplyButton(true);

        }
        private void updateApplyButton(bool flag)
        {
            this.buttonApply.Enabled = flag;
        }

        /// <summary>
        /// Password, domain and HTTPS changes enable Apply without any checks.
        /// </summary>
        private void passwordTextBox_TextChanged(object sender, EventArgs e)
        {
            updateApplyButton(true);
        }

        private void domainTextBox_TextChanged(object sender, EventArgs e)
        {
            updateApplyButton(true);
        }

        private void useHTTPsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            updateApplyButton(true);
        }
        #endregion

    }
}
