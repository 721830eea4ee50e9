/*
 * Builds monitoring objects for storage controllers, and separately for virtual machines, and
 * commits them to a management group as snapshot discovery data. DoDiscovery and
 * DoSCVMMProDiscovery each connect to the group and require exactly one matching management pack.
 * Each then gathers data through GetDiscoveryData or GetProDiscoveryData, creates a connector and
 * commits. GetDiscoveryData reaches each controller found among network devices and includes a
 * tree of objects: the controller, vfilers, storage with aggregates, volumes, qtrees and LUNs, and
 * hardware with enclosures, disks, fans and power supplies. GetFqdnForVmByName fills lookup caches
 * owned by its caller, and LogProAsupData sends per-controller summaries afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Reflection;
using System.Resources;

using log4net;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;

using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server;
using GaldaLor.OM.Server.Counters;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;

using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Cf;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.Qtree;
using GaldaLor.Ontapi.Filer.Ses73;
using GaldaLor.Ontapi.Filer.SystemApi;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.Ontapi.Filer.Vfiler;


namespace GaldaLor.OM.Server.Discovery
{
    /// <summary>
    /// Storage Discovery class
    /// </summary>
    [Guid("6DF16BA6-356B-4845-B877-0FB6CA87F04A")]
    [ComVisible(true)]
    public class SCOMDiscoveryClass : IGaldaLorSCOMDiscovery
    {

        /// <summary>
        /// Logger for log4net
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public const int STORAGE_DISCOVERY = 1;
        public const int HARDWARE_DISCOVERY = 2;
        public const int COMPLETE_DISCOVERY = 3;

        /***********************************************************/
        // Resources
        private ResourceManager xlatRM;

        /// <summary>
        /// constructor
        /// </summary>
        public SCOMDiscoveryClass()
        {
            // Each new instance runs the logging setup for the tag passed here before any entry
            // point can be called. The static log field is separate from this: it is created once
            // per type, with its logger named after the declaring type that reflection finds.
            LoggerUtilsClass.InitializeLog4Net("disc");

            // Loads display-name templates from the embedded resource base named here, inside this
            // type's own assembly. loc reads from it on every call, so display names built with
            // loc follow the current UI culture, and ResourceManager falls back to neutral
            // resources when a culture has no entry for a key.
            xlatRM = new ResourceManager("GaldaLor.OM.Server.Discovery.DiscoveryLibraryResources",
                       GetType().Assembly);

        }

        /// <summary>
        /// translate a string
        /// </summary>
        /// <param name="key">key to translate</param>
        /// <returns>translated string</returns>
        private string loc(string key)
        {
            // Returns the template stored under key for the current UI culture.
            // ResourceManager.GetString returns null when no resource set on the fallback chain
            // holds the key. string.Format throws ArgumentNullException on a null format, so a
            // missing key shows up as an exception in the display-name line that asked for it.
            return xlatRM.GetString(key);
        }
        // end of common resources code

        /// <summary>
        /// DoDiscovery
        /// main entry to discovery system
        /// </summary>
        /// <param name="discoveryType">type of discovery</param>
        /// <param name="managementServerName">name of management server from which discovery was invoked</param>
        /// <returns>flag to indicate success or failure.</returns>
        public bool DoDiscovery(int discoveryType, string managementServerName)
        {

            // Runs discovery in a fixed order: connect, check the management pack, gather, create
            // a connector, commit, then commit group performance. Each caught failure is logged
            // and becomes false, and no later step runs once an earlier one has returned. True is
            // returned only after the group performance commit succeeds.
            ManagementGroup managementGroup = null;

            log.Info("Beginning DataONTAP discovery on management server " + managementServerName);
            log.Debug("DataONTAP discovery - called with discoveryType " + discoveryType);

            // connect to managementserver
            log.Debug("DataONTAP discovery - connecting to managementgroup on " + managementServerName);
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);

            }
            catch (Exception e)
            {
                log.Error("DataONTAP discovery - caught exception during managementgroup connection", e);
                return false;
            }
            // Looks up management packs by exact name. Zero matches means the pack is absent, and
            // more than one is also treated as an error. Both cases return false before any
            // controller is contacted, so nothing is committed unless exactly one pack is present.
            // The single pack's version is only logged.
            ManagementPackCriteria criteria = new ManagementPackCriteria("Name = 'DataONTAP'");
            ReadOnlyCollection<ManagementPack> dataOntapManagementPackList = managementGroup.GetManagementPacks(criteria);
            if (dataOntapManagementPackList.Count == 0)
            {
                log.Error("DataONTAP discovery - DataONTAP Management Pack not installed.");
                return false;
            }
            else if (dataOntapManagementPackList.Count > 1)
            {
                //We should never reach this point
                log.Error("DataONTAP discovery - More than one DataONTAP Management Pack installed.");
                return false;
            }
            ManagementPack mp = dataOntapManagementPackList[0];
            log.DebugFormat("DataONTAP discovery - DataONTAP management pack version = {0}",
                            mp.Version.ToString());

            // gather the discovery data
            SnapshotMonitoringDiscoveryData discoveryData = GetDiscoveryData(discoveryType, managementGroup,
                                                                             managementServerName);
            log.Debug("DataONTAP discovery - done gathering discovery data");


            // The connector is created after the data has been gathered, so a failure here
            // discards every gathered object without committing any of them. The commit below
            // needs this connector, which ties the snapshot to one data source.
            MonitoringConnector connector = null;
            try
            {
                connector = SCOMUtilsClass.CreateConnector(managementGroup);
            }
            catch (Exception e)
            {
                log.Error("DataONTAP discovery - caught exception during connector creation", e);
                return false;
            }

            try
            {
                // Commit sends the snapshot as the complete set of objects for this connector.
                // Objects that the connector committed in an earlier run and that are missing from
                // this snapshot are removed from the management group. For this reason,
                // controllers whose details cannot be read are still included with their basic
                // properties. It also means that an empty container from GetDiscoveryData replaces
                // the connector's earlier objects with nothing.
                discoveryData.Commit(connector);
                log.InfoFormat("DataONTAP discovery commit complete for {0}", managementServerName);
            }
            catch (Exception e)
            {
                log.Error("DataONTAP discovery - caught exception during commit", e);
                return false;
            }

            bool result = false;
            try
            {
                // Group performance is committed only after the discovery commit has succeeded, so
                // it works against objects that are already in the management group. Any exception
                // from it is logged by itself and makes the method return false, even though the
                // discovery data has already been committed.
                GroupPerformance gp = new GroupPerformance();
                gp.CommitGroupPerformance(managementServerName);
                result = true;
            }
            catch (Exception e)
            {
                log.Error(e);
                return false;
            }
            return result;
        }

        /*************************************************/
        /// <summary>
        /// get data from filers
        /// </summary>
        /// <param name="discoveryType">type of discovery to perform</param>
        /// <param name="managementGroup">SCOM managementGroup</param>
        /// <param name="managementServerName">name of SCOM management server from which this is invoked</param>
        /// <returns>discovery data to run commit method on</returns>
        private SnapshotMonitoringDiscoveryData GetDiscoveryData(int discoveryType,
                                                                 ManagementGroup managementGroup,
                                                                 string managementServerName)
        {
            // Produces one snapshot that holds a management server object and, for each reachable
            // controller, its storage and hardware objects. Every object copies the key values of
            // the objects above it: controller address, storage controller id, aggregate uuid,
            // volume uuid and shelf uid. Parents must therefore be built before their children.
            // Missing credentials, a failed connection, a duplicate serial number or an old API
            // version skip the rest of that controller and move on to the next device.
            log.Debug("GetDiscoveryData - start");

            // Environment.TickCount counts milliseconds. The matching read at the end turns the
            // difference into whole seconds for the log.
            int startTime = System.Environment.TickCount;

            log.DebugFormat("Entering GetDiscoveryData: parameters = SCOM management group {0}, type {1}",
                managementGroup.Name, discoveryType);
            // Credentials are loaded once from the management group and then looked up by address
            // inside the device loop. A controller with no stored entry is therefore handled
            // there, not here.
            CredentialsManager crm = new CredentialsManager();
            crm.LoadCredentials(managementGroup);


            // construct a container for the data gathered to be discovered
            SnapshotMonitoringDiscoveryData discoveryData = new SnapshotMonitoringDiscoveryData();

            // initialize properties required for discovery
            MonitoringClass mgmtServerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "System.Entity");
            // DisplayName belongs to the root entity class. This one property object is used to
            // set the display name on every object of every class included below.
            MonitoringClassProperty mgmtServerClassDisplaynameProperty = mgmtServerClass.GetMonitoringProperty("DisplayName");

            // get all network devices that look like GaldaLor appliances
            MonitoringClass snmpGenericNetworkDeviceClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice");
            // Selects network devices whose SystemOID equals either of the two listed values.
            // Devices with any other value never reach the controller loop, because this result
            // list is the only source of controllers for the rest of the method.
            MonitoringObjectCriteria hasSystemOIDCriteria =
                new MonitoringObjectCriteria("SystemOID = '1.3.6.1.4.1.789.2.1' OR SystemOID = '1.3.6.1.4.1.789.2.3'",
                snmpGenericNetworkDeviceClass);
            ReadOnlyCollection<MonitoringObject> galdalorGenericNetworkDeviceList = managementGroup.GetMonitoringObjects(hasSystemOIDCriteria);
            // With no matching device, the method returns the empty container at once, before the
            // management server object is created, and DoDiscovery still commits it.
            if (galdalorGenericNetworkDeviceList.Count > 0)
            {
                log.DebugFormat("GetDiscoveryData - {0} DataONTAP filer(s) found.",
                    galdalorGenericNetworkDeviceList.Count);
            }
            else
            {
                log.ErrorFormat("GetDiscoveryData - No DataONTAP filers found.");
                return discoveryData;
            }

            // Each class below is fetched by its management pack name. The class objects are used
            // both to create new objects and to look up the properties that identify and describe
            // them. All of these lookups run once per call, before the device loop, so their cost
            // does not grow with the number of controllers.
            MonitoringClass windowsComputerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer");

            MonitoringClass managementServerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.ManagementServer");

            MonitoringClass filerControllerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller");

            MonitoringClass storageClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage");

            MonitoringClass vfilersClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Vfilers");

            MonitoringClass vfilerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Vfiler");

            MonitoringClass storageAggregateClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate");

            MonitoringClass storageVolumeClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume");

            MonitoringClass storageQtreeClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree");

            MonitoringClass storageLunClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN");

            MonitoringClass storageVolumeLunClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume.LUN");

            MonitoringClass storageQtreeLunClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree.LUN");

            MonitoringClass controllerHardwareClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware");

            MonitoringClass enclosureClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure");

            MonitoringClass enclosureDisksClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disks");

            MonitoringClass diskClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk");

            MonitoringClass fansClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fans");

            MonitoringClass fanClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fan");

            MonitoringClass powerSuppliesClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies");

            MonitoringClass powerSupplyClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply");

            // common properties that will be needed many times
            MonitoringClassProperty snmpGenericNetworkDeviceIdentifyingHostName = snmpGenericNetworkDeviceClass.GetMonitoringProperty("IPAddress");
            // Address, name and community string are read from each matching network device. The
            // address then becomes the controller's key value, the string used for the credential
            // lookup and the connection target, and the value that every child object copies as
            // its controller key.
            MonitoringClassProperty snmpGenericNetworkDeviceNameProperty = snmpGenericNetworkDeviceClass.GetMonitoringProperty("Name");
            MonitoringClassProperty snmpGenericNetworkDeviceCommunityPolicyProperty = snmpGenericNetworkDeviceClass.GetMonitoringProperty("CommunityString");

            MonitoringClassProperty windowsComputerIdentifyingHostName =
                windowsComputerClass.GetMonitoringProperty("PrincipalName");

            MonitoringClassProperty managementServerIdentifyingHostName =
                managementServerClass.GetMonitoringProperty("Fqdn");

            // The address, name, community, support link and display name are set from the network
            // device for every controller. Model, serial number, vendor, version, partner, support
            // contacts, the clustered flag and the web link are set only after the controller
            // answers and passes the version check.
            MonitoringClassProperty controllerSysModelProperty =
                filerControllerClass.GetMonitoringProperty("systemModel");

            MonitoringClassProperty controllerNameProperty =
                filerControllerClass.GetMonitoringProperty("name");

            MonitoringClassProperty controllerAddressProperty =
                filerControllerClass.GetMonitoringProperty("ipAddress");

            MonitoringClassProperty controllerSerialNumberProperty =
                filerControllerClass.GetMonitoringProperty("serialNumber");

            MonitoringClassProperty controllerVendorProperty =
                filerControllerClass.GetMonitoringProperty("vendor");

            MonitoringClassProperty controllerVersionProperty =
                filerControllerClass.GetMonitoringProperty("version");

            MonitoringClassProperty controllerPartnerNameProperty =
                filerControllerClass.GetMonitoringProperty("partnerName");

            MonitoringClassProperty controllerCustomerSupportNameProperty =
                filerControllerClass.GetMonitoringProperty("customerSupportName");

            MonitoringClassProperty controllerCustomerSupportContactProperty =
                filerControllerClass.GetMonitoringProperty("customerSupportContact");

            MonitoringClassProperty controllerClusteredProperty =
                filerControllerClass.GetMonitoringProperty("clustered");

            MonitoringClassProperty controllerViewURLProperty =
                filerControllerClass.GetMonitoringProperty("filerViewURL");

            MonitoringClassProperty controllerCommunityProperty =
                filerControllerClass.GetMonitoringProperty("snmpCommunity");

            MonitoringClassProperty controllerSupportURLProperty =
                filerControllerClass.GetMonitoringProperty("supportURL");


            // The storage, vfilers and hardware containers each take the controller address as
            // their own controllerId key. Child objects copy these keys from their container
            // rather than reading the address again, so both hold the same value.
            MonitoringClassProperty storageControllerIdentifyingHostName =
                storageClass.GetMonitoringProperty("controllerId");

            MonitoringClassProperty storageAggrCountProperty =
                storageClass.GetMonitoringProperty("aggrCount");

            MonitoringClassProperty storageVolCountProperty =
                storageClass.GetMonitoringProperty("volCount");

            MonitoringClassProperty storageLunCountProperty =
                storageClass.GetMonitoringProperty("lunCount");


            MonitoringClassProperty vfilersControllerIdentifyingHostName =
                vfilersClass.GetMonitoringProperty("controllerId");

            MonitoringClassProperty vfilerUuidProperty =
                vfilerClass.GetMonitoringProperty("uuid");

            MonitoringClassProperty vfilerNameProperty =
                vfilerClass.GetMonitoringProperty("name");

            // Aggregate uuid is also set on volumes, qtrees and LUNs below, where it is the key
            // value of the parent aggregate.
            MonitoringClassProperty storageAggregateUuidProperty =
                storageAggregateClass.GetMonitoringProperty("uuid");

            MonitoringClassProperty storageAggregateNameProperty =
                storageAggregateClass.GetMonitoringProperty("name");

            MonitoringClassProperty storageAggregateCapacityProperty =
                storageAggregateClass.GetMonitoringProperty("totalSize");

            MonitoringClassProperty storageAggregateRaidTypeProperty =
                storageAggregateClass.GetMonitoringProperty("raidType");

            MonitoringClassProperty storageAggregateDiskCountProperty =
                storageAggregateClass.GetMonitoringProperty("diskCount");

            MonitoringClassProperty storageAggregateBlockTypeProperty =
                storageAggregateClass.GetMonitoringProperty("blockType");

            MonitoringClassProperty storageAggregateOwningControllerProperty =
                storageAggregateClass.GetMonitoringProperty("controller");


            MonitoringClassProperty storageVolumeUuidProperty =
                storageVolumeClass.GetMonitoringProperty("uuid");

            MonitoringClassProperty storageVolumeNameProperty =
                storageVolumeClass.GetMonitoringProperty("name");

            MonitoringClassProperty storageVolumeAggregateNameProperty =
                storageVolumeClass.GetMonitoringProperty("aggregate");

            MonitoringClassProperty storageVolumeCapacityProperty =
                storageVolumeClass.GetMonitoringProperty("totalSize");
            
            MonitoringClassProperty storageVolumeDeduplicationEnabledProperty =
                storageVolumeClass.GetMonitoringProperty("deduplicationEnabled");

            MonitoringClassProperty storageVolumeOwningVfilerProperty =
                storageVolumeClass.GetMonitoringProperty("owningVfiler");

            MonitoringClassProperty storageVolumeOwningControllerProperty =
                storageVolumeClass.GetMonitoringProperty("controller");


            // Qtree id is set on qtree objects and also on LUNs placed under a qtree, where it is
            // that qtree's key value. qtreeUID combines the volume uuid with this id.
            MonitoringClassProperty storageQtreeIdProperty =
                storageQtreeClass.GetMonitoringProperty("id");

            MonitoringClassProperty storageQtreeQtreeUidProperty =
                storageQtreeClass.GetMonitoringProperty("qtreeUID");

            MonitoringClassProperty storageQtreeNameProperty =
                storageQtreeClass.GetMonitoringProperty("qtree");

            MonitoringClassProperty storageQtreeParentVolumeNameProperty =
                storageQtreeClass.GetMonitoringProperty("volume");

            MonitoringClassProperty storageQtreeOwningVfilerProperty =
                storageQtreeClass.GetMonitoringProperty("owningVfiler");

            MonitoringClassProperty storageQtreeOwningControllerProperty =
                storageQtreeClass.GetMonitoringProperty("controller");

            MonitoringClassProperty storageQtreeSecurityModeProperty =
                storageQtreeClass.GetMonitoringProperty("securityStyle");


            // LUN properties are filled from either of the two LUN list formats. The API version
            // check in the controller loop decides which format is used.
            MonitoringClassProperty storageLunUuidProperty =
                storageLunClass.GetMonitoringProperty("uuid");

            MonitoringClassProperty storageLunPathProperty =
                storageLunClass.GetMonitoringProperty("path");

            MonitoringClassProperty storageLunsizeProperty =
                storageLunClass.GetMonitoringProperty("totalSize");

            MonitoringClassProperty storageLunReadOnlyProperty =
                storageLunClass.GetMonitoringProperty("readOnly");

            MonitoringClassProperty storageLunSerialNumberProperty =
                storageLunClass.GetMonitoringProperty("serialNumber");

            MonitoringClassProperty storageLunDeviceIdProperty =
                storageLunClass.GetMonitoringProperty("deviceID");

            MonitoringClassProperty storageLunSpaceReservationEnabledProperty =
                storageLunClass.GetMonitoringProperty("spaceReservationEnabled");

            MonitoringClassProperty storageLunOwningQtreeProperty =
                storageLunClass.GetMonitoringProperty("qtree");

            MonitoringClassProperty storageLunOwningControllerProperty =
                storageLunClass.GetMonitoringProperty("controller");

            MonitoringClassProperty storageLunTypeProperty =
                storageLunClass.GetMonitoringProperty("type");


            // These are the hardware container properties. Its enclosure and disk counts are the
            // lengths of the shelf and disk lists, including entries that are later left out.
            MonitoringClassProperty coreHardwareControllerIdentifyingHostName =
                controllerHardwareClass.GetMonitoringProperty("controllerId");

            MonitoringClassProperty coreHardwareEnclosureCountProperty =
                controllerHardwareClass.GetMonitoringProperty("enclosureCount");

            MonitoringClassProperty coreHardwareDiskCountProperty =
                controllerHardwareClass.GetMonitoringProperty("diskCount");


            // Enclosure shelfUID is the key that the disks, fans and power supplies containers
            // copy, and their members copy it too. The disks container also uses the same value as
            // its own shelfUID key.
            MonitoringClassProperty enclosureUidProperty =
                enclosureClass.GetMonitoringProperty("shelfUID");

            MonitoringClassProperty enclosureTypeProperty =
                enclosureClass.GetMonitoringProperty("shelfType");

            MonitoringClassProperty enclosureNameProperty =
                enclosureClass.GetMonitoringProperty("shelfName");

            MonitoringClassProperty enclosureIDProperty =
                enclosureClass.GetMonitoringProperty("shelfID");

            MonitoringClassProperty enclosureChannelNameProperty =
                enclosureClass.GetMonitoringProperty("channelName");

            MonitoringClassProperty enclosureBayCountProperty =
                enclosureClass.GetMonitoringProperty("bayCount");


            MonitoringClassProperty enclosureDisksEnclosureUidProperty =
                enclosureDisksClass.GetMonitoringProperty("shelfUID");


            // These are the disk properties. A disk is matched to an enclosure through the channel
            // in its name and its shelf number, not through any of these values.
            MonitoringClassProperty diskUidProperty =
                diskClass.GetMonitoringProperty("diskUID");

            MonitoringClassProperty diskNameProperty =
                diskClass.GetMonitoringProperty("name");

            MonitoringClassProperty diskBayNumberProperty =
                diskClass.GetMonitoringProperty("bay");

            MonitoringClassProperty diskTypeProperty =
                diskClass.GetMonitoringProperty("type");

            MonitoringClassProperty diskCapacityProperty =
                diskClass.GetMonitoringProperty("totalSize");

            MonitoringClassProperty diskSerialNumberProperty =
                diskClass.GetMonitoringProperty("serialNumber");

            MonitoringClassProperty diskShelfProperty =
                diskClass.GetMonitoringProperty("shelf");

            MonitoringClassProperty diskAggregateNameProperty =
                diskClass.GetMonitoringProperty("aggregate");

            MonitoringClassProperty diskPartnerOwnedProperty =
                diskClass.GetMonitoringProperty("partnerOwned");

            MonitoringClassProperty diskSpareProperty =
                diskClass.GetMonitoringProperty("spare");

            
            // The fans and power supplies containers use the enclosure's shelf uid as their own
            // key. Each fan or power supply gets a uid built from that shelf uid and its element
            // number.
            MonitoringClassProperty fansEnclosureUidProperty =
                fansClass.GetMonitoringProperty("shelfUID");
            
            
            MonitoringClassProperty fanUidProperty =
                fanClass.GetMonitoringProperty("fanUID");
            
            MonitoringClassProperty fanNumberProperty =
                fanClass.GetMonitoringProperty("fanID");
            
            
            MonitoringClassProperty powerSuppliesEnclosureUidProperty =
                powerSuppliesClass.GetMonitoringProperty("shelfUID");
            
            
            MonitoringClassProperty powerSupplyUidProperty =
                powerSupplyClass.GetMonitoringProperty("powerSupplyUID");
            
            MonitoringClassProperty powerSupplySerialNumberProperty =
                powerSupplyClass.GetMonitoringProperty("serialNumber");
            
            MonitoringClassProperty powerSupplyNumberProperty =
                powerSupplyClass.GetMonitoringProperty("powerSupplyID");

            //
            //  global information
            //

            CustomMonitoringObject managementServerObject = new CustomMonitoringObject(managementServerClass);
            // The management server object carries the server name in three properties: its
            // identifying Fqdn, the Windows computer PrincipalName and its display name. It is
            // included before any controller object.
            managementServerObject.SetMonitoringPropertyValue(managementServerIdentifyingHostName, managementServerName);
            managementServerObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty, managementServerName);
            managementServerObject.SetMonitoringPropertyValue(windowsComputerIdentifyingHostName, managementServerName);
            
            discoveryData.Include(managementServerObject);


            //
            // controller information
            List<string> discoveredSerialNumbersList = new List<string>(); //do not include "duplicate" filers with same serial number in discoveryData

            // Each matching device becomes at most one controller object.
            // discoveredSerialNumbersList lives across iterations, so the first device to report a
            // serial number keeps it, and later devices with the same serial number are dropped.
            foreach (MonitoringObject galdalorGenericNetworkDevice in galdalorGenericNetworkDeviceList)
            {
                // These three values come from the network device object, not from the controller,
                // so they are available even when the controller itself cannot be reached.
                string controllerAddress = galdalorGenericNetworkDevice.GetMonitoringPropertyValue(snmpGenericNetworkDeviceIdentifyingHostName).ToString();
                string controllerName = galdalorGenericNetworkDevice.GetMonitoringPropertyValue(snmpGenericNetworkDeviceNameProperty).ToString();
                string snmpCommunity = galdalorGenericNetworkDevice.GetMonitoringPropertyValue(snmpGenericNetworkDeviceCommunityPolicyProperty).ToString();

                // The basic controller object is built before any connection attempt, so each
                // failure path below can include it as it is. Its display name is the
                // controllerArg template formatted with the device name.
                CustomMonitoringObject controller = new CustomMonitoringObject(filerControllerClass);
                controller.SetMonitoringPropertyValue(controllerAddressProperty, controllerAddress);
                controller.SetMonitoringPropertyValue(controllerNameProperty, controllerName);
                controller.SetMonitoringPropertyValue(controllerCommunityProperty, snmpCommunity);
                controller.SetMonitoringPropertyValue(controllerSupportURLProperty, BrandResourceManager.GetSupportURL());
                controller.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty, 
                    string.Format(loc("controllerArg"), controllerName));

                // Credentials are matched by address. A missing filer name or user id includes the
                // basic controller object and moves on to the next device without trying to
                // connect.
                FilerCreds fc = crm.GetCredentialsByAddress(controllerAddress);
                if (! fc.IsFilerNameAndUserIdNotEmpty())
                {
                    log.Warn("Invalid credentials for filer: " + controllerAddress);
                    discoveryData.Include(controller);
                    continue;
                }
                // A null connection is the failure signal here. The controller is still included
                // with its basic properties, and no storage or hardware objects are built for it.
                NaFiler filer = ZAPIUtilsClass.GetFilerConnection(controllerAddress, fc);
                if (filer == null)
                {
                    log.Warn("Failed to connect to filer: " + controllerAddress);
                    discoveryData.Include(controller);
                    continue;
                }

                // All six queries run before the duplicate check, so a duplicate controller is
                // queried in full before it is dropped. Their results feed the controller
                // properties, the vfiler objects and the version decisions below.
                SystemInfo si = ZAPIUtilsClass.GetSystemInfo(filer);
                SystemGetVendorInfoResult sgvir = ZAPIUtilsClass.GetSystemVendorInfo(filer);
                string ontapVersion = ZAPIUtils.PrettyOntapVersion(ZAPIUtils.GetSystemVersion(filer));
                CfStatusResult csr = ZAPIUtilsClass.GetCfStatus(filer);
                SystemGetOntapiVersionResult sgovr = ZAPIUtilsClass.GetSystemOntapiVersion(filer);
                VfilerInfo [] vfilers = ZAPIUtilsClass.GetVfilerList(filer);


                // A repeated serial number skips the device without including even the basic
                // controller object, unlike the other skip paths, so the snapshot holds one
                // controller per serial number. The serial number is recorded before the version
                // check, so a device that is then rejected for its version still claims that
                // serial number.
                if (discoveredSerialNumbersList.Contains(si.SystemSerialNumber)) 
                {
                    log.InfoFormat("Found duplicate serial number {0} for address {1}, skipping.", si.SystemSerialNumber, controllerAddress);
                    continue;
                }
                else 
                {
                    discoveredSerialNumbersList.Add(si.SystemSerialNumber);
                }
                // Rejects API versions 1.5 and older. For example, 1.5 leaves the controller with
                // its basic properties only, while 1.6 continues. A null MinorVersion makes the
                // check false, so discovery continues, and any major version other than 1 also
                // continues.
                if (sgovr.MajorVersion == 1 && sgovr.MinorVersion != null && sgovr.MinorVersion <= 5)
                {
                    log.Warn("Found filer with ONTAPI version older than 1.6: " + controllerAddress);
                    discoveryData.Include(controller);
                    continue;
                }
                
                // From here on, the controller is known to answer and to be new, so the full set
                // of descriptive properties is filled before the object is included.
                controller.SetMonitoringPropertyValue(controllerSysModelProperty, si.SystemModel);
                controller.SetMonitoringPropertyValue(controllerSerialNumberProperty, si.SystemSerialNumber);
                controller.SetMonitoringPropertyValue(controllerVendorProperty, si.VendorId);
                controller.SetMonitoringPropertyValue(controllerVersionProperty, ontapVersion);
                controller.SetMonitoringPropertyValue(controllerPartnerNameProperty, si.PartnerSystemName);
                controller.SetMonitoringPropertyValue(controllerCustomerSupportNameProperty, sgvir.CustomerSupportName);
                controller.SetMonitoringPropertyValue(controllerCustomerSupportContactProperty, sgvir.CustomerSupportContact);
                // The clustered flag is the string True only when the cf status result exists and
                // IsEnabled is true. A null result and a null IsEnabled both give False.
                controller.SetMonitoringPropertyValue(controllerClusteredProperty, csr != null && csr.IsEnabled != null && csr.IsEnabled == true ? bool.TrueString : bool.FalseString);
                // The web link is built from the controller address with a fixed scheme in front
                // and a fixed path behind, so it takes whatever form the address has on the
                // network device.
                controller.SetMonitoringPropertyValue(controllerViewURLProperty, "http://" + controllerAddress + "/na_admin");

                log.Debug("Adding controller object: " + controllerAddress);
                discoveryData.Include(controller);
                // One autosupport entry is sent for each fully discovered controller, after it has
                // been included. It carries the executing assembly's version and the management
                // server name.
                ZAPIUtilsClass.EmsAutosupportLog(filer,
                        System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                        false,
                        "ApplianceWatch",
                        managementServerName,
                        "DataONTAP MP discovery rule",
                        100,
                        "ApplianceWatch",
                        6);

                // ONTAPI 1.9 and later support the newer LUN list and shelf environment requests
                bool isOntapi19OrLater = false;
                // Sets the API level flag used both for the LUN list format and for the shelf
                // environment queries. For example, 1.8 gives false and 1.9 gives true, while 2.0
                // gives true through the major version alone.
                if (sgovr.MajorVersion >= 2 || 
                        (sgovr.MajorVersion == 1 && sgovr.MinorVersion >= 9))
                {
                    isOntapi19OrLater = true;
                }

                //
                //  vfilers
                //
                bool hasVfilers = vfilers.Length > 0;
                // hasVfilers also controls the owning-vfiler properties of volumes and qtrees
                // later on. A controller with an empty vfiler list gets neither vfiler objects nor
                // those properties.
                if (hasVfilers) 
                {
                    CustomMonitoringObject vfilerDataList = new CustomMonitoringObject(vfilersClass);
                    // The vfilers container takes the controller address both as its controller
                    // key and as its own controllerId key. Each vfiler then copies that key from
                    // the container.
                    vfilerDataList.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                    vfilerDataList.SetMonitoringPropertyValue(vfilersControllerIdentifyingHostName, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                    vfilerDataList.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                            string.Format(loc("vfilersArg"), controllerName));

                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Adding vfilers object");
                    }
                    discoveryData.Include(vfilerDataList);

                    foreach (VfilerInfo vfiler in vfilers) 
                    {
                        // One vfiler object is created per entry, keyed by its uuid and named
                        // through the vfilerArg template. The vfilers' store paths are not stored
                        // on these objects. They are used only to match owning vfilers for volumes
                        // and qtrees.
                        CustomMonitoringObject vfilerObject = new CustomMonitoringObject(vfilerClass);
                        vfilerObject.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                        vfilerObject.SetMonitoringPropertyValue(vfilersControllerIdentifyingHostName, vfilerDataList.GetMonitoringPropertyValue(vfilersControllerIdentifyingHostName));
                        vfilerObject.SetMonitoringPropertyValue(vfilerUuidProperty, vfiler.Uuid);
                        vfilerObject.SetMonitoringPropertyValue(vfilerNameProperty, vfiler.Name);
                        vfilerObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                            string.Format(loc("vfilerArg"), vfiler.Name));

                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Adding vfiler object: " + vfiler.Name);
                        }
                        discoveryData.Include(vfilerObject);
                    }
                }

                //
                //  store volume information
                //
                AggrInfo[] aggregateList = ZAPIUtilsClass.GetAggregateList(filer);
                // Both lists are fetched once per controller. Volumes are attached under
                // aggregates by matching names below, so a volume whose containing aggregate is
                // not in aggregateList is counted in volCount but gets no object.
                VolumeInfo[] volumeList = ZAPIUtilsClass.GetVolumeList(filer);

                //
                // add filer LUNs
                //

                // For ONTAPI versions older than 1.9, use the older version of the LUN list request.
                object[] luns = null;

                // The LUN list type follows the API level. The 1.9-and-later request returns Lun73
                // entries that already carry the serial number and device id, while for the older
                // request those values are fetched per LUN later. The result is held as object[]
                // and cast back in the matching branch below.
                if (isOntapi19OrLater)
                {
                    luns = ZAPIUtilsClass.GetLUNList73(filer);
                } else {
                    luns = ZAPIUtilsClass.GetLUNList(filer); 
                }



                // The storage container's counts are the raw list lengths, taken before any
                // filtering by aggregate name, volume path or qtree.
                CustomMonitoringObject storage = new CustomMonitoringObject(storageClass);
                storage.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                storage.SetMonitoringPropertyValue(storageControllerIdentifyingHostName, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                storage.SetMonitoringPropertyValue(storageAggrCountProperty, aggregateList.Length);
                storage.SetMonitoringPropertyValue(storageVolCountProperty, volumeList.Length);
                storage.SetMonitoringPropertyValue(storageLunCountProperty, luns.Length);
                storage.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty, 
                    string.Format(loc("storageArg"), controllerName));

                if (log.IsDebugEnabled)
                {
                    log.Debug("Adding storage object");
                }
                discoveryData.Include(storage);

                // Aggregates are the outer loop of the storage tree. Each aggregate is included
                // first, then every volume is scanned for those whose containing aggregate name
                // equals this aggregate's name.
                foreach (AggrInfo aggregate in aggregateList)
                {
                    // Options are requested per aggregate, so each aggregate costs one extra
                    // request. They are used only to find the RAID type.
                    AggrOptionInfo[] aggrOptions = ZAPIUtilsClass.GetAggregateOptionsList(filer, aggregate);
                    
                    CustomMonitoringObject storageAggregate = new CustomMonitoringObject(storageAggregateClass);
                    storageAggregate.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                    // The aggregate copies the storage container's controllerId key rather than
                    // reading the controller address again, and both hold the same value.
                    storageAggregate.SetMonitoringPropertyValue(storageControllerIdentifyingHostName, storage.GetMonitoringPropertyValue(storageControllerIdentifyingHostName));
                    storageAggregate.SetMonitoringPropertyValue(storageAggregateUuidProperty, aggregate.Uuid);
                    storageAggregate.SetMonitoringPropertyValue(storageAggregateNameProperty, aggregate.Name);
                    storageAggregate.SetMonitoringPropertyValue(storageAggregateCapacityProperty,
                                                                SCOMUtilsClass.GetFriendlyCapacity(
                                                                    aggregate.SizeTotal));
                    storageAggregate.SetMonitoringPropertyValue(storageAggregateDiskCountProperty,
                                                                aggregate.DiskCount);
                    storageAggregate.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                        string.Format(DiscoveryLibraryResources.aggregateArg, controllerName + ":" + aggregate.Name));
                    storageAggregate.SetMonitoringPropertyValue(storageAggregateOwningControllerProperty,
                                                                controllerName);

                    string blockType = aggregate.BlockType;
                    // A null or empty block type is reported as 32_bit. Any non-empty value from
                    // the aggregate is kept as it is.
                    if (String.IsNullOrEmpty(blockType))
                    {
                        blockType = "32_bit";
                    }
                    storageAggregate.SetMonitoringPropertyValue(storageAggregateBlockTypeProperty, blockType);
                    // Takes the value of the first option whose name equals raidtype exactly, with
                    // case counting. If no option matches, the RAID type property stays unset.
                    foreach (AggrOptionInfo option in aggrOptions)
                    {
                        if (option.Name.Equals("raidtype"))
                        {
                            storageAggregate.SetMonitoringPropertyValue(storageAggregateRaidTypeProperty, option.Value);
                            break;
                        }
                    }
                    if (log.IsDebugEnabled)
                    {
                        log.Debug("Adding aggr object: " + aggregate.Name);
                    }
                    discoveryData.Include(storageAggregate);

                    // This is a nested scan: every volume is compared with every aggregate, so the
                    // work grows with aggregates times volumes. The match is an exact,
                    // case-sensitive name comparison.
                    foreach (VolumeInfo volume in volumeList)
                    {
                        if (aggregate.Name.Equals(volume.ContainingAggregate))
                        {
                            // The volume path drives three matches below: vfiler store paths,
                            // qtree paths built the same way, and LUN path prefixes. For a volume
                            // named vol1 the path is /vol/vol1.
                            string storageVolumePath = "/vol/" + volume.Name;

                            CustomMonitoringObject storageVolume = new CustomMonitoringObject(storageVolumeClass);
                            storageVolume.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                            storageVolume.SetMonitoringPropertyValue(storageControllerIdentifyingHostName, storage.GetMonitoringPropertyValue(storageControllerIdentifyingHostName));
                            storageVolume.SetMonitoringPropertyValue(storageAggregateUuidProperty, storageAggregate.GetMonitoringPropertyValue(storageAggregateUuidProperty));
                            storageVolume.SetMonitoringPropertyValue(storageVolumeUuidProperty, volume.Uuid);
                            storageVolume.SetMonitoringPropertyValue(storageVolumeNameProperty, volume.Name);
                            storageVolume.SetMonitoringPropertyValue(storageVolumeAggregateNameProperty, volume.ContainingAggregate);
                            storageVolume.SetMonitoringPropertyValue(storageVolumeCapacityProperty,
                                                                     SCOMUtilsClass.
                                                                         GetFriendlyCapacity(volume.SizeTotal));
                            storageVolume.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                string.Format(DiscoveryLibraryResources.volumeArg, controllerName + ":/vol/" + volume.Name));
                            storageVolume.SetMonitoringPropertyValue(storageVolumeOwningControllerProperty, controllerName);

                            // Deduplication is reported as True only when the Sis state equals
                            // enabled exactly. Any other state gives False, and a volume with no
                            // Sis information also gives False.
                            if (volume.Sis != null)
                            {
                                storageVolume.SetMonitoringPropertyValue(storageVolumeDeduplicationEnabledProperty,
                                    "enabled".Equals(volume.Sis.State).ToString());
                            }
                            else 
                            {
                                storageVolume.SetMonitoringPropertyValue(storageVolumeDeduplicationEnabledProperty, 
                                    bool.FalseString);
                            }

                            // The owning vfiler defaults to vfiler0 when the controller has
                            // vfilers. It is then replaced by the first vfiler with a store path
                            // exactly equal to the volume path. For /vol/vol1, a store of
                            // /vol/vol1 matches but /vol/vol1/q1 does not. Without vfilers the
                            // property is not set.
                            if (hasVfilers)
                            {
                                storageVolume.SetMonitoringPropertyValue(storageVolumeOwningVfilerProperty, "vfiler0");

                                bool owningVfilerFound = false;
                                foreach (VfilerInfo vfiler in vfilers)
                                {
                                    foreach (VfstoreInfo vfstore in vfiler.Vfstores)
                                    {
                                        if (vfstore.Path.Equals(storageVolumePath))
                                        {
                                            storageVolume.SetMonitoringPropertyValue(storageVolumeOwningVfilerProperty, vfiler.Name);
                                            owningVfilerFound = true;
                                            break;
                                        }
                                    }
                                    // The flag carries the inner break out to the outer loop. The
                                    // first matching vfiler in list order therefore wins, and
                                    // later vfilers are not searched.
                                    if (owningVfilerFound)
                                    {
                                        break;
                                    }
                                }
                            }
                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Adding volume object: " + storageVolumePath);
                            }
                            discoveryData.Include(storageVolume);

                            // Qtrees are requested per volume. The same array is reused below to
                            // find the parent qtree of each LUN in this volume.
                            QtreeInfo[] qtreeList = ZAPIUtilsClass.GetQTreeList(filer, volume);

                            foreach (QtreeInfo qtree in qtreeList)
                            {
                                // Entries with a null or zero id are left out here, and they are
                                // also skipped when LUN parents are searched.
                                if (qtree.Id != null && qtree.Id != 0)
                                {
                                    // The full qtree path has the form /vol/volume/qtree, so qtree
                                    // q1 in vol1 gives /vol/vol1/q1. This form is compared with
                                    // vfiler store paths here and with LUN paths below.
                                    string qtreeFullPath = "/vol/" + qtree.Volume + "/" + qtree.Qtree;

                                    CustomMonitoringObject qtreeObject = new CustomMonitoringObject(storageQtreeClass);

                                    qtreeObject.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                                    qtreeObject.SetMonitoringPropertyValue(storageControllerIdentifyingHostName, storage.GetMonitoringPropertyValue(storageControllerIdentifyingHostName));
                                    qtreeObject.SetMonitoringPropertyValue(storageAggregateUuidProperty, storageAggregate.GetMonitoringPropertyValue(storageAggregateUuidProperty));
                                    qtreeObject.SetMonitoringPropertyValue(storageVolumeUuidProperty, storageVolume.GetMonitoringPropertyValue(storageVolumeUuidProperty));
                                    qtreeObject.SetMonitoringPropertyValue(storageQtreeIdProperty, qtree.Id);
                                    // qtreeUID joins the volume uuid and the qtree id with an
                                    // underscore. For example, volume uuid U and id 3 give U_3, so
                                    // qtree ids that repeat across volumes still give distinct
                                    // values.
                                    qtreeObject.SetMonitoringPropertyValue(storageQtreeQtreeUidProperty, volume.Uuid + "_" + qtree.Id.Value);
                                    qtreeObject.SetMonitoringPropertyValue(storageQtreeNameProperty, qtree.Qtree);
                                    qtreeObject.SetMonitoringPropertyValue(storageQtreeParentVolumeNameProperty, qtree.Volume);
                                    qtreeObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                        string.Format(DiscoveryLibraryResources.qtreeArg, controllerName + ":" + qtreeFullPath));
                                    qtreeObject.SetMonitoringPropertyValue(storageQtreeOwningControllerProperty, controllerName);
                                    qtreeObject.SetMonitoringPropertyValue(storageQtreeSecurityModeProperty, qtree.SecurityStyle);

                                    // The owning vfiler follows the same rule as for volumes, but
                                    // is matched against the full qtree path. The found flag here
                                    // is a separate local in this block.
                                    if (hasVfilers)
                                    {
                                        qtreeObject.SetMonitoringPropertyValue(storageQtreeOwningVfilerProperty, "vfiler0");

                                        bool owningVfilerFound = false;
                                        foreach (VfilerInfo vfiler in vfilers)
                                        {
                                            foreach (VfstoreInfo vfstore in vfiler.Vfstores)
                                            {
                                                if (vfstore.Path.Equals(qtreeFullPath))
                                                {
                                                    qtreeObject.SetMonitoringPropertyValue(storageQtreeOwningVfilerProperty, vfiler.Name);
                                                    owningVfilerFound = true;
                                                    break;
                                                }
                                            }
                                            if (owningVfilerFound)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("Adding qtree object: " + qtreeFullPath);
                                    }
                                    discoveryData.Include(qtreeObject);
                                }
                            }

                            //
                            //  add LUNs
                            //

                            if (isOntapi19OrLater)
                            {
                                // The as cast matches the element type requested above, because
                                // luns was fetched with the same isOntapi19OrLater value that
                                // selects this branch.
                                var luns73 = luns as GaldaLor.Ontapi.Filer.Lun73.LunInfo[];

                                foreach (GaldaLor.Ontapi.Filer.Lun73.LunInfo lun in luns73)
                                {
                                    // A LUN belongs to this volume when its path starts with the
                                    // volume path and a "/".
                                    if (lun.Path.StartsWith(storageVolumePath + "/"))
                                    {
                                        // Because of the trailing slash in the prefix test,
                                        // /vol/vol10/lun0 is kept out of /vol/vol1. The flag and
                                        // the defaults here start again for every LUN.
                                        bool parentQtreeFound = false;
                                        string qtreePath = "";
                                        long qtreeId = -1;

                                        // The first qtree whose path and a "/" start the LUN path
                                        // becomes the parent. The qtreePath and qtreeId values are
                                        // used only when such a qtree is found.
                                        foreach (QtreeInfo qtree in qtreeList)
                                        {
                                            if (qtree.Id != null && qtree.Id != 0)
                                            {
                                                qtreePath = "/vol/" + qtree.Volume + "/" + qtree.Qtree;
                                                qtreeId = qtree.Id.Value;

                                                if (lun.Path.StartsWith(qtreePath + "/"))
                                                {
                                                    parentQtreeFound = true;
                                                    break;
                                                }
                                            }
                                        }

                                        CustomMonitoringObject storageLUN;

                                        // A LUN inside a qtree becomes a qtree LUN, carrying the
                                        // qtree id as its parent key and the qtree path as its
                                        // qtree property. Otherwise it becomes a volume LUN, whose
                                        // qtree property holds the volume path instead. With qtree
                                        // q1 present, /vol/vol1/q1/lun0 takes the first case and
                                        // /vol/vol1/lun0 takes the second.
                                        if (parentQtreeFound)
                                        {
                                            storageLUN = new CustomMonitoringObject(storageQtreeLunClass);

                                            storageLUN.SetMonitoringPropertyValue(storageQtreeIdProperty, qtreeId);
                                            storageLUN.SetMonitoringPropertyValue(storageLunOwningQtreeProperty, qtreePath);
                                        }
                                        else
                                        {
                                            storageLUN = new CustomMonitoringObject(storageVolumeLunClass);
                                            storageLUN.SetMonitoringPropertyValue(storageLunOwningQtreeProperty, storageVolumePath);
                                        }

                                        // The remaining key values are copied from the objects
                                        // built above. Whichever LUN class was chosen, the LUN's
                                        // chain runs through this controller, storage container,
                                        // aggregate and volume.
                                        storageLUN.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                                        storageLUN.SetMonitoringPropertyValue(storageControllerIdentifyingHostName, storage.GetMonitoringPropertyValue(storageControllerIdentifyingHostName));
                                        storageLUN.SetMonitoringPropertyValue(storageAggregateUuidProperty, storageAggregate.GetMonitoringPropertyValue(storageAggregateUuidProperty));
                                        storageLUN.SetMonitoringPropertyValue(storageVolumeUuidProperty, storageVolume.GetMonitoringPropertyValue(storageVolumeUuidProperty));
                                        storageLUN.SetMonitoringPropertyValue(storageLunUuidProperty, lun.Uuid);
                                        storageLUN.SetMonitoringPropertyValue(storageLunPathProperty, lun.Path);
                                        storageLUN.SetMonitoringPropertyValue(storageLunsizeProperty, SCOMUtilsClass.GetFriendlyCapacity(lun.Size));
                                        // ReadOnly is stored as text: a null value gives False,
                                        // otherwise the value's own text. Space reservation is
                                        // also converted to text as it is.
                                        storageLUN.SetMonitoringPropertyValue(storageLunReadOnlyProperty, lun.ReadOnly == null ? bool.FalseString : lun.ReadOnly.ToString());
                                        storageLUN.SetMonitoringPropertyValue(storageLunSerialNumberProperty, lun.SerialNumber);
                                        storageLUN.SetMonitoringPropertyValue(storageLunSpaceReservationEnabledProperty, lun.IsSpaceReservationEnabled.ToString());
                                        storageLUN.SetMonitoringPropertyValue(storageLunDeviceIdProperty, lun.DeviceId);

                                        storageLUN.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                            string.Format(DiscoveryLibraryResources.lunArg,
                                            controllerName + ":" + lun.Path));
                                        storageLUN.SetMonitoringPropertyValue(storageLunOwningControllerProperty, controllerName);
                                        storageLUN.SetMonitoringPropertyValue(storageLunTypeProperty, lun.MultiprotocolType);
                                        if (log.IsDebugEnabled)
                                        {
                                            log.Debug("Adding LUN object: " + lun.Path);
                                        }
                                        discoveryData.Include(storageLUN);
                                    }
                                }
                            }
                            else //oldish Ontapi version
                            {
                                // Older entries carry fewer attributes, so serial number, space
                                // reservation and device id each cost a separate request per LUN
                                // below. The search for a parent qtree is the same as in the newer
                                // branch.
                                var lunsOld = luns as GaldaLor.Ontapi.Filer.Lun.LunInfo[];

                                foreach (GaldaLor.Ontapi.Filer.Lun.LunInfo lun in lunsOld)
                                {
                                    if (lun.Path.StartsWith(storageVolumePath + "/"))
                                    {
                                        bool parentQtreeFound = false;
                                        string qtreePath = "";
                                        long qtreeId = -1;

                                        foreach (QtreeInfo qtree in qtreeList)
                                        {
                                            if (qtree.Id != null && qtree.Id != 0)
                                            {
                                                qtreePath = "/vol/" + qtree.Volume + "/" + qtree.Qtree;
                                                qtreeId = qtree.Id.Value;

                                                if (lun.Path.StartsWith(qtreePath + "/"))
                                                {
                                                    parentQtreeFound = true;
                                                    break;
                                                }
                                            }
                                        }

                                        CustomMonitoringObject storageLUN;

                                        if (parentQtreeFound)
                                        {
                                            storageLUN = new CustomMonitoringObject(storageQtreeLunClass);

                                            storageLUN.SetMonitoringPropertyValue(storageQtreeIdProperty, qtreeId);
                                            storageLUN.SetMonitoringPropertyValue(storageLunOwningQtreeProperty, qtreePath);
                                        }
                                        else
                                        {
                                            storageLUN = new CustomMonitoringObject(storageVolumeLunClass);
                                            storageLUN.SetMonitoringPropertyValue(storageLunOwningQtreeProperty, storageVolumePath);
                                        }

                                        storageLUN.SetMonitoringPropertyValue(
                                            controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                                        storageLUN.SetMonitoringPropertyValue(
                                            storageControllerIdentifyingHostName, storage.GetMonitoringPropertyValue(storageControllerIdentifyingHostName));
                                        storageLUN.SetMonitoringPropertyValue(storageAggregateUuidProperty,
                                                                              storageAggregate.
                                                                                  GetMonitoringPropertyValue(
                                                                                  storageAggregateUuidProperty));
                                        storageLUN.SetMonitoringPropertyValue(storageVolumeUuidProperty,
                                                                              storageVolume.
                                                                                  GetMonitoringPropertyValue(
                                                                                      storageVolumeUuidProperty));
                                        storageLUN.SetMonitoringPropertyValue(storageLunUuidProperty, lun.Uuid);
                                        storageLUN.SetMonitoringPropertyValue(storageLunPathProperty, lun.Path);
                                        // Size is cast to a nullable decimal for
                                        // GetFriendlyCapacity here, while the newer branch passes
                                        // its size without a cast.
                                        storageLUN.SetMonitoringPropertyValue(storageLunsizeProperty,
                                            SCOMUtilsClass.GetFriendlyCapacity(
                                                (decimal?)lun.Size));
                                        // ReadOnly is stored here as a bool with null taken as
                                        // false, while the newer branch stores it as text.
                                        storageLUN.SetMonitoringPropertyValue(storageLunReadOnlyProperty,
                                                                              lun.ReadOnly ?? false);
                                        // Each LUN in this branch costs three extra requests, for
                                        // the serial number, the space reservation and the dev_id
                                        // attribute, all on the same filer connection.
                                        storageLUN.SetMonitoringPropertyValue(storageLunSerialNumberProperty,
                                                                              ZAPIUtilsClass.GetLUNSerialNumber(filer, lun));
                                        storageLUN.SetMonitoringPropertyValue(storageLunSpaceReservationEnabledProperty,
                                            ZAPIUtilsClass.GetLUNSpaceReservationEnabled(filer, lun).ToString());

                                        storageLUN.SetMonitoringPropertyValue(storageLunDeviceIdProperty,
                                                                              ZAPIUtilsClass.GetLUNAttribute(filer,
                                                                                      lun, "dev_id"));

                                        storageLUN.SetMonitoringPropertyValue(
                                            mgmtServerClassDisplaynameProperty,
                                            string.Format(DiscoveryLibraryResources.lunArg,
                                                          controllerName + ":" + lun.Path));
                                        storageLUN.SetMonitoringPropertyValue(
                                            storageLunOwningControllerProperty, controllerName);
                                        storageLUN.SetMonitoringPropertyValue(storageLunTypeProperty,
                                                                              lun.MultiprotocolType);
                                        if (log.IsDebugEnabled)
                                        {
                                            log.Debug("Adding LUN object: " + lun.Path);
                                        }

                                        discoveryData.Include(storageLUN);
                                    }
                                }
                            }
                        }
                    }
                }

                //
                // hardware
                //
                Regex diskNameRegex = new Regex(@"(?<channel>[^\.]+)\.(?<id_lun>.*)", RegexOptions.IgnoreCase);

                // Disk and shelf lists are fetched once per controller. The disk name pattern
                // above splits a name at its first dot into a channel and the rest, so 0a.16 gives
                // channel 0a and the remainder 16.
                DiskDetailInfo[] diskList = ZAPIUtilsClass.GetDiskList(filer);
                ShelfInfo[] shelfList = ZAPIUtilsClass.GetShelfList(filer);

                // controller
                CustomMonitoringObject controllerHardware = new CustomMonitoringObject(controllerHardwareClass);
                // The hardware container's enclosure and disk counts are the full list lengths,
                // including partner shelves and disks that are later left out.
                controllerHardware.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                controllerHardware.SetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                controllerHardware.SetMonitoringPropertyValue(coreHardwareEnclosureCountProperty, shelfList.Length);
                controllerHardware.SetMonitoringPropertyValue(coreHardwareDiskCountProperty, diskList.Length);
                controllerHardware.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                        string.Format(loc("hardwareArg"), controllerName));

                if (log.IsDebugEnabled)
                {
                    log.Debug("Adding hardware object");
                }
                discoveryData.Include(controllerHardware);

                // Maps a channel-plus-shelf-id key to the shelf uid, for own shelves only. Names
                // starting with PARTNER in any letter case are left out, and so are shelves with a
                // null id. When two shelves form the same key, the uid of the first one is kept.
                Dictionary<string, string> shelfIdToUidMap = new Dictionary<string, string>();
                foreach (ShelfInfo shelf in shelfList) 
                {
                    if (!(!String.IsNullOrEmpty(shelf.ShelfName) && 
                        shelf.ShelfName.StartsWith("PARTNER", true, null)) && shelf.ShelfId != null) 
                    {
                        // The key joins the channel name, .shelf and the shelf id, so channel 0a
                        // with shelf id 1 gives 0a.shelf1. Keys built from a disk's name and shelf
                        // number below take the same form.
                        string shelfIdentifyingHostName = shelf.ChannelName + ".shelf" + shelf.ShelfId;
                        if (! shelfIdToUidMap.ContainsKey(shelfIdentifyingHostName)) 
                        {   
                            shelfIdToUidMap.Add(shelfIdentifyingHostName, shelf.ShelfUid);
                        }
                    }
                }

                // This second pass builds the enclosure objects. It applies the same PARTNER test
                // but not the null-id test, so an own shelf with no id still gets an enclosure and
                // a disks container, even though the map holds no key for it.
                foreach (ShelfInfo shelf in shelfList)
                {
                    if (!(!String.IsNullOrEmpty(shelf.ShelfName) && 
                        shelf.ShelfName.StartsWith("PARTNER", true, null)))
                    {
                        // enclosure
                        CustomMonitoringObject enclosure = new CustomMonitoringObject(enclosureClass);
                        enclosure.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                        enclosure.SetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName, 
                            controllerHardware.GetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName));
                        enclosure.SetMonitoringPropertyValue(enclosureUidProperty, shelf.ShelfUid);
                        enclosure.SetMonitoringPropertyValue(enclosureTypeProperty, shelf.ShelfType);
                        enclosure.SetMonitoringPropertyValue(enclosureNameProperty, shelf.ShelfName);
                        enclosure.SetMonitoringPropertyValue(enclosureIDProperty, shelf.ShelfId);
                        enclosure.SetMonitoringPropertyValue(enclosureChannelNameProperty, shelf.ChannelName);
                        enclosure.SetMonitoringPropertyValue(enclosureBayCountProperty, shelf.BayCount);
                        enclosure.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                            string.Format(loc("enclosureArg"), shelf.ShelfName));

                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Adding enclosure object: " + shelf.ShelfName);
                        }
                        discoveryData.Include(enclosure);

                        // enclosure disks
                        CustomMonitoringObject enClosureDisks = new CustomMonitoringObject(enclosureDisksClass);
                        enClosureDisks.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                        enClosureDisks.SetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName, 
                            controllerHardware.GetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName));
                        enClosureDisks.SetMonitoringPropertyValue(enclosureUidProperty, enclosure.GetMonitoringPropertyValue(enclosureUidProperty));
                        enClosureDisks.SetMonitoringPropertyValue(enclosureDisksEnclosureUidProperty, enclosure.GetMonitoringPropertyValue(enclosureUidProperty));
                        enClosureDisks.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                            loc("disks"));

                        if (log.IsDebugEnabled)
                        {
                            log.Debug("Adding disks object");
                        }

                        discoveryData.Include(enClosureDisks);

                        // Every disk is checked against every enclosure. A disk is included only
                        // under the shelf whose uid the map gives for its channel and shelf
                        // number.
                        foreach (DiskDetailInfo disk in diskList)
                        {

                            // Both names are parsed. Because the pattern's tail is greedy, a
                            // well-formed name such as 0a.16 gives exactly one match, while a name
                            // with no dot gives none.
                            MatchCollection primaryNameMatches = diskNameRegex.Matches(disk.Name);
                            MatchCollection secondaryNameMatches = diskNameRegex.Matches(disk.SecondaryName);

                            // A disk is skipped only when neither name gives exactly one match.
                            // One name that parses is enough to continue.
                            if (primaryNameMatches.Count != 1 && secondaryNameMatches.Count != 1)
                            {
                                log.DebugFormat("Cannot parse disk name {0}", disk.Name);
                                continue;
                            }

                            bool isFoundInShelfMap = false;
                            String shelfIdentifyingHostName = "";
                            // The primary name's channel is tried first. If its key, such as
                            // 0a.shelf1 for disk 0a.16 on shelf 1, is in the map, the secondary
                            // name is not consulted.
                            if (primaryNameMatches.Count == 1) 
                            {                                    
                                string primaryNameChannel = primaryNameMatches[0].Groups["channel"].Value;
                                
                                if (!String.IsNullOrEmpty(primaryNameChannel))
                                {
                                    shelfIdentifyingHostName = primaryNameChannel + ".shelf" + disk.Shelf;
                                    if (shelfIdToUidMap.ContainsKey(shelfIdentifyingHostName)) 
                                    {
                                        isFoundInShelfMap = true;
                                    }
                                }
                            }
    
                            // Falls back to the secondary name's channel with the same shelf
                            // number. shelfIdentifyingHostName keeps the last key tried, so it is
                            // valid only when isFoundInShelfMap is true.
                            if (!isFoundInShelfMap) 
                            {
                                if (secondaryNameMatches.Count == 1) {
                                    string secondaryNameChannel = secondaryNameMatches[0].Groups["channel"].Value;
                                    if (!String.IsNullOrEmpty(secondaryNameChannel))
                                    {
                                        shelfIdentifyingHostName = secondaryNameChannel + ".shelf" + disk.Shelf;
                                        if (shelfIdToUidMap.ContainsKey(shelfIdentifyingHostName)) 
                                        {
                                            isFoundInShelfMap = true;
                                        }
                                    }
                                }
                            }
    
                            if (! isFoundInShelfMap) 
                            {
                                log.DebugFormat("Cannot find shelf for disk {0}", disk.Name);
                                continue;
                            }

                            // The mapped uid decides the enclosure. A disk is included in this
                            // pass only when that uid equals the current shelf's uid, and a null
                            // or empty mapped uid drops the disk from every pass.
                            string mapShelfUid = shelfIdToUidMap[shelfIdentifyingHostName];

                            if (String.IsNullOrEmpty(mapShelfUid) || ! mapShelfUid.Equals(shelf.ShelfUid)) {
                                continue;
                            }

                            CustomMonitoringObject diskObject = new CustomMonitoringObject(diskClass);
                            diskObject.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                            diskObject.SetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName, 
                                controllerHardware.GetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName));
                            diskObject.SetMonitoringPropertyValue(enclosureUidProperty, enclosure.GetMonitoringPropertyValue(enclosureUidProperty));
                            diskObject.SetMonitoringPropertyValue(enclosureDisksEnclosureUidProperty, enClosureDisks.GetMonitoringPropertyValue(enclosureDisksEnclosureUidProperty));
                            diskObject.SetMonitoringPropertyValue(diskUidProperty, disk.DiskUid);
                            diskObject.SetMonitoringPropertyValue(diskNameProperty, disk.Name);
                            diskObject.SetMonitoringPropertyValue(diskBayNumberProperty, disk.Bay);
                            diskObject.SetMonitoringPropertyValue(diskTypeProperty, disk.DiskType);
                            diskObject.SetMonitoringPropertyValue(diskCapacityProperty,
                                                                  SCOMUtilsClass.GetFriendlyCapacity(
                                                                      disk.PhysicalSpace));
                            diskObject.SetMonitoringPropertyValue(diskSerialNumberProperty, disk.SerialNumber);
                            diskObject.SetMonitoringPropertyValue(diskShelfProperty, disk.Shelf);
                            diskObject.SetMonitoringPropertyValue(diskAggregateNameProperty, disk.Aggregate);
                            diskObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                string.Format(loc("diskArg"), disk.Name));
                            // The spare and partner-owned flags are substring tests on the RAID
                            // state, stored as booleans. A state containing both words sets both
                            // flags.
                            diskObject.SetMonitoringPropertyValue(diskSpareProperty, disk.RaidState.Contains("spare"));
                            diskObject.SetMonitoringPropertyValue(diskPartnerOwnedProperty, disk.RaidState.Contains("partner"));

                            if (log.IsDebugEnabled)
                            {
                                log.Debug("Adding disk object: " + disk.Name);
                            }

                            discoveryData.Include(diskObject);
                        }

                        // enclosure cooling elements (fans);
                        ShelfEnvironChannelInfo[] channelInfoList = new ShelfEnvironChannelInfo[0];
                        // Shelf environment data is requested only at API level 1.9 or later, and
                        // only for shelves with a channel name and an id. Otherwise the list stays
                        // empty, no shelf information is found, and this shelf gets no fans or
                        // power supplies. The request is made once per shelf, using its channel
                        // name.
                        if (isOntapi19OrLater && !String.IsNullOrEmpty(shelf.ChannelName) && shelf.ShelfId != null)
                        {
                            channelInfoList = ZAPIUtilsClass.GetShelfEnvironmentList(filer, shelf.ChannelName,
                                                                                     null);
                        }

                        ShelfEnvironShelfInfo shelfInformation = null;

                        // Picks the first environment entry whose channel name equals the shelf's
                        // channel and whose shelf id value equals the shelf's id. The check after
                        // the inner loop stops the channel scan as soon as one is found.
                        foreach (ShelfEnvironChannelInfo channelInfo in channelInfoList)
                        {
                            if (channelInfo.ChannelName.Equals(shelf.ChannelName))
                            {
                                foreach (ShelfEnvironShelfInfo shelfEnvironmentInfo in
                                    channelInfo.ShelfEnvironShelfList)
                                {
                                    if (shelfEnvironmentInfo.ShelfId != null && shelf.ShelfId != null &&
                                        shelfEnvironmentInfo.ShelfId.Value == shelf.ShelfId.Value)
                                    {
                                        shelfInformation = shelfEnvironmentInfo;
                                        break;
                                    }
                                }
                            }
                            if (shelfInformation != null)
                            {
                                break;
                            }
                        }

                        if (shelfInformation != null)
                        {

                            // The fans container is included whenever the cooling list is
                            // non-empty, even if every element is later skipped for lacking a
                            // number.
                            if (shelfInformation.CoolingElementList.Length > 0)
                            {
                                // fan container object
                                CustomMonitoringObject fansObject = new CustomMonitoringObject(fansClass);
                                fansObject.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                                fansObject.SetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName, 
                                    controllerHardware.GetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName));
                                fansObject.SetMonitoringPropertyValue(enclosureUidProperty, enclosure.GetMonitoringPropertyValue(enclosureUidProperty));

                                fansObject.SetMonitoringPropertyValue(fansEnclosureUidProperty, 
                                    enclosure.GetMonitoringPropertyValue(enclosureUidProperty));
                                fansObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                    loc("fans"));

                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Adding fans object");
                                }
                                discoveryData.Include(fansObject);

                                foreach (CoolingElementInfo coolingElementList in shelfInformation.CoolingElementList)
                                {
                                    // An element without a number cannot form its uid or display
                                    // name, so it is skipped.
                                    if (coolingElementList.CoolingElementNumber == null)
                                    {
                                        continue;
                                    }
                                    // fan objects
                                    CustomMonitoringObject fanObject = new CustomMonitoringObject(fanClass);
                                    fanObject.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                                    fanObject.SetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName, 
                                        controllerHardware.GetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName));
                                    fanObject.SetMonitoringPropertyValue(enclosureUidProperty, 
                                        enclosure.GetMonitoringPropertyValue(enclosureUidProperty));
                                    fanObject.SetMonitoringPropertyValue(fansEnclosureUidProperty, 
                                        fansObject.GetMonitoringPropertyValue(fansEnclosureUidProperty));
                                    // The fan uid joins the shelf uid and the element number, so
                                    // shelf uid S and element 2 give S_2. The number is also
                                    // stored as an int for fanID and used in the fanArg display
                                    // name.
                                    fanObject.SetMonitoringPropertyValue(fanUidProperty, shelf.ShelfUid + "_" +
                                        coolingElementList.CoolingElementNumber.Value);
                                    fanObject.SetMonitoringPropertyValue(fanNumberProperty,
                                                                         (int)
                                                                         coolingElementList.CoolingElementNumber.Value
                                        );
                                    fanObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                        string.Format(loc("fanArg"),
                                                      coolingElementList.CoolingElementNumber.Value));

                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("Adding fan object");
                                    }
                                    discoveryData.Include(fanObject);

                                }
                            }

                            // enclosure power supplies
                            if (shelfInformation.PowerSupplyList.Length > 0)
                            {
                                // power supply container object
                                CustomMonitoringObject powerSuppliesObject =
                                    new CustomMonitoringObject(powerSuppliesClass);
                                // Power supplies mirror the fans: a container keyed by the
                                // enclosure's shelf uid, included whenever the list is non-empty,
                                // then one object for each element that has a number.
                                powerSuppliesObject.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                                powerSuppliesObject.SetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName, 
                                    controllerHardware.GetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName));
                                powerSuppliesObject.SetMonitoringPropertyValue(enclosureUidProperty, 
                                    enclosure.GetMonitoringPropertyValue(enclosureUidProperty));
                                powerSuppliesObject.SetMonitoringPropertyValue(powerSuppliesEnclosureUidProperty,
                                                                               enclosure.
                                                                                   GetMonitoringPropertyValue(
                                                                                       enclosureUidProperty));
                                powerSuppliesObject.SetMonitoringPropertyValue(
                                    mgmtServerClassDisplaynameProperty, loc("powerSupplies"));

                                if (log.IsDebugEnabled)
                                {
                                    log.Debug("Adding power supplies object");
                                }
                                discoveryData.Include(powerSuppliesObject);

                                foreach (
                                    PowerSupplyInfo psInfo in shelfInformation.PowerSupplyList)
                                {
                                    // Elements with no number are skipped for the same reason as
                                    // fans, because the number is part of both the uid and the
                                    // display name.
                                    if (psInfo.PowerSupplyElementNumber == null)
                                    {
                                        continue;
                                    }
                                    // power supply objects
                                    CustomMonitoringObject powerSupplyObject =
                                        new CustomMonitoringObject(powerSupplyClass);
                                    powerSupplyObject.SetMonitoringPropertyValue(controllerAddressProperty, controller.GetMonitoringPropertyValue(controllerAddressProperty));
                                    powerSupplyObject.SetMonitoringPropertyValue(
                                        coreHardwareControllerIdentifyingHostName, 
                                        controllerHardware.GetMonitoringPropertyValue(coreHardwareControllerIdentifyingHostName));
                                    powerSupplyObject.SetMonitoringPropertyValue(enclosureUidProperty, 
                                        enclosure.GetMonitoringPropertyValue(enclosureUidProperty));
                                    powerSupplyObject.SetMonitoringPropertyValue(powerSuppliesEnclosureUidProperty,
                                                                                 powerSuppliesObject.
                                                                                     GetMonitoringPropertyValue(
                                                                                     powerSuppliesEnclosureUidProperty));
                                    // The uid is the shelf uid, an underscore and the element
                                    // number, so S and 1 give S_1. The serial number comes from
                                    // the element itself.
                                    powerSupplyObject.SetMonitoringPropertyValue(powerSupplyUidProperty,
                                        shelf.ShelfUid + "_" +
                                        psInfo.PowerSupplyElementNumber.Value);
                                    powerSupplyObject.SetMonitoringPropertyValue(powerSupplyNumberProperty,
                                                                                 (int)
                                                                                 psInfo.
                                                                                     PowerSupplyElementNumber.
                                                                                     Value);
                                    powerSupplyObject.SetMonitoringPropertyValue(powerSupplySerialNumberProperty,
                                        psInfo.PowerSupplySerialNo);
                                    powerSupplyObject.SetMonitoringPropertyValue(
                                        mgmtServerClassDisplaynameProperty,
                                        string.Format(loc("powerSupplyArg"),
                                                      psInfo.PowerSupplyElementNumber.Value));

                                    if (log.IsDebugEnabled)
                                    {
                                        log.Debug("Adding power supply object");
                                    }
                                    discoveryData.Include(powerSupplyObject);

                                }
                            }
                        }

                    }
                }
            }

            // TickCount counts milliseconds and the division is integer division, so 83,450 ms is
            // logged as 83 seconds.
            int endTime = System.Environment.TickCount;
            log.InfoFormat("DataONTAP discovery: time to discover = {0} seconds",(endTime - startTime)/ 1000);

            return discoveryData;

        }

        /// <summary>
        /// DoSCVMMProDiscovery
        /// main entry to discovery system
        /// </summary>
        /// <param name="managementServerName">name of management server from which discovery was invoked</param>
        /// <returns>flag to indicate success or failure.</returns>
        public bool DoSCVMMProDiscovery(string managementServerName)
        {

            // Follows the same sequence as DoDiscovery for the virtual machine pack: connect,
            // require exactly one pack with the PRO name, gather, create the PRO connector and
            // commit. After a successful commit, LogProAsupData runs and the method returns true
            // once it finishes. Connection and connector failures log only the exception message.
            ManagementGroup managementGroup = null;

            log.Info("Beginning DataONTAP.PRO discovery on management server " + managementServerName);

            // connect to managementserver
            log.Debug("DataONTAP.PRO discovery - connecting to managementgroup on " + managementServerName);
            try
            {
                managementGroup = SCOMUtilsClass.ConnectToManagementGroup(managementServerName);

            }
            catch (Exception e)
            {
                log.ErrorFormat("DataONTAP.PRO discovery - caught exception during managementgroup connection: {0}", e.Message);
                return false;
            }
            // Requires exactly one management pack with this exact name. Zero packs or several
            // both return false before any objects are read.
            ManagementPackCriteria criteria = new ManagementPackCriteria("Name = 'DataONTAP.PRO'");
            ReadOnlyCollection<ManagementPack> dataOntapManagementPackList = managementGroup.GetManagementPacks(criteria);
            if (dataOntapManagementPackList.Count == 0)
            {
                log.Error("DataONTAP.PRO discovery - DataONTAP PRO Management Pack not installed.");
                return false;
            }
            else if (dataOntapManagementPackList.Count > 1)
            {
                //We should never reach this point
                log.Error("DataONTAP.PRO discovery - More than one DataONTAP PRO Management Pack installed.");
                return false;
            }
            ManagementPack mp = dataOntapManagementPackList[0];
            log.DebugFormat("DataONTAP.PRO discovery - DataONTAP PRO management pack version = {0}",
                            mp.Version.ToString());

            // gather the discovery data
            SnapshotMonitoringDiscoveryData discoveryData = GetProDiscoveryData(managementGroup,
                                                                                managementServerName);
            log.Debug("DataONTAP.PRO discovery - done gathering discovery data");


            MonitoringConnector connector = null;
            try
            {
                // The snapshot below is committed through the connector returned here, so it
                // replaces only objects previously committed through that connector.
                connector = SCOMUtilsClass.CreateProConnector(managementGroup);
            }
            catch (Exception e)
            {
                log.ErrorFormat("DataONTAP.PRO discovery - caught exception during connector creation: {0}", e.Message);
                return false;
            }

            try
            {
                // A failure in this commit returns false before any autosupport message is sent.
                discoveryData.Commit(connector);
                log.InfoFormat("DataONTAP.PRO discovery commit complete for {0}", managementServerName);
            }
            catch (Exception e)
            {
                log.Error("DataONTAP.PRO discovery - caught exception during commit", e);
                return false;
            }

            // log autosupport messages for the ONTAP filers
            LogProAsupData(managementGroup,
                                   managementServerName);

            // True is returned after the autosupport step. LogProAsupData reports nothing back, so
            // controllers it cannot reach do not change the result.
            return true;
        }

        /*************************************************/
        /// <summary>
        /// get data from PRO infrastructure
        /// </summary>
        /// <param name="managementGroup">SCOM managementGroup</param>
        /// <param name="managementServerName">name of SCOM management server from which this is invoked</param>
        /// <returns>discovery data to run commit method on</returns>
        private SnapshotMonitoringDiscoveryData GetProDiscoveryData(ManagementGroup managementGroup,
                                                                    string managementServerName)
        {
            // Builds one snapshot with a management server object and one public VM object for
            // each VM object already in the management group. Missing FQDNs are filled through
            // GetFqdnForVmByName. The two collections created below live for one call and are
            // shared by every lookup in it.
            log.Debug("GetProDiscoveryData - start");

            int startTime = System.Environment.TickCount;
            log.DebugFormat("Entering GetProDiscoveryData: parameters = SCOM management group {0}",
                managementGroup.Name);

            // construct a container for the data gathered to be discovered
            SnapshotMonitoringDiscoveryData discoveryData = new SnapshotMonitoringDiscoveryData();

            // initialize properties required for discovery
            MonitoringClass mgmtServerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "System.Entity");
            MonitoringClassProperty mgmtServerClassDisplaynameProperty = mgmtServerClass.GetMonitoringProperty("DisplayName");

            // get all HyperV VMs
            MonitoringClass hypervVmClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine");
            // Reads every existing object of the VM class, with no criteria. An empty result
            // returns the empty container before the management server object is added.
            ReadOnlyCollection<MonitoringObject> hypervVmProViewDeviceList = managementGroup.GetMonitoringObjects(hypervVmClass);
            if (hypervVmProViewDeviceList.Count > 0)
            {
                log.DebugFormat("GetProDiscoveryData - {0} proHypervVmDevices found.",
                    hypervVmProViewDeviceList.Count);
            }
            else
            {
                log.ErrorFormat("GetProDiscoveryData - No proHypervVmDevices filers found.");
                return discoveryData;
            }

            // per-host cache of VM names to computer names
            Dictionary<string, Dictionary<string, string>> SCVMMHostsDataDict =
                new Dictionary<string, Dictionary<string, string>>();


            // Holds host-plus-name keys that have been found to be non-unique. GetFqdnForVmByName
            // adds to this set and checks it before querying, so later VMs with a known duplicate
            // key skip the query.
            HashSet<string> knownNonuniqueVms = new HashSet<string>();

            // initialize properties required for discovery
            MonitoringClass windowsComputerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer");

            SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Public");

            MonitoringClass scvmmBaseConnectorManagedObjectClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base");

            MonitoringClass proDeviceVirtualMachineClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.PRO.VirtualMachine.Public");

            MonitoringClass managementServerClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.PRO.ManagementServer");

            SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine");

            SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine");

            MonitoringClassProperty hypervVmGuidProperty =
                hypervVmClass.GetMonitoringProperty("VmGuid");

            MonitoringClassProperty hypervVmFqdnProperty =
                hypervVmClass.GetMonitoringProperty("VmFqdn");

            MonitoringClassProperty hypervVmNameProperty =
                hypervVmClass.GetMonitoringProperty("VmName");

            MonitoringClassProperty hypervVmHostFqdnProperty =
                hypervVmClass.GetMonitoringProperty("HostFqdn");

            MonitoringClassProperty scvmmBaseConnectorManagedObjectClassNameProperty =
                scvmmBaseConnectorManagedObjectClass.GetMonitoringProperty("Name");

            MonitoringClassProperty windowsComputerIdentifyingHostName =
                windowsComputerClass.GetMonitoringProperty("PrincipalName");

            MonitoringClassProperty proDeviceVirtualMachineClassVmGuidProperty =
                proDeviceVirtualMachineClass.GetMonitoringProperty("VmGuid");

            MonitoringClassProperty proDeviceVirtualMachineClassVmFqdnProperty =
                proDeviceVirtualMachineClass.GetMonitoringProperty("VmFqdn");

            MonitoringClassProperty proDeviceVirtualMachineClassVmNameProperty =
                proDeviceVirtualMachineClass.GetMonitoringProperty("VmName");

            MonitoringClassProperty proDeviceVirtualMachineClassVmHostFqdnProperty =
                proDeviceVirtualMachineClass.GetMonitoringProperty("HostFqdn");

            MonitoringClassProperty managementServerClassMgmtSrvIdentifyingHostName =
                managementServerClass.GetMonitoringProperty("Fqdn");

            // The PRO management server object carries the server name as its Fqdn key, its
            // display name and its Windows computer PrincipalName. It is included before any VM
            // object.
            CustomMonitoringObject managementServerObject = new CustomMonitoringObject(managementServerClass);
            managementServerObject.SetMonitoringPropertyValue(managementServerClassMgmtSrvIdentifyingHostName, managementServerName);
            managementServerObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty, managementServerName);
            managementServerObject.SetMonitoringPropertyValue(windowsComputerIdentifyingHostName, managementServerName);
            discoveryData.Include(managementServerObject);
            

            // Each VM object yields one public VM object. Its GUID, name, host FQDN and display
            // name are copied, and the FQDN is taken from the source or looked up when it is
            // empty.
            foreach (MonitoringObject hypervVmObject in hypervVmProViewDeviceList)
            {
                CustomMonitoringObject proVmObject = new CustomMonitoringObject(proDeviceVirtualMachineClass);

                String vmName = hypervVmObject.GetMonitoringPropertyValue(hypervVmNameProperty).ToString();
                String hypervVmFqdn = hypervVmObject.GetMonitoringPropertyValue(hypervVmFqdnProperty).ToString();
                String vmHostFqdn = hypervVmObject.GetMonitoringPropertyValue(hypervVmHostFqdnProperty).ToString();

                log.DebugFormat("1st try: FQDN for VM {0} is {1}", vmName, hypervVmFqdn);

                // for VMs that don't have FQDN set, look it up by name on their host
                if (String.IsNullOrEmpty(hypervVmFqdn))
                {
                    // An empty FQDN triggers a lookup by name on the VM's host. A failed lookup is
                    // logged as a warning and leaves the FQDN empty, and the VM is still included.
                    try
                    {
                        hypervVmFqdn = GetFqdnForVmByName(
                                            SCVMMHostsDataDict, knownNonuniqueVms, managementGroup,
                                            vmName, vmHostFqdn);

                        log.DebugFormat("2nd try: FQDN for VM {0} is {1}", vmName, hypervVmFqdn);
                    }
                    catch (Exception e)
                    {
                        log.Warn("Failed to get FQDN for VM: " + vmName, e);
                    }
                }
                
                proVmObject.SetMonitoringPropertyValue(proDeviceVirtualMachineClassVmGuidProperty,
                                                     hypervVmObject.GetMonitoringPropertyValue(hypervVmGuidProperty).ToString());
                proVmObject.SetMonitoringPropertyValue(proDeviceVirtualMachineClassVmFqdnProperty, hypervVmFqdn);
                proVmObject.SetMonitoringPropertyValue(proDeviceVirtualMachineClassVmNameProperty, vmName);
                proVmObject.SetMonitoringPropertyValue(proDeviceVirtualMachineClassVmHostFqdnProperty, vmHostFqdn);
                

                // The base class Name is set to the FQDN, so a VM whose FQDN could not be found
                // also gets an empty Name.
                proVmObject.SetMonitoringPropertyValue(scvmmBaseConnectorManagedObjectClassNameProperty, hypervVmFqdn);

                // PrincipalName is set to the management server name on every VM object, not to
                // the VM's own computer name.
                proVmObject.SetMonitoringPropertyValue(windowsComputerIdentifyingHostName, managementServerName);

                // The display name is copied from the source VM object rather than built from a
                // resource template.
                proVmObject.SetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty,
                                                     hypervVmObject.GetMonitoringPropertyValue(mgmtServerClassDisplaynameProperty).ToString());

                if (log.IsDebugEnabled)
                {
                    log.DebugFormat("Adding PRO VM object, name = {0}, FQDN = {1}, host FQDN = {2}", vmName, hypervVmFqdn, vmHostFqdn);
                }

                discoveryData.Include(proVmObject);
            }

            int endTime = System.Environment.TickCount;
            // Uses the same whole-second timing as GetDiscoveryData, so 1,999 ms is logged as 1
            // second.
            log.InfoFormat("DataONTAP.PRO discovery: time to discover = {0} seconds", (endTime - startTime) / 1000);

            return discoveryData;

        }

        // SCVMM Hosts Utilities

        /// <summary>
        /// looks up the computer name of a virtual machine by its name on its SCVMM host
        /// </summary>
        /// <param name="scvmmData">per-host cache of VM names to computer names</param>
        /// <param name="nonUniqueVmNames">host + VM name keys known to be non-unique</param>
        /// <param name="managementGroup">SCOM management group</param>
        /// <param name="vmName">name of the virtual machine</param>
        /// <param name="vmHostFqdn">FQDN of the virtual machine's host</param>
        /// <returns>computer name of the virtual machine, or empty string if not found</returns>
        private string GetFqdnForVmByName(
                Dictionary<string, Dictionary<string, string>> scvmmData, HashSet<string> nonUniqueVmNames, ManagementGroup managementGroup,
                string vmName, string vmHostFqdn)
        {
            // the PRO SCVMM integration management pack assumes that only one virtual machine 
            // per SCVMM host will have a specific virtual machine name. Since this is relative
            // to a host, we've used a key that causes this to be satisifed.
            string hostPlusVmKey = vmHostFqdn + ":" +  vmName;
            // For host hv01 and VM web the key is hv01:web. The same form is built when duplicates
            // are recorded below, so the two must stay in step.
            log.Debug ("VM host + VM name: " + hostPlusVmKey);
            if (nonUniqueVmNames.Contains(hostPlusVmKey))
            {
                // performance optimization: if we already are aware that this VM name 
                // is not unique inside the host, we will not even look up the info
                // in SCOM, and we will not try to resolve its FQDN
                log.Debug("VM host + VM name known to be non-unique: " + hostPlusVmKey);
                return "";
            }

            Dictionary<string, string> hostData = null;
            // A host already in the cache is answered from its stored map, without another query:
            // the VM's computer name if its name is present, or an empty string otherwise.
            // Duplicate names keep their first computer name in that map, which is why the
            // non-unique check above has to run first.
            if (scvmmData.TryGetValue(vmHostFqdn, out hostData))
            {
                string vmHostAddress = "";
                if (hostData.TryGetValue(vmName, out vmHostAddress))
                {
                    return vmHostAddress;
                }
                return "";
            }
            else
            {
                // get the virtual machine classes
                MonitoringClass scvmmVirtualMachineClass =
                    SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.VirtualMachine");

                MonitoringClass scvmmVirtualMachineBaseClass =
                    SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine");

                MonitoringClass scvmmHyperVVirtualMachineBaseClass =
                    SCOMUtilsClass.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine");

                MonitoringClassProperty vowClassConnectorAndManagedEntityIdProperty =
                    scvmmVirtualMachineBaseClass.GetMonitoringProperty("Name");

                MonitoringClassProperty hypervProviderClassVMComputerNameProperty =
                    scvmmHyperVVirtualMachineBaseClass.GetMonitoringProperty("VMComputerName");

                // Queries the VMs of one host by their Host property. Single quotes in the host
                // FQDN are doubled so the criteria string stays well formed, turning o'hare into
                // o''hare.
                MonitoringObjectCriteria hypervVmNameSearchCriteria =
                    new MonitoringObjectCriteria("Host = '" + vmHostFqdn.Replace("'", "''") + "'",
                                                 scvmmVirtualMachineClass);
                ReadOnlyCollection<MonitoringObject> scvmmVms = managementGroup.GetMonitoringObjects(hypervVmNameSearchCriteria);

                //make sure we find only one VM with any given name
                HashSet<string> uniqueNames = new HashSet<string>();
                // A name seen a second time is recorded as host:name in the caller's non-unique
                // set. A name seen more often is added again, which the set ignores.
                foreach (MonitoringObject hypervVmNameObject in scvmmVms)
                {
                    string vowName = hypervVmNameObject.GetMonitoringPropertyValue(vowClassConnectorAndManagedEntityIdProperty).ToString();
                    if (!uniqueNames.Contains(vowName))
                    {
                        uniqueNames.Add(vowName);
                    }
                    else
                    {
                        nonUniqueVmNames.Add(vmHostFqdn + ":" + vowName);
                    }
                }

                if (nonUniqueVmNames.Contains(hostPlusVmKey))
                {
                    // we found out that the VM is non-unique, so end the execution of this
                    // method (we are not going to find the FQDN anyways)
                    log.Debug("VM host + VM name found to be non-unique: " + hostPlusVmKey);
                    return "";
                }
                
                // we now have 1 result with given name, so we can get its FQDN
                hostData = new Dictionary<string, string>();
                // Builds the host's map from VM name to computer name for every VM on the host.
                // For a duplicate name only the first computer name is kept, but such names are
                // already in the non-unique set.
                foreach (MonitoringObject hypervVmNameObject in scvmmVms)
                {
                    string vowName = hypervVmNameObject.GetMonitoringPropertyValue(vowClassConnectorAndManagedEntityIdProperty).ToString();
                    string vowComputerName = hypervVmNameObject.GetMonitoringPropertyValue(hypervProviderClassVMComputerNameProperty).ToString();
                    if (!hostData.ContainsKey(vowName))
                    {
                        hostData.Add(vowName, vowComputerName);
                    }
                }
                // The host key cannot already be present because TryGetValue failed above, so Add
                // does not throw here. From now on, this host is answered from the cache.
                scvmmData.Add(vmHostFqdn, hostData);

                // now we can return the fetched result, since it's the only one
                string result = "";
                // A name absent from the host's VMs returns an empty string, the same result as a
                // non-unique name.
                if (hostData.TryGetValue(vmName, out result))
                {
                    return result;
                }
                return "";
            }
        }

        /******
         * ASUP LOGGING
         ******/
        /// <summary>
        /// calls ZAPI to log autosupport messages in SCOM DataONTAP.PRO mode
        /// </summary>
        /// <param name="managementGroup">SCOM management groupo</param>
        /// <param name="managementServerName">name of SCOM management server</param>
        private void LogProAsupData(ManagementGroup managementGroup, string managementServerName)
        {
            // Sends one autosupport message for each storage controller referenced by VM storage
            // objects, stating how many distinct hosts and VMs use it. It only reads existing
            // objects. Controllers without usable credentials or a connection are skipped without
            // logging.
            log.Debug("LogProAsupData - start");
            log.DebugFormat("Entering LogProAsupData: parameters = SCOM management group {0}",
                managementGroup.Name);
            CredentialsManager crm = new CredentialsManager();
            crm.LoadCredentials(managementGroup);

            // get the required classes

            MonitoringClass proDeviceVirtualMachineClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine");

            // Reads every object of the VM class and of its storage class. The VM list supplies
            // the host for each VM GUID, and the storage list supplies the controller address for
            // each GUID.
            ReadOnlyCollection<MonitoringObject> proVmDeviceList =
                managementGroup.GetMonitoringObjects(proDeviceVirtualMachineClass);

            MonitoringClass hypervVmStorageClass =
                SCOMUtilsClass.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage");

            ReadOnlyCollection<MonitoringObject> hypervVmStorageList =
                managementGroup.GetMonitoringObjects(hypervVmStorageClass);

            MonitoringClassProperty proDeviceVirtualMachineClassVMGUIDProperty =
                proDeviceVirtualMachineClass.GetMonitoringProperty("VmGuid");

            proDeviceVirtualMachineClass.GetMonitoringProperty("VmFqdn");

            proDeviceVirtualMachineClass.GetMonitoringProperty("VmName");

            MonitoringClassProperty proDeviceVirtualMachineClassVMHostFQDNProperty =
                proDeviceVirtualMachineClass.GetMonitoringProperty("HostFqdn");

            MonitoringClassProperty hypervVmStorageClassVmGuidProperty =
                hypervVmStorageClass.GetMonitoringProperty("VmGuid");

            MonitoringClassProperty hypervVmStorageClassDevAddressProperty =
                hypervVmStorageClass.GetMonitoringProperty("ControllerAddress");

            // host based map from vm guid to hostFqdn
            Dictionary<string, string> vmHostMap = new Dictionary<string, string>();
            // Maps each VM GUID to its host FQDN. The indexer overwrites, so when a GUID appears
            // more than once, the last object read decides its host.
            foreach (MonitoringObject vmObject in proVmDeviceList)
            {
                string vmGuid = (vmObject.GetMonitoringPropertyValue(proDeviceVirtualMachineClassVMGUIDProperty)).ToString();
                string vmHostFqdn = (vmObject.GetMonitoringPropertyValue(proDeviceVirtualMachineClassVMHostFQDNProperty)).ToString();

                vmHostMap[vmGuid] = vmHostFqdn;

            }


            Dictionary<string, HashSet<string>> controllerHostMap = new Dictionary<string, HashSet<string>>();
            Dictionary<string, HashSet<string>> controllerVmMap = new Dictionary<string, HashSet<string>>();

            // Each storage object adds its VM GUID to the controller's VM set and, when the GUID
            // has a known host, adds that host to the controller's host set. Both sets are created
            // the first time an address is seen. For example, (A, vm1), (A, vm2) and (A, vm1),
            // with both VMs on h1, give A two VMs and one host.
            foreach (MonitoringObject monitoredHypervStorageObject in hypervVmStorageList)
            {
                string filerCtrlAddress =
                    (monitoredHypervStorageObject.GetMonitoringPropertyValue(hypervVmStorageClassDevAddressProperty).
                         ToString());
                string vmGuid = (monitoredHypervStorageObject.GetMonitoringPropertyValue(hypervVmStorageClassVmGuidProperty).ToString());


                // set up a list of all VMs hanging off each filer address, and another addresses 
                // of hosts with VMs that hang off the filer address. 
                HashSet<string> vmHostNames = null;
                if (!controllerVmMap.TryGetValue(filerCtrlAddress, out vmHostNames))
                {
                    vmHostNames = new HashSet<string>();
                    controllerVmMap.Add(filerCtrlAddress, vmHostNames);
                }
                vmHostNames.Add(vmGuid);


                HashSet<string> hostAddresses = null;
                if (!controllerHostMap.TryGetValue(filerCtrlAddress, out hostAddresses))
                {
                    hostAddresses = new HashSet<string>();
                    controllerHostMap.Add(filerCtrlAddress, hostAddresses);
                }
                string hostAddress;
                // A storage object whose VM GUID is not in vmHostMap still counts toward the VMs
                // but adds no host to hostCount.
                if (vmHostMap.TryGetValue(vmGuid, out hostAddress) && hostAddress != null)
                {
                    hostAddresses.Add(hostAddress);
                }

            }

            FilerCreds fc;
            // Iterates the addresses collected above. Both TryGetValue calls find an entry,
            // because each address was added to both maps in the same pass.
            foreach (string filerCtrlAddress in controllerHostMap.Keys)
            {
                int hostCount = 0;
                HashSet<string> hosts = null;
                if (controllerHostMap.TryGetValue(filerCtrlAddress, out hosts))
                {
                    hostCount = hosts.Count;
                }

                int vmCount = 0;
                HashSet<string> vms = null;
                if (controllerVmMap.TryGetValue(filerCtrlAddress, out vms))
                {
                    vmCount = vms.Count;
                }

                // Credentials are looked up by address among those loaded at the start of this
                // method. A message is sent only when the filer name and user id are non-empty and
                // the connection succeeds.
                fc = crm.GetCredentialsByAddress(filerCtrlAddress);
                if (fc.IsFilerNameAndUserIdNotEmpty())
                {
                    NaFiler filer = ZAPIUtilsClass.GetFilerConnection(filerCtrlAddress, fc);
                    if (filer != null)
                    {
                        // The message text embeds the two counts, so the example above reads 1
                        // HyperV host and 2 HyperV virtual machines.
                        String asupText = String.Format("DataONTAP.PRO MP discovery rule.  This controller serves {0} HyperV host(s) and {1} HyperV virtual machine(s).", hostCount, vmCount);

                        ZAPIUtilsClass.EmsAutosupportLog(filer,
                                System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                                false,
                                "ApplianceWatch",
                                managementServerName,
                                asupText,
                                200,
                                "ApplianceWatch",
                                6);
                    }
                }
            } // iterate over controller addresses discovered
        } // end LogProAsupData
    }
}
