/*
 * Finds MetroCluster controller pairs among the DataONTAP controller objects already in an
 * Operations Manager management group and writes them back as snapshot discovery data. DoDiscovery
 * connects to the group and checks that exactly one DataONTAP.MetroCluster management pack is
 * installed. It then runs GetDiscoveryData, CreateConnector and Commit in that order, and any
 * failure becomes a false return. GetDiscoveryData queries each controller for licenses, partner
 * name, aggregates, RLM status and disks, and merges both halves of a pair into one
 * DiscoveryMetroCluster keyed by the sorted pair of names. Pairs that are only partly seen fall
 * back to the properties and relationships of a pair object discovered earlier.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using log4net;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;

using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Controller;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.License;
using GaldaLor.Ontapi.Filer.SystemApi;

namespace GaldaLor.OM.Server.MetroCluster.Library {
    /// <summary>
    /// The class is exposed to COM under this fixed class identifier, so callers that create it by
    /// GUID depend on the value staying unchanged.
    /// </summary>
    [ComVisible(true)]
    [Guid("AD665276-D1B8-478b-99AD-AD93901A02CC")]
    public class SCOMDiscoveryClass : IGaldaLorSCOMMetroClusterDiscovery
    {
        /// <summary>
        /// One logger is shared by all instances and named after this class through reflection on
        /// the static initializer's declaring type.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Resource manager for the localized RLM placeholder strings read through loc; it is set
        /// in the constructor and only read afterwards.
        /// </summary>
        private ResourceManager xlatRM;

        public SCOMDiscoveryClass()
        {
            // Logging is initialized under the "mc_disc" name before anything else, so messages
            // from every later method of this instance go through that setup.
            LoggerUtilsClass.InitializeLog4Net("mc_disc");
            // The base name must match a resource embedded in this assembly; the constructor does
            // not check it, so a mismatch only shows up as an exception when loc first calls
            // GetString.
            xlatRM = new ResourceManager("GaldaLor.OM.Server.MetroCluster.Library.MetroClusterResources", GetType().Assembly);
        }

        //-----------------------------------------------------------------
        private string loc(string key)
        {
            // Returns the string for key in the current UI culture, or null when the key is
            // absent; GetDiscoveryData uses it for the "rlmNotPresent" and "rlmUnknown" texts
            // stored as RLM addresses.
            return xlatRM.GetString(key);
        }

        /**************************************************************************
         * Method:      CreateConnector
         * Description: Gets the monitoring connector used to insert discovery
         *              data, creating it when it does not exist yet.
         *************************************************************************/
        private MonitoringConnector CreateConnector( ManagementGroup managementGroup)
        {
            MonitoringConnector connector = null;

            //- Create a monitoring connector to insert the discovery data into the OpsMgr database
            Guid connectorType = new Guid("6406B7D7-2D21-4e92-812D-EBAB2CCC9407");
            // The administration object is fetched outside the try, so a failure here leaves
            // CreateConnector and is caught by the handler in DoDiscovery.
            ConnectorFrameworkAdministration cfa = managementGroup.GetConnectorFrameworkAdministration();
            try
            {
                // Reconnect restores the SDK session before the lookup; any exception other than
                // ObjectNotFoundException, from here or from the lookup, propagates to
                // DoDiscovery.
                managementGroup.Reconnect();

                // The fixed connector GUID ties every run to the same connector: the first run
                // gets ObjectNotFoundException and creates it, and later runs find it here.
                connector = cfa.GetMonitoringConnector(connectorType);
            }
            catch (ObjectNotFoundException exn)
            {
                // Only a missing connector leads to creation; the message records the GUID and the
                // SDK's reason.
                log.DebugFormat("SCOM SDK connector {0}: {1}, creating it.", connectorType, exn.Message);

                //- Create an instance of a connector
                ConnectorInfo connectorInfo = new ConnectorInfo();
                connectorInfo.Description = "This is a connector used by DataONTAP MetroCluster Watch MP to insert discovery data.";
                connectorInfo.DisplayName = "DataONTAP.MetroCluster Connector";
                connectorInfo.Name = "DataONTAP MetroCluster Connector";
                connectorInfo.DiscoveryDataIsManaged = true;
                // Setup registers the connector under the same GUID that the lookup above uses, so
                // the next run takes the lookup path instead.
                connector = cfa.Setup(connectorInfo, connectorType);
            }

            //- Ensure the connector is initalized
            if (!connector.Initialized)
            {
                // Runs for a newly created connector and for a found one that is still
                // uninitialized, so DoDiscovery always passes an initialized connector to Commit.
                connector.Initialize();
            }

            return connector;
        }// CreateConnector

        /**************************************************************************
         * Method:      DoDiscovery
         * Description: Discovers DataONTAP MetroCluster controller pairs using the
         *              management server name as input, gathers the necessary
         *              discovery data and commits it to the management group.
         *************************************************************************/
        public bool DoDiscovery(string managementServerName)
        {
            ManagementGroup managementGroup = null;
            log.Debug("DoDiscovery - connecting to managementgroup on " + managementServerName);
            try
            {
                // Connection errors are logged and turned into false, as in the later steps, so a
                // COM caller only ever sees the boolean.
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);
            }
            catch (Exception ex)
            {
                log.Error("DoDiscovery - caught exception during managementgroup connection", ex);
                return false;
            }

            // The pack lookup sits outside any try block, so an exception from these two calls
            // propagates to the caller instead of becoming false.
            ManagementPackCriteria mpc = new ManagementPackCriteria("Name = 'DataONTAP.MetroCluster'");
            ReadOnlyCollection<ManagementPack> packages = managementGroup.GetManagementPacks(mpc);
            // Zero matching packs or more than one both stop discovery before any controller is
            // contacted.
            if (packages.Count == 0)
            {
                log.Error("DoDiscovery - DataONTAP.MetroCluster Management Pack not installed.");
                return false;
            }
            else if (packages.Count > 1)
            {
                log.Error("DoDiscovery - More than one DataONTAP.MetroCluster Management Pack installed.");
                return false;
            }

            ManagementPack package = packages[0];
            log.DebugFormat("DoDiscovery - DataONTAP.MetroCluster management pack version = {0}", package.Version.ToString());

            //- Gather discovery data - GaldaLor DataONTAP.MetroCluster devices
            SnapshotMonitoringDiscoveryData discoveryData = null;
            try
            {
                // Exceptions from any controller query inside GetDiscoveryData that is not guarded
                // there end the whole run here, and nothing is committed.
                discoveryData = GetDiscoveryData(managementGroup, managementServerName);
            }
            catch (Exception ex)
            {
                log.Error("DoDiscovery - caught exception while gathering discovery data", ex);
                return false;
            }
            log.Debug("DoDiscovery - done gathering discovery data");

            MonitoringConnector connector = null;
            try
            {
                // The connector is fetched or created only after gathering succeeds, so a failed
                // gather never creates it.
                connector = CreateConnector(managementGroup);
            }
            catch (Exception ex)
            {
                log.Error("DoDiscovery - caught exception during connector creation", ex);
                return false;
            }

            try
            {
                // The snapshot goes through the connector in a single call as this connector's
                // full discovered set, not as an increment; when no controllers were found, the
                // empty snapshot is still committed.
                discoveryData.Commit(connector);
            }
            catch (Exception ex)
            {
                log.Error("DoDiscovery - caught exception during commit", ex);
                return false;
            }

            // True only when connection, pack check, gathering, connector setup and commit all
            // succeeded.
            return true;
        }// DoDiscovery

        //***********************************************************************************************
        //
        //  Private methods
        //
        //***********************************************************************************************

        /**************************************************************************
         * Method:      GetDiscoveryData
         * Description: This method creates the management pack discovery data.
         * Parameters:  managementGroup is the SCOM SDK management group object
         *              managementServerName is the name of the primary management server
        **************************************************************************/
        private SnapshotMonitoringDiscoveryData GetDiscoveryData(ManagementGroup managementGroup, string managementServerName)
        {
            log.Debug("GetDiscoveryData - start");
            int startTime = Environment.TickCount;

            log.DebugFormat("Entering GetDiscoveryData: parameters = SCOM management group {0}", managementGroup.Name);

            CredentialsManager credentialsprovider = new CredentialsManager();
            // Credentials are loaded once per run from the management group and then looked up by
            // controller address inside the loop.
            credentialsprovider.LoadCredentials(managementGroup);

            // create an object to hold all the discovery objects
            SnapshotMonitoringDiscoveryData snapshot = new SnapshotMonitoringDiscoveryData();

            CustomMonitoringObject serverMO;
            CustomMonitoringObject metroclusterMO;
            CustomMonitoringRelationshipObject relationshipMO;

            //- Get relevant monitoring classes and properties
            MonitoringClass classEntity = SCOMUtilsClass.GetMonitoringClass(managementGroup, "System.Entity");
            // DisplayName belongs to System.Entity, the base class, so this one property handle is
            // set on both the management server object and the pair objects.
            MonitoringClassProperty classEntityPropertyDisplayName = classEntity.GetMonitoringProperty("DisplayName");

            MonitoringClass classDataONTAPController = SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller");

            //- First, find all DataONTAP filers
            ReadOnlyCollection<MonitoringObject> ontapFilers = managementGroup.GetMonitoringObjects(classDataONTAPController);
            // Pairs are only sought among controller objects already in the management group; with
            // none, nothing further is queried.
            if (ontapFilers.Count > 0)
            {
                log.DebugFormat("GetDiscoveryData - {0} DataONTAP filer(s) found.", ontapFilers.Count);
            }
            else
            {
                log.ErrorFormat("GetDiscoveryData - No DataONTAP filers found.");
                // Returns before the management server object is included, so the snapshot holds
                // nothing when DoDiscovery commits it.
                return snapshot;
            }

            MonitoringClass classMicrosoftWindowsComputer = SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer");
            MonitoringClass classDataONTAPMetroClusterManagementServer = SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.MetroCluster.ManagementServer");
            MonitoringClass classDataONTAPMetroClusterControllerPair = SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.MetroCluster.ControllerPair");
            // This relationship class links each pair object to its two controller objects, both
            // for fresh pairs and for pairs rebuilt from earlier data.
            MonitoringRelationshipClass classDataONTAPMetroClusterContainsControllers = SCOMUtilsClass.GetMonitoringRelationshipClass(managementGroup, "DataONTAP.MetroCluster.Contains.Controllers");

            //- Get relevant monitoring class properties
            MonitoringClassProperty classMicrosoftWindowsComputerPropertyPrincipalName = classMicrosoftWindowsComputer.GetMonitoringProperty("PrincipalName");
            MonitoringClassProperty classDataONTAPMetroClusterManagementServerPropertyFqdn = classDataONTAPMetroClusterManagementServer.GetMonitoringProperty("Fqdn");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertyUuid = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("uuid");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertyIPAddresses = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("ipAddresses");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertyNames = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("names");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertyRlmAddresses = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("rlmAddresses");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertySerialNumbers = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("serialNumbers");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertyType = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("type");
            MonitoringClassProperty classDataONTAPControllerPropertyName = classDataONTAPController.GetMonitoringProperty("name");
            MonitoringClassProperty classDataONTAPControllerPropertyIPAddress = classDataONTAPController.GetMonitoringProperty("ipAddress");

            //- Add the management server object
            serverMO = new CustomMonitoringObject(classDataONTAPMetroClusterManagementServer);
            // The management server name fills Fqdn, DisplayName and the Windows computer
            // PrincipalName alike.
            serverMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterManagementServerPropertyFqdn, managementServerName);
            serverMO.SetMonitoringPropertyValue(classEntityPropertyDisplayName, managementServerName);
            serverMO.SetMonitoringPropertyValue(classMicrosoftWindowsComputerPropertyPrincipalName, managementServerName);
            // Included before any controller is checked, so the server object is in the snapshot
            // whenever at least one controller object exists.
            snapshot.Include(serverMO);

            //- Get previously discovered metroclusters
            ReadOnlyCollection<MonitoringObject> knownMetroClusters = managementGroup.GetMonitoringObjects(classDataONTAPMetroClusterControllerPair);
            // Cache of pairs found in this run; each entry collects data from both controllers as
            // the loop reaches them in turn.
            List<DiscoveryMetroCluster> discoveryMetroClusterList = new List<DiscoveryMetroCluster>();

            string metroclusterAddress;
            FilerCreds savedCreds;
            NaFiler filer;
            LicenseInfo[] licenseInfoArray;
            bool licensePresent;
            SystemInfo infoSystem;
            string systemName;
            string systemNameNodeB;
            string systemSerialNumber;
            AggrInfo[] aggregateInfoArray;
            bool twoPlex;
            string rlmAddress;
            bool rlmOnNetwork;
            SystemCliResult result;
            string[] rlmLines;
            Regex rlmRegex;
            MatchCollection rlmMatch;
            string rlmAddr;
            bool fabric;
            DiskDetailInfo[] diskInfoArray;
            bool isDiskLun;
            Regex rxDisk;
            MatchCollection rxMatch;

            //- Iterate all DataONTAP filers found
            foreach (MonitoringObject filerMO in ontapFilers)
            {
                // The controller's ipAddress property serves as the key for the credential lookup
                // and as the target of the API connection.
                metroclusterAddress = filerMO.GetMonitoringPropertyValue(classDataONTAPControllerPropertyIPAddress).ToString();

                // get DataONTAP filer (head unit) credentials
                savedCreds = credentialsprovider.GetCredentialsByAddress(metroclusterAddress);
                // A controller that fails any check in this loop is skipped; its pair then lacks
                // one half and is handled later by the fallback to earlier data.
                if (!savedCreds.IsFilerNameAndUserIdNotEmpty())
                {
                    log.Warn("Invalid credentials for filer: "+metroclusterAddress);
                    continue;
                }

                //- next, connect to DataONTAP filer (head unit)
                filer = ZAPIUtilsClass.GetFilerConnection(metroclusterAddress, savedCreds);
                if (filer == null)
                {
                    log.Warn("Failed to connect to filer: "+metroclusterAddress);
                    continue;
                }

                //- filer must have the cluster, remote cluster and local syncmirror licenses
                licenseInfoArray = ZAPIUtilsClass.GetLicenseList(filer);
                if (licenseInfoArray == null)
                {
                    log.Warn("Failed to read filer licenses: "+metroclusterAddress);
                    continue;
                }
                // The flag is cleared only by a listed service that is unlicensed or has no
                // licensed value; a required service missing from the list entirely leaves it
                // true.
                licensePresent = true;
                foreach (LicenseInfo license in licenseInfoArray)
                {
                    // "cluster" and "cf" are both treated as this license, just as
                    // "cluster_remote" and "cf_remote" are both treated as the remote one below.
                    if (license.Service.Equals("cluster", StringComparison.InvariantCultureIgnoreCase) ||
                        license.Service.Equals("cf", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A null IsLicensed counts as not licensed, and the first such service
                        // ends the scan.
                        if (!license.IsLicensed.HasValue || !license.IsLicensed.Value)
                        {
                            log.Debug("cluster license not present: "+metroclusterAddress);
                            licensePresent = false;
                            break;
                        }
                    }
                    if (license.Service.Equals("cluster_remote", StringComparison.InvariantCultureIgnoreCase) ||
                        license.Service.Equals("cf_remote", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (!license.IsLicensed.HasValue || !license.IsLicensed.Value)
                        {
                            log.Debug("cluster_remote license not present: "+metroclusterAddress);
                            licensePresent = false;
                            break;
                        }
                    }
                    if (license.Service.Equals("syncmirror_local", StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (!license.IsLicensed.HasValue || !license.IsLicensed.Value)
                        {
                            log.Debug("syncmirror_local license not present: "+metroclusterAddress);
                            licensePresent = false;
                            break;
                        }
                    }
                }
                if (!licensePresent)
                {
                    continue;
                }
                                        
                // The partner name is what lets the two controllers of a pair meet in one cache
                // entry, so an empty name, partner name or serial skips the controller.
                infoSystem = ZAPIUtilsClass.GetSystemInfo(filer);
                systemName = infoSystem.SystemName;
                systemNameNodeB = infoSystem.PartnerSystemName;
                systemSerialNumber = infoSystem.SystemSerialNumber;
                if (string.IsNullOrEmpty(systemName) || string.IsNullOrEmpty(systemNameNodeB) || string.IsNullOrEmpty(systemSerialNumber))
                {
                    continue;
                }

                // Set when any aggregate has two or more plexes, and aggregates with no plex count
                // are ignored; for example plex counts 1, null, 2 give true, while 1, 1 skips the
                // controller.
                twoPlex = false;
                aggregateInfoArray = ZAPIUtilsClass.GetAggregateList(filer);
                foreach(AggrInfo aggrInfo in aggregateInfoArray)
                {
                    if(aggrInfo.PlexCount.HasValue){
                        if(aggrInfo.PlexCount.Value >= 2){
                            twoPlex = true;
                        }
                    }
                }
                if (!twoPlex)
                {
                    continue;
                }

                //- check for RLM on the management network
                //- first try checking RLM on network
                rlmAddress = "";
                rlmOnNetwork = false;

                result = ZAPIUtilsClass.SystemCli(filer, new String[]{"rlm", "status"});
                // The output is parsed only when Errno is 0 and CliResultValue is 1; otherwise
                // rlmAddress stays empty and the saved-address step runs.
                if (result.Errno == 0 && result.CliResultValue == 1)
                {
                    // This text sets rlmOnNetwork so the saved-address lookup is skipped, and the
                    // stored address becomes the localized "rlmNotPresent" text.
                    if (result.CliOutput.Contains("There is no RLM"))
                    {
                        rlmOnNetwork = true;
                        rlmAddress = loc("rlmNotPresent");
                    }
                    else
                    {
                        rlmLines = result.CliOutput.Split(new char[]{'\n'}, StringSplitOptions.RemoveEmptyEntries);
                        rlmRegex = new Regex(@"IP Address:\s+(?<address>.+)", RegexOptions.IgnoreCase);
                        foreach (string line in rlmLines)
                        {
                            rlmMatch = rlmRegex.Matches(line.Trim());
                            if (rlmMatch.Count == 1)
                            {
                                rlmAddr = rlmMatch[0].Groups["address"].Value;
                                if (string.IsNullOrEmpty(rlmAddr))
                                {
                                    break;
                                }
                                rlmAddress = rlmAddr;
                                break;
                            }
                        }
                    }
                }

                //- if still empty, next try the previously discovered metroclusters.
                if (!rlmOnNetwork && string.IsNullOrEmpty(rlmAddress))
                {
                    // Looks up this controller's serial among the pairs read before the loop and
                    // returns the RLM address stored on its side of the pair, or an empty string.
                    rlmAddress = GetSavedRlmAddress(systemSerialNumber, knownMetroClusters, managementGroup);
                }
                //- give up.
                if (string.IsNullOrEmpty(rlmAddress))
                {
                    // Last step: the localized "rlmUnknown" text is stored so the RLM slot is
                    // never left empty.
                    rlmAddress = loc("rlmUnknown");
                }

                // determine if this is fabric or stretch MetroCluster
                fabric = false;
                diskInfoArray = ZAPIUtilsClass.GetDiskList(filer);
                isDiskLun = false;
                // A disk name with a colon before a dot, such as "sw1:3.16", splits into switch
                // "sw1", port "3" and id "16" and marks the controller as fabric; a name like
                // "0a.16" has no colon and does not match.
                rxDisk = new Regex(@"(?<switch>.+):(?<port>.+)\.(?<id_lun>.*)", RegexOptions.IgnoreCase);
                foreach (DiskDetailInfo diskInfo in diskInfoArray)
                {
                    rxMatch = rxDisk.Matches(diskInfo.Name);
                    if (rxMatch.Count == 1)
                    {
                        isDiskLun = true;
                        break;
                    }
                }
                if (isDiskLun)
                {
                    fabric = true;
                }

                //- log this in EMS for support
                ZAPIUtilsClass.EmsAutosupportLog(filer, 
                    Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    false,
                    "ApplianceWatch",
                    managementServerName,
                    "DataONTAP.MetroCluster MP discovery rule",
                    300,
                    "ApplianceWatch",
                    6);

                //- we have a winner!
                DiscoveryMetroCluster mc = new DiscoveryMetroCluster(systemName, systemNameNodeB);
                // Contains uses the overridden Equals on the sorted names key: na1 reporting
                // partner na2 and na2 reporting partner na1 both give "na1<-->na2", so the second
                // controller finds the entry the first one created.
                if (!discoveryMetroClusterList.Contains(mc))
                {
                    discoveryMetroClusterList.Add(mc);
                }
                else
                {
                    // Find returns the cached instance so the second controller's data lands in
                    // it, and the new mc is discarded.
                    mc = discoveryMetroClusterList.Find(delegate(DiscoveryMetroCluster m) {
                        return m.Equals(mc);
                    });
                }
                // Each setter matches systemName case-insensitively against filer1 or filer2,
                // whose order was fixed by the controller that created the entry.
                mc.SetAddress(systemName, metroclusterAddress);
                mc.SetRlmAddress(systemName, rlmAddress);
                mc.SetSerialNumber(systemName, systemSerialNumber);
                // Fabric is only ever set to true, so one controller with switch-attached disks
                // marks the whole pair as Fabric.
                if (fabric)
                {
                    mc.Fabric = true;
                }
                // Each controller adds its own object, and IsValid needs two of them, so a pair
                // becomes valid only after both controllers got through the loop.
                mc.AddMonitoringObject(filerMO);
            }// foreach (MonitoringObject filerMO in ontapFilers)

            //- convert discovery cache to MOMs MPDD
            foreach (DiscoveryMetroCluster metroCluster in discoveryMetroClusterList)
            {
                metroclusterMO = null;
                // Pairs with both halves are built from this run's data; for names na1 and na2
                // with serials S1 and S2, uuid is "S1S2" and serialNumbers is "S1<-->S2".
                if (metroCluster.IsValid())
                {
                    //- create a new MO
                    metroclusterMO = new CustomMonitoringObject(classDataONTAPMetroClusterControllerPair);
                    metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyUuid, metroCluster.GetUuid());
                    metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyIPAddresses, metroCluster.GetAddresses());
                    metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyNames, metroCluster.GetNames());
                    metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyRlmAddresses, metroCluster.GetRlmAddresses());
                    metroclusterMO.SetMonitoringPropertyValue(classEntityPropertyDisplayName, metroCluster.GetNames());
                    metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertySerialNumbers, metroCluster.GetSerialNumbers());
                    // The type is written as "Fabric" or "Stretch" depending on the flag collected
                    // from both controllers.
                    metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyType, metroCluster.Fabric ? "Fabric" : "Stretch");
                    log.Debug("Adding metrocluster object: " + metroCluster.GetNames());
                    snapshot.Include(metroclusterMO);
                    //- add relationships
                    foreach (MonitoringObject monitoringObject in metroCluster.GetMonitoringObjects())
                    {
                        // One Contains.Controllers relationship is added from the new pair object
                        // to each controller object that was cached.
                        relationshipMO = new CustomMonitoringRelationshipObject(classDataONTAPMetroClusterContainsControllers);
                        relationshipMO.SetSource(metroclusterMO);
                        relationshipMO.SetTarget(monitoringObject);
                        log.Debug("Adding relationship object");
                        snapshot.Include(relationshipMO);
                    }
                    // Valid pairs skip the fallback below.
                    continue;
                }
                //- ok, must be incomplete discovery.  find previously discovered MO
                foreach (MonitoringObject monitoringObject in knownMetroClusters)
                {
                    string names = monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyNames).ToString();
                    if (names.Equals(metroCluster.GetNames()))
                    {
                        //- found it.  create a new MO with known property values from the original MO.  (Some values may be obsolete.)
                        metroclusterMO = new CustomMonitoringObject(classDataONTAPMetroClusterControllerPair);
                        // Every property is copied from the earlier object as it was stored, so
                        // the values describe the last complete discovery and not this run.
                        metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyUuid, monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyUuid));
                        metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyIPAddresses, monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyIPAddresses));
                        metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyNames, monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyNames));
                        metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyRlmAddresses, monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyRlmAddresses));
                        metroclusterMO.SetMonitoringPropertyValue(classEntityPropertyDisplayName, monitoringObject.GetMonitoringPropertyValue(classEntityPropertyDisplayName));
                        metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertySerialNumbers, monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertySerialNumbers));
                        metroclusterMO.SetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyType, monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyType));
                        log.Debug("Adding known metrocluster object: " + metroCluster.GetNames());
                        snapshot.Include(metroclusterMO);
                        //- add known relationships
                        ReadOnlyCollection<MonitoringRelationshipObject> mos = monitoringObject.GetMonitoringRelationshipObjectsWhereSource();
                        foreach (MonitoringRelationshipObject knownRelationshipMO in mos)
                        {
                            relationshipMO = new CustomMonitoringRelationshipObject(classDataONTAPMetroClusterContainsControllers);
                            relationshipMO.SetSource(metroclusterMO);
                            relationshipMO.SetTarget(knownRelationshipMO.TargetMonitoringObject);
                            log.Debug("Adding known relationship object");
                            snapshot.Include(relationshipMO);
                        }
                        // Only the first earlier pair with matching names is used.
                        break;
                    }
                }
            }

            return snapshot;
        }// GetDiscoveryData

        /************************************************************
         * Method:  GetSavedRlmAddress
         * Description:  When a metrocluster RLM is not responding,
         * there is no way to retrieve it's IP address.  So, the
         * previously discovered metroclusters are searched for the
         * rlmAddress saved for this filer's serial number.
         ************************************************************/
        private string GetSavedRlmAddress(
            string filerSerialNumber, 
            ReadOnlyCollection<MonitoringObject> knownMetroClusters, 
            ManagementGroup managementGroup)
        {
            // The class and properties are resolved here on every call rather than taken from
            // GetDiscoveryData.
            MonitoringClass classDataONTAPMetroClusterControllerPair = SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.MetroCluster.ControllerPair");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertyRlmAddresses = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("rlmAddresses");
            MonitoringClassProperty classDataONTAPMetroClusterControllerPairPropertySerialNumbers = classDataONTAPMetroClusterControllerPair.GetMonitoringProperty("serialNumbers");
            string[] snArray;
            string[] rlmArray;
            string[] rlmArraySwapped;
            string foundRlmAddress;
            
            foreach (MonitoringObject monitoringObject in knownMetroClusters)
            {
                string serials = monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertySerialNumbers).ToString();
                // Serial strings are stored as "first<-->second" in name order; entries that do
                // not split into exactly two parts are skipped.
                snArray = serials.Split(new string[]{"<-->"}, StringSplitOptions.RemoveEmptyEntries);
                if (snArray.Length != 2)
                {
                    continue;
                }
                if (serials.StartsWith(filerSerialNumber))
                {
                    string rlms = monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyRlmAddresses).ToString();
                    rlmArray = rlms.Split(new string[]{"<-->"}, StringSplitOptions.RemoveEmptyEntries);
                    foundRlmAddress = rlmArray.Length == 2 ? rlmArray[0] : "";
                    return foundRlmAddress;
                }
                else if (serials.EndsWith(filerSerialNumber))
                {
                    string rlms = monitoringObject.GetMonitoringPropertyValue(classDataONTAPMetroClusterControllerPairPropertyRlmAddresses).ToString();
                    rlmArraySwapped = rlms.Split(new string[]{"<-->"}, StringSplitOptions.RemoveEmptyEntries);
                    foundRlmAddress = rlmArraySwapped.Length == 2 ? rlmArraySwapped[1] : "";
                    return foundRlmAddress;
                }
            }
            //- give up.
            return "";
        }// GetSavedRlmAddress

        /**************************************************************************
         * Class:       DiscoveryMetroCluster
         * Description: Helper class for discovery manipulations
         *************************************************************************/
        private class DiscoveryMetroCluster
        {
            /// <summary>
            /// filer1 and filer2 keep constructor order, and the numbered address, serial and RLM
            /// fields follow that order; only names and the combined getters use sorted order.
            /// </summary>
            string filer1;
            string filer2;
            string names;
            string address1;
            string address2;
            string serial1;
            string serial2;
            string rlmAddress1;
            string rlmAddress2;
            List<MonitoringObject> monitoringObjects;
            bool fabric;

            /// <summary>
            /// Holds one pair during discovery; for example ("na2", "na1") sets filer1 to "na2" but
            /// names to "na1&lt;--&gt;na2", ordered by culture-sensitive string.Compare, so both
            /// controllers of a pair build the same key.
            /// </summary>
            public DiscoveryMetroCluster(string name1, string name2)
            {
                filer1 = name1;
                filer2 = name2;
                monitoringObjects = new List<MonitoringObject>(2);
                fabric = false;
                if (string.Compare(filer1, filer2) < 0)
                {
                    names = filer1+"<-->"+filer2;
                }
                else
                {
                    names = filer2+"<-->"+filer1;
                }
            }
            public bool IsValid()
            {
                // Requires both names, both addresses, both serials and exactly two controller
                // objects; RLM addresses and the Fabric flag play no part.
                return (!string.IsNullOrEmpty(this.filer1) 
                    && !string.IsNullOrEmpty(this.filer2) 
                    && !string.IsNullOrEmpty(this.address1) 
                    && !string.IsNullOrEmpty(this.address2) 
                    && !string.IsNullOrEmpty(this.serial1) 
                    && !string.IsNullOrEmpty(this.serial2)
                    && this.monitoringObjects.Count == 2);
            }
            public string GetNames()
            {
                return this.names;
            }
            public string GetAddresses()
            {
                if (!IsValid())
                {
                    return "";
                }
                if (string.Compare(filer1, filer2) < 0)
                {
                    return GetAddress(filer1) + "<-->" + GetAddress(filer2);
                }
                return GetAddress(filer2) + "<-->" + GetAddress(filer1);
            }// GetAddresses
            public void SetAddress(string name, string address)
            {
                // A name that matches neither controller is ignored; the same rule holds for the
                // RLM and serial setters.
                if (filer1.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.address1 = address;
                }
                else if (filer2.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.address2 = address;
                }
            }// SetAddress
            public string GetAddress(string name)
            {
                if (filer1.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.address1;
                }
                else if (filer2.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.address2;
                }
                // Returns "" for a name matching neither controller, as the RLM and serial getters
                // also do.
                return "";
            }// GetAddress

            public string GetRlmAddresses()
            {
                // The same completeness check and sorted order as GetAddresses; unset slots come
                // out empty in the concatenation.
                if (!IsValid())
                {
                    return "";
                }
                if (string.Compare(filer1, filer2) < 0)
                {
                    return GetRlmAddress(filer1) + "<-->" + GetRlmAddress(filer2);
                }
                return GetRlmAddress(filer2) + "<-->" + GetRlmAddress(filer1);
            }// GetRlmAddresses
            public void SetRlmAddress(string name, string address)
            {
                if (filer1.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.rlmAddress1 = address;
                }
                else if (filer2.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.rlmAddress2 = address;
                }
            }// SetRlmAddress
            public string GetRlmAddress(string name)
            {
                if (filer1.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.rlmAddress1;
                }
                else if (filer2.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.rlmAddress2;
                }
                return "";
            }// GetRlmAddress

            public void SetSerialNumber(string name, string serial)
            {
                if (filer1.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.serial1 = serial;
                }
                else if (filer2.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.serial2 = serial;
                }
            }// SetSerialNumber
            public string GetSerialNumber(string name)
            {
                if (filer1.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.serial1;
                }
                else if (filer2.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                {
                    return this.serial2;
                }
                return "";
            }// GetSerialNumber
            public string GetSerialNumbers()
            {
                // No completeness check here, so a missing serial yields an empty side, for
                // example "S1<-->".
                if (string.Compare(filer1, filer2) < 0)
                {
                    return GetSerialNumber(filer1) + "<-->" + GetSerialNumber(filer2);
                }
                return GetSerialNumber(filer2) + "<-->" + GetSerialNumber(filer1);
            }// GetSerialNumbers
            public string GetUuid()
            {
                // Serials are joined in name order with no separator: na1/S1 and na2/S2 give
                // "S1S2" whichever controller was seen first.
                if (string.Compare(filer1, filer2) < 0)
                {
                    return GetSerialNumber(filer1) + GetSerialNumber(filer2);
                }
                return GetSerialNumber(filer2) + GetSerialNumber(filer1);
            }// GetUuid
            public void AddMonitoringObject(MonitoringObject mo)
            {
                // No duplicate check; IsValid counts every object added.
                this.monitoringObjects.Add(mo);
            }
            public ReadOnlyCollection<MonitoringObject> GetMonitoringObjects()
            {
                return this.monitoringObjects.AsReadOnly();
            }
            /// <summary>
            /// Read when building the pair object's type property; GetDiscoveryData only ever sets
            /// it to true.
            /// </summary>
            public bool Fabric
            {
                get { return this.fabric; }
                set { this.fabric = value; }
            }
            public override bool Equals(object obj)
            {
                if (obj == null)
                {
                    return false;
                }
                DiscoveryMetroCluster o = obj as DiscoveryMetroCluster;
                if (o == null)
                {
                    return false;
                }
                // Two entries are equal when their sorted names keys match ignoring case; the
                // cache's Contains and Find rely on this.
                return this.GetNames().Equals(o.GetNames(), StringComparison.InvariantCultureIgnoreCase);
            }// Equals
            public override int GetHashCode()
            {
                return GetNames().GetHashCode();
            }
        }// class DiscoveryMetroCluster
    }
}
