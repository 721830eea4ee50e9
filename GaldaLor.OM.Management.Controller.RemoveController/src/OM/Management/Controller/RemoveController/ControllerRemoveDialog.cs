/*
 * Shows a confirmation dialog and, once the user confirms, removes a storage controller identified
 * by its IP address from a connected Operations Manager management group. Removal runs in three
 * steps in a fixed order: the controller object, then its credentials object, then any network
 * device records with the same IP. If removing the controller fails, an error is shown and the
 * application exits without trying the other two steps. Credential and network device failures are
 * reported, but the next step still runs. The IP and the connected management group come in
 * through the constructor, and the application exits once the steps are done.
 */
using System;
using System.Windows.Forms;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Administration;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;

using GaldaLor.OM.Library.UserControls.Confirmation;
using GaldaLor.OM.Library.UserControls.Error;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.Generated.NetworkDevice;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Management.Controller.RemoveController
{
    /// <summary>
    /// Only the confirm button override adds behaviour here; the title, message and button text are
    /// filled in through the base class setters.
    /// </summary>
    public class ControllerRemoveDialog : ConfirmationDialog
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IPAddress controllerIP;
        private ManagementGroup managementGroup;

        /// <summary>
        /// Both fields are assigned before the message is built, because the confirmation text is
        /// formatted with controllerIP.
        /// </summary>
        public ControllerRemoveDialog(IPAddress controllerIP, ManagementGroup managementGroup)
            : base()
        {
            this.managementGroup = managementGroup;
            this.controllerIP = controllerIP;

            this.setDialogTitle(Properties.Resources.DialogTitle);
            this.setConfirmationMessage(String.Format(Properties.Resources.DeleteConfirmation, this.controllerIP));
            this.setConfirmButtonText(Properties.Resources.DeleteButtonText);
        }

        /// <summary>
        /// Looks up instances of the credentials class whose IPAddress property equals the text
        /// form of the address, and exactly one must match. No match throws
        /// ObjectNotFoundException, which confirmButton_Click treats as a quiet debug case. Two or
        /// more matches throw UniquenessConstraintException, which is shown as an error.
        /// </summary>
        private MonitoringObject GetSCOMCredentials(IPAddress controllerIP)
        {
            MonitoringClass credentialsClass = SCOMUtilsClass.GetMonitoringClass(this.managementGroup,
                "DataONTAP.Controller.Credentials");

            MonitoringObjectCriteria criteria = new MonitoringObjectCriteria(
                    "IPAddress = '" + controllerIP.ToString() + "'", credentialsClass);

            ReadOnlyCollection<MonitoringObject> collection =
                this.managementGroup.GetMonitoringObjects(criteria);

            if (collection.Count == 0)
            {
                throw new ObjectNotFoundException(string.Format(Properties.Resources.CredentialsNotFound, controllerIP.ToString()));
            }
            else if (collection.Count != 1)
            {
                throw new UniquenessConstraintException(string.Format(Properties.Resources.MultipleCredentials, controllerIP.ToString()));
            }
            else
            {
                return collection[0];
            }
        }

        private void RemoveSCOMNetworkDevice()
        {
            MonitoringClass networkDeviceClass = MicrosoftSystemCenterNetworkDevice.GetMonitoringClass(this.managementGroup);

            ManagementGroupAdministration administration = managementGroup.GetAdministration();
            ReadOnlyCollection<RemotelyManagedDevice> collection = administration.GetAllRemotelyManagedDevicesByType(networkDeviceClass);
            // You cannot look up a remotely managed device by IP address, so, this is the next
            // closest thing to it

            List<RemotelyManagedDevice> foundDevices = new List<RemotelyManagedDevice>();
            foreach (RemotelyManagedDevice device in collection)
            {
                if (device.IPAddress.Equals(controllerIP.ToString()))
                {
                    foundDevices.Add(device);
                }
            }

            administration.DeleteRemotelyManagedDevices(foundDevices);
        }

        /// <summary>
        /// The controller is removed through incremental discovery data. Remove only queues the
        /// object, and Commit applies the removal through the connector.
        /// </summary>
        private void RemoveSCOMController()
        {
            MonitoringObject controller = ControllerUtils.GetSCOMController(this.managementGroup, this.controllerIP);
            MonitoringConnector connector = null;
            connector = SCOMUtilsClass.CreateConnector(this.managementGroup);
            
            IncrementalMonitoringDiscoveryData imdd = new IncrementalMonitoringDiscoveryData();
            imdd.Remove(controller);
            imdd.Commit(connector);
        }

        /// <summary>
        /// Follows the same queue-and-commit pattern as RemoveSCOMController, but commits through
        /// the connector returned by CreateCredentialsConnector instead of CreateConnector.
        /// </summary>
        private void RemoveSCOMControllerCredentials()
        {
            MonitoringObject cc = this.GetSCOMCredentials(this.controllerIP);
            MonitoringConnector connector = null;
            connector = SCOMUtilsClass.CreateCredentialsConnector(this.managementGroup);
            
            IncrementalMonitoringDiscoveryData imdd = new IncrementalMonitoringDiscoveryData();
            imdd.Remove(cc);
            imdd.Commit(connector);
        }

        public override void confirmButton_Click(object sender, EventArgs e)
        {
            // Disabling the button keeps a second click from starting the removal sequence again
            // while the steps run.
            this.confirmButton.Enabled = false;

            try
            {
                this.RemoveSCOMController();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);

                DefaultErrorDetails details = new DefaultErrorDetails(string.Format(Properties.Resources.FailedRemoveSCOMController, controllerIP.ToString()), ex);
                details.SetDetails(ex.Message);
                details.SetCorrectiveAction(Properties.Resources.FailedRemoveSCOMControllerCorrective);
                ErrorDialog.ShowDialog(details);

                // Returning here skips the credential and network device steps when the controller
                // itself could not be removed.
                Application.Exit();
                return;
            }

            try
            {
                this.RemoveSCOMControllerCredentials();
            }
            catch (ObjectNotFoundException ex)
            {
                // We don't need to be loud about this because we might have not discovered a credential for a very good reason.
                log.Debug(ex.Message);
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);

                DefaultErrorDetails details = new DefaultErrorDetails(string.Format(Properties.Resources.FailedRemoveCredentials, controllerIP.ToString()), ex);
                details.SetDetails(ex.Message);
                ErrorDialog.ShowDialog(details);
            }

            try
            {
                this.RemoveSCOMNetworkDevice();
            }
            catch (Exception ex)
            {
                log.Error(ex.Message);

                DefaultErrorDetails details = new DefaultErrorDetails(String.Format(Properties.Resources.FailedRemoveSCOMNetworkDevice, controllerIP.ToString()), ex);
                details.SetDetails(ex.Message);
                details.SetCorrectiveAction(String.Format(Properties.Resources.FailedRemoveSCOMNetworkDeviceCorrective, controllerIP.ToString()));
                ErrorDialog.ShowDialog(details);
            }

            // Reached after all three steps, whether or not the last two succeeded.
            Application.Exit();
        }
    }
}
