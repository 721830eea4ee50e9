/*
 * Shared static helpers that look up monitoring classes by name, connect to a management group,
 * and find or create the credentials connector. They also list controller addresses, open filer
 * connections with stored credentials, and convert byte counts to and from text such as "1.5 GB".
 * The filer paths chain these steps: connect to the group, load credentials through
 * CredentialsManager, select the ones for the address, and pass them to ZAPIUtils. Each failing
 * step logs and returns null. The KB to PB constants are powers of 1024 used by both capacity
 * conversions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.ServiceProcess;
using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Server.Utility.Credentials;
using GaldaLor.OM.Library.ZAPI;
using CMonitoringObject = Microsoft.EnterpriseManagement.Monitoring.MonitoringObject;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.Ontapi.Filer;

namespace GaldaLor.OM.Library.SCOM
{
    public static class Utils
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constants

        /// <summary>
        /// Each constant is 1024 times the previous one, so MB is 1024 × 1024 = 1048576 and PB is
        /// 1024 to the fifth power.
        /// </summary>
        public static readonly long KB = 1024;
        public static readonly long MB = 1048576;
        public static readonly long GB = 1073741824;
        public static readonly long TB = 1099511627776;
        public static readonly long PB = 1125899906842624;

        #endregion

        #region Monitoring Class / Object retrieval

        /// <summary>
        /// Returns a monitoring class based on the input managementGroup and className
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="className"></param>
        /// <exception cref="System.ApplicationException">Thrown when the monitoring class can't be retrieved.</exception>
        /// <returns></returns>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup, string className)
        {
            ReadOnlyCollection<MonitoringClass> monitoringClassCollection = null;

            try
            {
                monitoringClassCollection = managementGroup.GetMonitoringClasses(className);
            }
            catch (Exception)
            {
                // Both a failed lookup and an empty result surface as ApplicationException naming
                // the class. The original exception is not passed on.
                throw new ApplicationException("Failed to find monitoring class " + className);
            }

            if (monitoringClassCollection == null || monitoringClassCollection.Count == 0)
            {
                throw new ApplicationException("Failed to find monitoring class " + className);
            }

            // If several classes match the name, the first one returned is used.
            return monitoringClassCollection[0];
        }

        public static List<IPAddress> GetControllerIPAddresses(string mgtServer)
        {
            ManagementGroup mg = null;
            logger.Debug("Get controller IP addresses for all controllers in " + mgtServer);
            logger.Debug("Connecting to management group on " + mgtServer);

            // ConnectToManagementGroup returns null after a server disconnect. The overload below
            // then throws NullReferenceException for the null group.
            mg = ConnectToManagementGroup(mgtServer);

            return GetControllerIPAddresses(mg);
        }

        public static List<IPAddress> GetControllerIPAddresses(ManagementGroup mgtGroup)
        {

            List<IPAddress> controllerIpAddresses = new List<IPAddress>();

            if (mgtGroup == null)
            {
                throw new NullReferenceException("Management Group is Null");
            }

            // This Controller instance is built only to get its monitoring class for the query.
            Controller controller = new Controller(mgtGroup);
            ReadOnlyCollection<CMonitoringObject> controllerInstances = mgtGroup.GetMonitoringObjects(controller.MonitoringClass);

            foreach (CMonitoringObject monitoringObject in controllerInstances)
            {

                Controller controllerInstance = new Controller(monitoringObject, mgtGroup);
                string rawAddress = controllerInstance.MC_IpAddress;

                //Add parsed address to list
                if (!string.IsNullOrEmpty(rawAddress))
                {
                    try
                    {
                        // An address that IPAddress.Parse rejects is skipped silently. The list
                        // holds only the addresses that parsed.
                        controllerIpAddresses.Add(IPAddress.Parse(rawAddress));
                    }
                    catch
                    {
                }
            }
        }

            //Return list
            return controllerIpAddresses;
        }


        #endregion // Monitoring Object Retrieval

        #region SCOM Connection support

        public static ManagementGroup ConnectToManagementGroup(string serverName)
        {
            ManagementGroup mg = null;

            try
            {
                // Connect using the default values
                if (logger.IsDebugEnabled)
                {
                    logger.DebugFormat("Connecting to the SCOM SDK Service on named server: {0}", serverName);
                }
                // If the group reports it is not connected, the InvalidOperationException thrown
                // below is not caught by either handler and reaches the caller.
                mg = new ManagementGroup(serverName);
                if (mg.IsConnected)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Connection succeeded.");
                    }
                }
                else
                {
                    throw new InvalidOperationException("Not connected to an SDK Service.");
                }
            }
            // An SDK Service disconnect can manifest as an InvalidOperationException or a ServerDisconnectedException.
            catch (ServerDisconnectedException se)
            {
                // A disconnect is only logged. mg is still null here, so the method returns null
                // instead of throwing.
                if (se.InnerException!=null)
                {
                    if (logger.IsErrorEnabled)
                    {
                        logger.ErrorFormat("Connection Exception: {0} - {1}", se.Message,se.InnerException.Message);
                    }
                }
                else if (logger.IsErrorEnabled)
                {
                    logger.ErrorFormat("Connection Exception: {0}", se.Message);
                }
            }

            catch (ServiceNotRunningException sre)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.DebugFormat("SDK Service not running: {0}", sre.Message);
                }

                // Tries to start the OMSDK service on the same server and waits up to 20 seconds
                // for it. Exceptions from the start, the wait or the second connection attempt
                // propagate to the caller.
                ServiceController sc = new ServiceController("OMSDK", serverName);

                if (logger.IsDebugEnabled)
                {
                    logger.DebugFormat("Attempting to start the SDK Service on {0}", serverName);
                }
                sc.Start();

                sc.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, 20));

                if (sc.Status == ServiceControllerStatus.Running)
                {
                    mg = new ManagementGroup(serverName);
                    if (mg.IsConnected)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Connection succeeded.");
                        }
                    }
                    else
                    {
                        throw new InvalidOperationException("Not connected to an SDK Service.");
                    }
                }
                else
                {
                    throw new InvalidOperationException("Unable to restart and connect to the SDK Service.");
                }
            }

            return mg;
        }


        #endregion

        #region Filer Connection support
        public static NaFiler ConnectToFiler(string filerAddress, string managementServerName)
        {
            ManagementGroup mg = null;

            // connect to SCOM servers
            logger.Debug("ConnectToFiler - connecting to managementgroup on " + managementServerName);
            try
            {
                // Any exception from the connection becomes a logged error and a null result.
                // Callers only need to check for null.
                mg = ConnectToManagementGroup(managementServerName);
            }
            catch (Exception e)
            {
                logger.ErrorFormat("ConnectToFiler - caught exception during managementgroup connection: {0}", e.Message);
                return null;
            }

            CredentialsManager cm = new CredentialsManager();

            try
            {
                cm.LoadCredentials(mg);
            }
            catch (Exception)
            {
                logger.ErrorFormat("ConnectToFiler - failed to load credentials: {0}", filerAddress);
                return null;
            }

            FilerCreds creds = cm.GetCredentialsByAddress(filerAddress);

            // Requires both filer name and user id. Credentials with either one null or empty stop
            // the connection attempt before the filer is contacted.
            if (!creds.IsFilerNameAndUserIdNotEmpty())
            {
                logger.ErrorFormat("ConnectToFiler - invalid filer credentials: {0}", filerAddress);
                return null;
            }


            NaFiler filer = ZAPIUtils.GetFilerConnection(filerAddress, creds);
            if (filer == null)
            {
                logger.ErrorFormat("ConnectToFiler - failed to connect to filer: {0}", filerAddress);
                return null;
            }

            return filer;
        }
        #endregion

        #region CredentialsConnector
        public static MonitoringConnector CreateCredentialsConnector(ManagementGroup managementGroup)
        {
            MonitoringConnector mc = null;
            ConnectorFrameworkAdministration adminGroup;
            // A fixed id, so every call looks up and reuses the same connector instead of creating
            // a new one.
            Guid connectorId = new Guid("DF24965F-2704-4ed0-A0D0-E0A355D3FECD");

            adminGroup = managementGroup.GetConnectorFrameworkAdministration();

            try {
                // Reconnects before the lookup. A lookup that still hits a disconnect goes to the
                // ServerDisconnectedException handler below.
                managementGroup.Reconnect();
                mc = adminGroup.GetMonitoringConnector(connectorId);
            } catch (ObjectNotFoundException e) {
                logger.DebugFormat("SCOM SDK connector {0}: {1}, creating it.", connectorId, e.Message);

                ConnectorInfo ci = new ConnectorInfo();
                ci.Description = "This is a connector used by DataONTAP Appliance Watch MP to save credentials data.";
                ci.DisplayName = "DataONTAP Credentials Connector";
                ci.Name = "DataONTAP Credentials Connector";

                // setting this to false so it won't be put into maintenance mode by other connectors
                ci.DiscoveryDataIsManaged = false;

                // Registers a new connector under the fixed id the first time it is missing from
                // the group.
                mc = adminGroup.Setup(ci, connectorId);

            } catch (ServerDisconnectedException sde) {
                logger.Warn("SCOM connection dropped, trying to reconnect", sde);

                // Retries once after reconnecting, with a fresh administration object. A second
                // failure is not caught here and propagates.
                managementGroup.Reconnect();
                adminGroup = managementGroup.GetConnectorFrameworkAdministration();
                mc = adminGroup.GetMonitoringConnector(connectorId);
            }


            // if mc is not initialized, call Initialize()
            if (mc != null && !mc.Initialized) {
                // A connector found or created but not yet initialized is initialized before it is
                // returned.
                mc.Initialize();
            }

            return mc;
        }
        #endregion

        #region Other helper methods

        public static List<string> GetFilerAddresses(ManagementGroup managementGroup)
        {
            List<string> filerAddresses = new List<string>();

            if (managementGroup == null)
            {
                // A null group gives an empty list, not an exception.
                return filerAddresses;
            }               

            try
            {
                MonitoringClass mc = GetMonitoringClass(managementGroup, "DataONTAP.Controller");

                MonitoringClassProperty mcp = mc.GetMonitoringProperty("ipAddress");

                ReadOnlyCollection<CMonitoringObject> mos = managementGroup.GetMonitoringObjects(mc);

                foreach (CMonitoringObject monitoringObject in mos)
                {
                    // A controller with no ipAddress value throws NullReferenceException here. The
                    // catch below then logs a warning and returns only the addresses gathered
                    // before it.
                    string address = ((object)monitoringObject.GetMonitoringPropertyValue(mcp)).ToString();
                    if (!string.IsNullOrEmpty(address))
                    {
                        filerAddresses.Add(address);
                    }
                }
            }
            catch (Exception e)
            {
                logger.Warn("Failed to get filer addresses", e);
            }
            return filerAddresses;
        }

        public static NaFiler ConnectToFiler(string filerAddress, ManagementGroup managementGroup)
        {
            // Same flow as the server-name overload, but it uses the caller's group, so no
            // connection or reconnection happens here.
            if (managementGroup == null) { return null; }

                CredentialsManager cm = new CredentialsManager();

                try
                {
                    cm.LoadCredentials(managementGroup);
                }
                catch (Exception)
                {
                    logger.ErrorFormat("ConnectToFiler - failed to load credentials: {0}", filerAddress);
                    return null;
                }

                FilerCreds creds = cm.GetCredentialsByAddress(filerAddress);

                if (!creds.IsFilerNameAndUserIdNotEmpty())
                {
                    logger.ErrorFormat("ConnectToFiler - invalid filer credentials: {0}", filerAddress);
                    return null;
                }

                NaFiler filer = ZAPIUtils.GetFilerConnection(filerAddress, creds);
                if (filer == null)
                {
                    logger.ErrorFormat("ConnectToFiler - failed to connect to filer: {0}", filerAddress);
                    return null;
                }

                return filer;
        }


        public static decimal? GetBytesFromFriendlyCapacity(string friendlyCapacity)
        {
            decimal? cp = null;

            // Expects a number and a unit separated by spaces. Repeated spaces are ignored because
            // empty entries are removed.
            string[] tokens = friendlyCapacity.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            // Convert.ToDecimal parses with the current culture. Input with only one token throws
            // IndexOutOfRangeException at the switch below.
            cp = Convert.ToDecimal(tokens[0]);
            // For example, "1.5 GB" gives 1.5 × 1073741824 = 1610612736. An unlisted unit such as
            // "B" leaves the number unscaled, so "512 B" gives 512.
            switch (tokens[1]) {
                case "KB":
                    cp = cp * KB;
                    break;
                case "MB":
                    cp = cp * MB;
                    break;
                case "GB":
                    cp = cp * GB;
                    break;
                case "TB":
                    cp = cp * TB;
                    break;
                case "PB":
                    cp = cp * PB;
                    break;
            }

            return cp;
        }

        public static string GetFriendlyCapacity(decimal? bytes)
        {
            if (bytes == null || !bytes.HasValue)
            {
                return "Unknown";
            }

            // The thresholds pick the largest unit that keeps the value at 1 or more. For example,
            // 1536 gives 1536 / 1024 = 1.5, shown as "1.5 KB".
            if (bytes < KB)
            {
                return Convert.ToString(bytes.Value) + " B";
            }

            if (bytes < MB)
            {
                // The "0.##" format shows at most two decimals and drops trailing zeros. For
                // example, 1500 / 1024 = 1.46484375 is shown as "1.46 KB".
                return String.Format("{0:0.##}", bytes / KB) + " KB";
            }

            if (bytes < GB)
            {
                return String.Format("{0:0.##}", bytes / MB) + " MB";
            }

            if (bytes < TB)
            {
                return String.Format("{0:0.##}", bytes / GB) + " GB";
            }

            if (bytes < PB) 
            {
                return String.Format("{0:0.##}", bytes / TB) + " TB";
            }

            // Anything from 1 PB up stays in PB, so very large counts show as values such as "2048
            // PB".
            return String.Format("{0:0.##}", bytes / PB) + " PB";
        }

        public static void GetFriendlyCapacity(decimal? bytes, out string capacity, out string units, bool roundToInt)
        {

            if (bytes == null || !bytes.HasValue)
            {
                capacity = "Unknown";
                // Null input still sets units to "KB" together with "Unknown", so both out values
                // are always assigned.
                units = "KB";
                return;
            }

            decimal amt = bytes.Value; ; 
            // Values below 1024, including negative ones, are kept as whole bytes with unit "B".
            if (bytes < KB)
            {
                units = "B";
            } else if (bytes < MB)
            {
                amt = bytes.Value / KB;
                units = "KB";
            }
            else if (bytes < GB)
            {
                amt = bytes.Value / MB;
                units = "MB";
            }
            else if (bytes < TB)
            {
                amt = bytes.Value / GB;
                units = "GB";
            }
            else if (bytes < PB)
            {
                amt = bytes.Value / TB;
                units = "TB";
            } else {
                amt = bytes.Value / PB;
                units = "PB";
            }

            if (roundToInt)
            {
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // number: 2.5 becomes 2 and 3.5 becomes 4. Only the PB branch can produce an
                // amount large enough to overflow.
                capacity = Convert.ToInt32(amt).ToString();
            } else {
                capacity = String.Format("{0:0.##}", amt);
            }
        }
        #endregion
    }
}
