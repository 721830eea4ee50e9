using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.Ontapi.Filer;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// SCOM helpers of the server libraries and management programs. Members that
    /// GaldaLor.OM.Library.SCOM.Utils holds are forwarded to it.
    /// </summary>
    public static class SCOMUtilsClass
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constants

        public static readonly long KB = Utils.KB;
        public static readonly long MB = Utils.MB;
        public static readonly long GB = Utils.GB;
        public static readonly long TB = Utils.TB;
        public static readonly long PB = Utils.PB;

        /// <summary>
        /// Source and log of the management pack's events (the same as Events.GetEventLog).
        /// </summary>
        public static readonly string WINDOWS_LOG_SOURCE = "DataONTAP ApplianceWatch MP";
        public static readonly string WINDOWS_LOG_NAME = "AppWatch";

        #endregion

        #region SCOM Connection support

        /// <summary>
        /// Connects with the caller's own account. Throws when no connection is made, so callers
        /// can fall back to a login prompt.
        /// </summary>
        public static ManagementGroup ConnectToManagementGroup(string serverName)
        {
            ManagementGroup mg = Utils.ConnectToManagementGroup(serverName);
            if (mg == null)
            {
                throw new InvalidOperationException("Not connected to an SDK Service on " + serverName + ".");
            }
            return mg;
        }

        /// <summary>
        /// Connects with the given account (domain\userid, password). Throws when no connection is made.
        /// </summary>
        public static ManagementGroup ConnectToManagementGroup(string serverName, string domain, string userid, string password)
        {
            logger.DebugFormat("Connecting to the SCOM SDK Service on {0} as {1}\\{2}", serverName, domain, userid);

            ManagementGroupConnectionSettings settings = new ManagementGroupConnectionSettings(serverName);
            settings.Domain = domain;
            settings.UserName = userid;
            SecureString securePassword = new SecureString();
            foreach (char c in password ?? "")
            {
                securePassword.AppendChar(c);
            }
            settings.Password = securePassword;

            ManagementGroup mg = new ManagementGroup(settings);
            if (!mg.IsConnected)
            {
                throw new InvalidOperationException("Not connected to an SDK Service.");
            }
            return mg;
        }

        #endregion

        #region Monitoring Class retrieval

        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup, string className)
        {
            return Utils.GetMonitoringClass(managementGroup, className);
        }

        /// <summary>
        /// Returns a relationship class by name.
        /// </summary>
        /// <exception cref="System.ApplicationException">Thrown when the relationship class can't be retrieved.</exception>
        public static MonitoringRelationshipClass GetMonitoringRelationshipClass(ManagementGroup managementGroup, string className)
        {
            ReadOnlyCollection<MonitoringRelationshipClass> relationshipClassCollection = null;

            try
            {
                relationshipClassCollection = managementGroup.GetMonitoringRelationshipClasses(className);
            }
            catch (Exception)
            {
                throw new ApplicationException("Failed to find monitoring relationship class " + className);
            }

            if (relationshipClassCollection == null || relationshipClassCollection.Count == 0)
            {
                throw new ApplicationException("Failed to find monitoring relationship class " + className);
            }

            return relationshipClassCollection[0];
        }

        #endregion

        #region Connectors

        /// <summary>
        /// The connector of the controller discovery: Add Controller inserts, Remove Controller removes and
        /// discovery commits its snapshot through it.
        /// </summary>
        public static MonitoringConnector CreateConnector(ManagementGroup managementGroup)
        {
            return CreateConnector(managementGroup, new Guid("1C2C27BE-3B64-4783-8E0C-57A9A41090D9"),
                "DataONTAP Connector",
                "This is a connector used by DataONTAP Appliance Watch MP to insert discovery data.");
        }

        /// <summary>
        /// The connector of the PRO discovery.
        /// </summary>
        public static MonitoringConnector CreateProConnector(ManagementGroup managementGroup)
        {
            return CreateConnector(managementGroup, new Guid("15B22557-4058-462E-9CC6-326C6B70E163"),
                "DataONTAP PRO Connector",
                "This is a connector used by DataONTAP Appliance Watch MP to insert PRO discovery data.");
        }

        public static MonitoringConnector CreateCredentialsConnector(ManagementGroup managementGroup)
        {
            return Utils.CreateCredentialsConnector(managementGroup);
        }

        /// <summary>
        /// Gets the connector of the fixed id, setting it up on first use, and initializes it.
        /// </summary>
        private static MonitoringConnector CreateConnector(ManagementGroup managementGroup, Guid connectorId, string name, string description)
        {
            MonitoringConnector mc = null;
            ConnectorFrameworkAdministration adminGroup = managementGroup.GetConnectorFrameworkAdministration();

            try
            {
                managementGroup.Reconnect();
                mc = adminGroup.GetMonitoringConnector(connectorId);
            }
            catch (ObjectNotFoundException e)
            {
                logger.DebugFormat("SCOM SDK connector {0}: {1}, creating it.", connectorId, e.Message);

                ConnectorInfo ci = new ConnectorInfo();
                ci.Description = description;
                ci.DisplayName = name;
                ci.Name = name;
                ci.DiscoveryDataIsManaged = true;

                mc = adminGroup.Setup(ci, connectorId);
            }
            catch (ServerDisconnectedException sde)
            {
                logger.Warn("SCOM connection dropped, trying to reconnect", sde);

                managementGroup.Reconnect();
                adminGroup = managementGroup.GetConnectorFrameworkAdministration();
                mc = adminGroup.GetMonitoringConnector(connectorId);
            }

            if (mc != null && !mc.Initialized)
            {
                mc.Initialize();
            }

            return mc;
        }

        #endregion

        #region Filer Connection support

        public static NaFiler ConnectToFiler(string filerAddress, string managementServerName)
        {
            return Utils.ConnectToFiler(filerAddress, managementServerName);
        }

        public static NaFiler ConnectToFiler(string filerAddress, ManagementGroup managementGroup)
        {
            return Utils.ConnectToFiler(filerAddress, managementGroup);
        }

        #endregion

        #region Other helper methods

        public static string GetFriendlyCapacity(decimal? bytes)
        {
            return Utils.GetFriendlyCapacity(bytes);
        }

        /// <summary>
        /// Writes an entry to the Windows event log under the given source; a failure to log is ignored.
        /// </summary>
        public static void Log(string entry, string source)
        {
            try
            {
                EventLog el = new EventLog();
                el.Source = source;
                el.WriteEntry(entry);
            }
            catch (Exception)
            {
                // just ignore this if logging fails.
            }
        }

        #endregion
    }
}
