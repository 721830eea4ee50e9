/*
 * Windows Forms dialog that registers one network controller with a management group through the
 * Microsoft.EnterpriseManagement SDK. On construction it connects to the group through the local
 * machine, fills the management-server combo box and preselects this host. When Add is clicked,
 * the typed name or address is resolved to an IP. The device is then found on, or discovered by,
 * the chosen server using the typed SNMP community, checked as a supported controller, and
 * inserted both as a managed device and as a controller object. Success writes a debug message and
 * an event-log entry and ends the application. Failures are shown in an error dialog and leave the
 * form open.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.ComponentModel;
using System.Net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Administration;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Common;

using GaldaLor.OM.Library.EventLog;
using GaldaLor.OM.Library;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.Generated.NetworkDevice;
using GaldaLor.OM.Library.UserControls.Error;
using GaldaLor.OM.Library.CustomExceptions;

using Logger = log4net.ILog;
using System.Reflection;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Discovery;
using System.Linq;
using System.Text;

namespace GaldaLor.OM.Management.Controller.AddController
{
    public class AddControllerDialog : System.Windows.Forms.Form
    {
        //our logger
        private static readonly Logger logger = log4net.LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        public enum SNMPVersion
        {
            ONE = 1,
            TWO = 2
        }

        private IContainer components;
        private System.Windows.Forms.GroupBox partnerControllerGroupBox;
        private System.Windows.Forms.TextBox partnerAddressBox;
        private System.Windows.Forms.Label partnerNameAddressLabel;
        private System.Windows.Forms.Label addPartnerExplainLabel;
        private System.Windows.Forms.Label partnerControllerImageLabel;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox controllerGroupBox;
        private System.Windows.Forms.TextBox addressBox;
        private System.Windows.Forms.Label nameAddressLabel;
        private System.Windows.Forms.Label addExplainLabel;
        private System.Windows.Forms.Label controllerImageLabel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label labelManagementServer;
        private System.Windows.Forms.ComboBox comboBoxManagementServer;
        private System.Windows.Forms.TextBox textBoxCommunityString;
        private System.Windows.Forms.Label labelCommunityString;
        /// <summary>
        /// Management servers of the group, sorted; their NetworkName values fill the combo box,
        /// and findManagementServerInList maps the chosen name back to an entry here.
        /// </summary>
        private List<ManagementServer> managementServerList;
        /// <summary>
        /// Connection opened in initManagementServer and reused for the monitoring class lookup,
        /// the controller and device checks, and the discovery-data commit.
        /// </summary>
        private ManagementGroup managementGroup;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the container, which owns the error provider created
            // in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Text, sizes and positions come from the form's resources through ApplyResources. Both
        /// address boxes and the community box wire TextChanged handlers that toggle the Add
        /// button, and Add and Cancel become the form's accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddControllerDialog));
            this.partnerControllerGroupBox = new System.Windows.Forms.GroupBox();
            this.partnerAddressBox = new System.Windows.Forms.TextBox();
            this.partnerNameAddressLabel = new System.Windows.Forms.Label();
            this.addPartnerExplainLabel = new System.Windows.Forms.Label();
            this.partnerControllerImageLabel = new System.Windows.Forms.Label();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.controllerGroupBox = new System.Windows.Forms.GroupBox();
            this.addressBox = new System.Windows.Forms.TextBox();
            this.nameAddressLabel = new System.Windows.Forms.Label();
            this.addExplainLabel = new System.Windows.Forms.Label();
            this.controllerImageLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.comboBoxManagementServer = new System.Windows.Forms.ComboBox();
            this.labelManagementServer = new System.Windows.Forms.Label();
            this.labelCommunityString = new System.Windows.Forms.Label();
            this.textBoxCommunityString = new System.Windows.Forms.TextBox();
            this.partnerControllerGroupBox.SuspendLayout();
            this.controllerGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // partnerControllerGroupBox
            // 
            resources.ApplyResources(this.partnerControllerGroupBox, "partnerControllerGroupBox");
            this.partnerControllerGroupBox.Controls.Add(this.partnerAddressBox);
            this.partnerControllerGroupBox.Controls.Add(this.partnerNameAddressLabel);
            this.partnerControllerGroupBox.Controls.Add(this.addPartnerExplainLabel);
            this.partnerControllerGroupBox.Controls.Add(this.partnerControllerImageLabel);
            this.partnerControllerGroupBox.Name = "partnerControllerGroupBox";
            this.partnerControllerGroupBox.TabStop = false;
            // 
            // partnerAddressBox
            // 
            this.partnerAddressBox.CausesValidation = false;
            resources.ApplyResources(this.partnerAddressBox, "partnerAddressBox");
            this.partnerAddressBox.Name = "partnerAddressBox";
            this.partnerAddressBox.TextChanged += new System.EventHandler(this.partnerAddressBox_TextChanged);
            // 
            // partnerNameAddressLabel
            // 
            resources.ApplyResources(this.partnerNameAddressLabel, "partnerNameAddressLabel");
            this.partnerNameAddressLabel.Name = "partnerNameAddressLabel";
            this.partnerNameAddressLabel.Tag = "";
            // 
            // addPartnerExplainLabel
            // 
            resources.ApplyResources(this.addPartnerExplainLabel, "addPartnerExplainLabel");
            this.addPartnerExplainLabel.Name = "addPartnerExplainLabel";
            // 
            // partnerControllerImageLabel
            // 
            resources.ApplyResources(this.partnerControllerImageLabel, "partnerControllerImageLabel");
            this.partnerControllerImageLabel.Image = global::GaldaLor.OM.Management.Controller.AddController.Properties.Resources.FilerLarge;
            this.partnerControllerImageLabel.MinimumSize = new System.Drawing.Size(43, 50);
            this.partnerControllerImageLabel.Name = "partnerControllerImageLabel";
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // controllerGroupBox
            // 
            resources.ApplyResources(this.controllerGroupBox, "controllerGroupBox");
            this.controllerGroupBox.Controls.Add(this.addressBox);
            this.controllerGroupBox.Controls.Add(this.nameAddressLabel);
            this.controllerGroupBox.Controls.Add(this.addExplainLabel);
            this.controllerGroupBox.Controls.Add(this.controllerImageLabel);
            this.controllerGroupBox.Name = "controllerGroupBox";
            this.controllerGroupBox.TabStop = false;
            // 
            // addressBox
            // 
            this.addressBox.CausesValidation = false;
            resources.ApplyResources(this.addressBox, "addressBox");
            this.addressBox.Name = "addressBox";
            this.addressBox.TextChanged += new System.EventHandler(this.addressBox_TextChanged);
            // 
            // nameAddressLabel
            // 
            resources.ApplyResources(this.nameAddressLabel, "nameAddressLabel");
            this.nameAddressLabel.Name = "nameAddressLabel";
            this.nameAddressLabel.Tag = "";
            // 
            // addExplainLabel
            // 
            resources.ApplyResources(this.addExplainLabel, "addExplainLabel");
            this.addExplainLabel.Name = "addExplainLabel";
            // 
            // controllerImageLabel
            // 
            resources.ApplyResources(this.controllerImageLabel, "controllerImageLabel");
            this.controllerImageLabel.Image = global::GaldaLor.OM.Management.Controller.AddController.Properties.Resources.FilerLarge;
            this.controllerImageLabel.MinimumSize = new System.Drawing.Size(43, 50);
            this.controllerImageLabel.Name = "controllerImageLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // comboBoxManagementServer
            // 
            resources.ApplyResources(this.comboBoxManagementServer, "comboBoxManagementServer");
            this.comboBoxManagementServer.FormattingEnabled = true;
            this.comboBoxManagementServer.Name = "comboBoxManagementServer";
            // 
            // labelManagementServer
            // 
            resources.ApplyResources(this.labelManagementServer, "labelManagementServer");
            this.labelManagementServer.Name = "labelManagementServer";
            // 
            // labelCommunityString
            // 
            resources.ApplyResources(this.labelCommunityString, "labelCommunityString");
            this.labelCommunityString.Name = "labelCommunityString";
            // 
            // textBoxCommunityString
            // 
            resources.ApplyResources(this.textBoxCommunityString, "textBoxCommunityString");
            this.textBoxCommunityString.Name = "textBoxCommunityString";
            this.textBoxCommunityString.TextChanged += new System.EventHandler(this.textBoxCommunityString_TextChanged);
            // 
            // AddControllerDialog
            // 
            this.AcceptButton = this.buttonAdd;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.textBoxCommunityString);
            this.Controls.Add(this.labelCommunityString);
            this.Controls.Add(this.labelManagementServer);
            this.Controls.Add(this.comboBoxManagementServer);
            this.Controls.Add(this.partnerControllerGroupBox);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.controllerGroupBox);
            this.MaximizeBox = false;
            this.Name = "AddControllerDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.partnerControllerGroupBox.ResumeLayout(false);
            this.partnerControllerGroupBox.PerformLayout();
            this.controllerGroupBox.ResumeLayout(false);
            this.controllerGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public AddControllerDialog()
        {
            // Controls must exist before initManagementServer fills the combo box.
            InitializeComponent();
            initManagementServer();
        }

        private void initManagementServer()
        {
            string cname = Environment.MachineName;
            try
            {
                // The combo box holds server NetworkName values, so the machine name is resolved
                // to its DNS host name to find a match for preselection.
                string hname = System.Net.Dns.GetHostEntry(cname).HostName;
                this.managementGroup = SCOMUtilsClass.ConnectToManagementGroup(cname);
                ManagementGroupAdministration adm = this.managementGroup.GetAdministration();
                ReadOnlyCollection<ManagementServer> allManagementServers = adm.GetAllManagementServers();
                this.managementServerList = allManagementServers.ToList<ManagementServer>();
                // An empty server list is raised as an exception so it reaches the same catch and
                // error dialog as a failed connection.
                if (managementServerList.Count <= 0)
                {
                    throw new ManagementServerNotFoundException(
                        String.Format(
                            GaldaLor.OM.Management.Controller.AddController.Properties.Resources.ManagementServerNotFoundException, ""));
                }

                this.managementServerList.Sort();
                foreach (ManagementServer managementServer in managementServerList)
                {
                    this.comboBoxManagementServer.Items.Add(managementServer.NetworkName);
                }
                // Preselects the server on this machine when its host name matches an entry
                // exactly; otherwise index 0, e.g. running on a machine that is not a listed
                // server selects the first sorted server.
                if(this.comboBoxManagementServer.Items.Contains(hname)){
                    this.comboBoxManagementServer.SelectedItem = hname;
                }else {
                    this.comboBoxManagementServer.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the empty-list case, is logged and shown, and the form
                // still opens; the combo box keeps whatever was added before the failure.
                logger.Error(ex.Message, ex);
                DefaultErrorDetails details = new DefaultErrorDetails(ex.Message, ex);
                ErrorDialog.ShowDialog(details);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The cursor is restored at the end on every path, because validation returns null
            // instead of throwing and both catch blocks handle the exceptions.
            Cursor currentMouse = Cursor;
            Cursor = Cursors.WaitCursor;
            // Null means validation failed and an error icon is already set on addressBox, so
            // nothing else runs.
            IPAddress systemAddress = checkValidControllerName(addressBox);
            if (systemAddress != null)
            {
                string partnerSystemAddress = addressBox.Text.Trim();
                string partnerSystemName = string.Empty;
                try
                {
                    if (partnerControllerGroupBox.Visible)
                    {
                        partnerSystemAddress = partnerAddressBox.Text.Trim();
                    }
                    else
                    {
                        addControllerToSCOM(systemAddress);
                        logger.Debug(
                            String.Format(
                                GaldaLor.OM.Management.Controller.AddController.Properties.Resources.DebugMessageControllerIsAdded,
                                systemAddress));
                        // Reached only after addControllerToSCOM returned without throwing, so the
                        // event entry records a completed addition.
                        logAddControllerEvent(systemAddress);
                    }
                    // Exit is reached only when no exception was thrown; on failure the dialog
                    // stays open so the input can be corrected.
                    Application.Exit();
                }
                catch (NetworkDeviceNotFoundException ex)
                {
                    // A device the server could not discover gets its own message plus a
                    // corrective action, with the exception text as the details.
                    DefaultErrorDetails details = new DefaultErrorDetails(
                            GaldaLor.OM.Management.Controller.AddController.Properties.Resources.ControllerNotFoundMessage, ex);
                    details.SetDetails(ex.Message);
                    details.SetCorrectiveAction(GaldaLor.OM.Management.Controller.AddController.Properties.Resources.CorrectiveActionInputValidContollerMessage);
                    ErrorDialog.ShowDialog(details);
                }
                catch (Exception ex)
                {
                    // Every other failure, including an unsupported controller or one that already
                    // exists, shows its own message.
                    DefaultErrorDetails details = new DefaultErrorDetails(ex.Message, ex);
                    ErrorDialog.ShowDialog(details);
                }
            }
            Cursor = currentMouse;
        }

        private void logAddControllerEvent(IPAddress systemAddress)
        {
            // Writes an Information entry with the filer add event id and the filer category, with
            // the address formatted into the message.
            EventLog eventLog = GaldaLor.OM.Library.EventLog.Events.GetEventLog();
            eventLog.WriteEntry(
                    String.Format(GaldaLor.OM.Management.Controller.AddController.Properties.Resources.EventControllerAddOK, systemAddress),
                    EventLogEntryType.Information,
                    (int)GaldaLor.OM.Library.EventLog.Events.FilerEventID.FILER_ADD_OK, (short)GaldaLor.OM.Library.EventLog.Events.EventCategory.FILER);
        }

        private void addControllerToSCOM(IPAddress systemAddress)
        {
            MonitoringClass monitor = MicrosoftSystemCenterNetworkDevice.GetMonitoringClass(this.managementGroup);
            IPAddressRangeDiscoveryCriteria ipAddressRange = new IPAddressRangeDiscoveryCriteria(systemAddress, systemAddress);
            DeviceDiscoveryConfiguration deviceConfig = new DeviceDiscoveryConfiguration(monitor, ipAddressRange);
            // Discovery uses SNMP version 1, the Base64-encoded community from the text box, a
            // 10-second timeout and the action account; this configuration is used only when the
            // device must be discovered.
            deviceConfig.SnmpVersion = 1;
            deviceConfig.ReadOnlyCommunity = converStringTo64Bit();
            deviceConfig.TimeoutSeconds = 10;
            deviceConfig.UseActionAccount = true;

            // Maps the combo selection back to a ManagementServer and throws if none matches.
            ManagementServer selectedMgtServer = findManagementServerInList();
            if (selectedMgtServer == null)
            {
                throw new ManagementServerNotFoundException(
                        String.Format(
                            GaldaLor.OM.Management.Controller.AddController.Properties.Resources.ManagementServerNotFoundException,
                            this.comboBoxManagementServer.SelectedItem.ToString()));
            }

            // The two checks pick the path. If the device is on the server and the controller is
            // in the group, it throws already-exists. If the device is on the server only, its
            // SNMP device is reused. Otherwise the address is discovered, and a controller object
            // is committed only when the group lacks one.
            bool isNwDeviceInMgmtServer = isNetworkDeviceInManagementServer(systemAddress, selectedMgtServer);
            bool isControllerInMgmtGroup = isControllerInManagementGroup(systemAddress, this.managementGroup);

            if (isNwDeviceInMgmtServer)
            {
                if (isControllerInMgmtGroup)
                {
                    throw new Exception(
                        String.Format(
                            GaldaLor.OM.Management.Controller.AddController.Properties.Resources.ControllerAlreadyExistsException,
                            systemAddress.ToString()));
                }

            }

            MicrosoftSystemCenterNetworkDevice netdevice = null;
            ReadOnlyCollection<CustomMonitoringObject> NetworkDeviceList = null;
            if (isNwDeviceInMgmtServer)
            {
                // An existing remotely managed device is reused, so no new discovery runs against
                // it.
                RemotelyManagedDevice nwDevice = NetworkDeviceUtils.GetNetworkDeviceInMangementServer(
                        systemAddress, selectedMgtServer);
                netdevice = new MicrosoftSystemCenterNetworkDevice(nwDevice.SnmpDevice, this.managementGroup);
            }
            else
            {
                // discoverController throws unless exactly one object was found, so index 0 is the
                // only element.
                NetworkDeviceList = discoverController(systemAddress, deviceConfig, selectedMgtServer);
                netdevice = new MicrosoftSystemCenterNetworkDevice(NetworkDeviceList[0], this.managementGroup);
            }
            /** Check Discovered GaldaLorController Type */
            if (NetworkDeviceUtils.isNetworkDeviceGaldaLorSupported(netdevice))
            {
                // A newly discovered device is inserted into the server only after the type check
                // passes, so an unsupported device is not registered.
                if (!isNwDeviceInMgmtServer && NetworkDeviceList != null)
                {
                    selectedMgtServer.InsertRemotelyManagedDevices(NetworkDeviceList.ToList<CustomMonitoringObject>());
                }
                // Skipped when the controller already exists in the group, e.g. the device was
                // discovered anew but the controller object is still present.
                if (!isControllerInMgmtGroup && netdevice != null)
                {
                    /** Insert Controller in Controller Grid */
                    MonitoringConnector connector = SCOMUtilsClass.CreateConnector(this.managementGroup);
                    // Shallow discovery builds the controller object from the network device, and
                    // committing incremental discovery data through a connector adds it to the
                    // group.
                    IncrementalMonitoringDiscoveryData data = new IncrementalMonitoringDiscoveryData();
                    CustomMonitoringObject controller = ControllerDiscovery.ShallowDiscovery(netdevice, this.managementGroup);
                    data.Add(controller);
                    data.Commit(connector);
                }
            }
            else {
                // Reported by buttonAdd's generic catch with this formatted message.
                throw new GaldaLorControllerNotFoundException(
                        String.Format(
                            GaldaLor.OM.Management.Controller.AddController.Properties.Resources.GaldaLorControllerNotSupportedExceptionMessage,
                            systemAddress));
            }
        }

        private ReadOnlyCollection<CustomMonitoringObject> discoverController(IPAddress systemAddress,
            DeviceDiscoveryConfiguration deviceConfig, ManagementServer selectedMgtServer)
        {
            // ExecuteDeviceDiscovery takes a list, so the single configuration is wrapped in one.
            IList<DeviceDiscoveryConfiguration> deviceConfigList = new List<DeviceDiscoveryConfiguration>();
            deviceConfigList.Add(deviceConfig);

            DiscoveryTaskResult discoverData = selectedMgtServer.ExecuteDeviceDiscovery(deviceConfigList);
            // Only the first task result is inspected; a nonzero error code aborts with that
            // result's error message.
            if (discoverData.MonitoringTaskResults.Count > 0 &&
                discoverData.MonitoringTaskResults[0].ErrorCode != 0)
            {
                throw new Exception(discoverData.MonitoringTaskResults[0].ErrorMessage);
            }
            ReadOnlyCollection<CustomMonitoringObject> NetworkDeviceList = discoverData.CustomMonitoringObjects;
            // Zero objects raises NetworkDeviceNotFoundException, which buttonAdd reports with a
            // corrective action; more than one raises a uniqueness error, so a returned list
            // always holds exactly one element.
            if (NetworkDeviceList.Count == 0)
            {
                throw new NetworkDeviceNotFoundException(
                        String.Format(
                            GaldaLor.OM.Management.Controller.AddController.Properties.Resources.DiscoveryNetworkDeviceNotFoundException,
                            systemAddress));
            }
            else if (NetworkDeviceList.Count != 1)
            {
                throw new UniquenessConstraintException(
                        String.Format(
                            GaldaLor.OM.Management.Controller.AddController.Properties.Resources.DiscoveryNetworkDeviceOverFlowException,
                            systemAddress));
            }
            return NetworkDeviceList;
        }

        /// <summary>
        /// Presence is tested by attempting the lookup: only GaldaLorControllerNotFoundException
        /// means absent, and any other exception propagates to buttonAdd.
        /// </summary>
        private bool isControllerInManagementGroup(IPAddress ipAddress, ManagementGroup mgtGroup)
        {
            try
            {
                ControllerUtils.GetSCOMController(mgtGroup, ipAddress);
            }
            catch (GaldaLorControllerNotFoundException ex)
            {
                logger.Debug(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same pattern as the controller check: only NetworkDeviceNotFoundException yields false,
        /// and any other exception propagates.
        /// </summary>
        private bool isNetworkDeviceInManagementServer(IPAddress ipAddress, ManagementServer mgtServer)
        {
            try
            {
                NetworkDeviceUtils.GetNetworkDeviceInMangementServer(ipAddress, mgtServer);
            }
            catch (NetworkDeviceNotFoundException ex)
            {
                logger.Debug(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encodes the trimmed community as UTF-16 little-endian bytes and then Base64, e.g. "ab"
        /// gives bytes 61 00 62 00 and then "YQBiAA==".
        /// </summary>
        private string converStringTo64Bit()
        {
            string snmpCommunity = this.textBoxCommunityString.Text.Trim();
            byte[] commByte = Encoding.Unicode.GetBytes(snmpCommunity);
            string base64String = System.Convert.ToBase64String(commByte);
            return base64String;
        }

        /// <summary>
        /// Linear match of the combo selection against NetworkName using ordinal, case-sensitive
        /// string equality; returns null when no server matches.
        /// </summary>
        private ManagementServer findManagementServerInList()
        {
            foreach (ManagementServer ms in managementServerList)
            {
                if (ms.NetworkName.Equals(this.comboBoxManagementServer.SelectedItem.ToString()))
                {
                    return ms;
                }
            }
            return null;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            partnerControllerGroupBox.Visible = false;
            // Cancel ends the whole application, not just this form.
            Application.Exit();
        }

        /// <summary>
        /// Returns the parsed address for an IPv4 or IPv6 literal, or the first IPv4 address DNS
        /// gives for a host name. On any failure it sets an error icon on the box and returns null
        /// instead of throwing.
        /// </summary>
        private IPAddress checkValidControllerName(TextBox textBox)
        {
            // Clearing first removes error icons from earlier attempts on every control.
            errorProvider.Clear();
            string name = textBox.Text.Trim();
            IPAddress ipAddress = null;
            if (string.IsNullOrEmpty(name))
            {
                errorProvider.SetError(textBox,
                    String.Format(
                        GaldaLor.OM.Management.Controller.AddController.Properties.Resources.EmptyEntry,
                        GaldaLor.OM.Management.Controller.AddController.Properties.Resources.ControllerNameIPHeader));
                return null;
            }
            try
            {
                // Literals parse directly; anything IPAddress.Parse rejects is treated as a host
                // name for DNS lookup.
                ipAddress = IPAddress.Parse(name);
            }
            catch (FormatException)
            {
                try
                {
                    IPHostEntry hEntry = System.Net.Dns.GetHostEntry(name);
                    IPAddress[] ipAddresses = hEntry.AddressList;
                    // Only IPv4 addresses are accepted from DNS, e.g. a host with only IPv6
                    // addresses falls through to the FormatException below.
                    for (int i = 0; i < ipAddresses.Length; i++)
                    {
                        if (hEntry.AddressList[i].AddressFamily ==
                            System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            ipAddress = hEntry.AddressList[i];
                            return ipAddress;
                        }
                    }
                    // Thrown inside the inner try, so the generic catch below puts this message on
                    // the box.
                    throw new FormatException(
                        GaldaLor.OM.Management.Controller.AddController.Properties.Resources.IPv4FormatException);
                }
                catch (System.Net.Sockets.SocketException ex)
                {
                    // A name DNS cannot resolve reports the socket error text inside the
                    // unresolved-address message.
                    errorProvider.SetError(textBox,
                        String.Format(GaldaLor.OM.Management.Controller.AddController.Properties.Resources.UnableResolveAddress, ex.Message));
                    return null;
                }
                catch (Exception ex)
                {
                    errorProvider.SetError(textBox, ex.Message);
                    return null;
                }
            }
            return ipAddress;
        }

        /// <summary>
        /// Each TextChanged handler enables Add from its own box alone, so the button state follows
        /// whichever box changed last; Clear removes error icons from all controls.
        /// </summary>
        private void textBoxCommunityString_TextChanged(object sender, EventArgs e)
        {
            if (textBoxCommunityString.Text.Trim().Length > 0)
            {
                buttonAdd.Enabled = true;
                errorProvider.Clear();
            }
            else
            {
                buttonAdd.Enabled = false;
                errorProvider.SetError(textBoxCommunityString, String.Format(
                        GaldaLor.OM.Management.Controller.AddController.Properties.Resources.EmptyEntry, GaldaLor.OM.Management.Controller.AddController.Properties.Resources.SnmpCommunityHeader));
            }
        }

        private void addressBox_TextChanged(object sender, EventArgs e)
        {
            // An empty or whitespace-only address disables Add and flags the box; any text enables
            // it without validating it.
            if (addressBox.Text.Trim().Length > 0)
            {
                buttonAdd.Enabled = true;
                errorProvider.Clear();
            }
            else
            {
                buttonAdd.Enabled = false;
                errorProvider.SetError(addressBox, String.Format(
                        GaldaLor.OM.Management.Controller.AddController.Properties.Resources.EmptyEntry, GaldaLor.OM.Management.Controller.AddController.Properties.Resources.ControllerNameIPHeader));
            }
        }

        private void partnerAddressBox_TextChanged(object sender, EventArgs e)
        {
            if (partnerAddressBox.Text.Trim().Length > 0)
            {
                // Unlike the other handlers, a non-empty partner address leaves existing error
                // icons in place.
                buttonAdd.Enabled = true;
            }
            else
            {
                buttonAdd.Enabled = false;
                errorProvider.SetError(partnerAddressBox, String.Format(
                        GaldaLor.OM.Management.Controller.AddController.Properties.Resources.EmptyEntry, GaldaLor.OM.Management.Controller.AddController.Properties.Resources.ControllerNameIPHeader));
            }
        }
    }
}
