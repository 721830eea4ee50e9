/*
 * Builds the monitoring-object tree for a storage controller. ShallowDiscovery turns a network
 * device record into a controller object and checks its key and display name, without contacting
 * the device. DeepDiscovery connects to the controller through the filer API using stored
 * credentials and returns one flat list. The list holds, in order, the controller, optional
 * vfilers, a storage container with aggregates, volumes, qtrees and LUNs, then a hardware
 * container with enclosures, disks, fans and power supplies. Each child copies the key pairs of
 * its ancestors through SetHostKeys so it can be tied to the objects that host it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;

using log4net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ManagementPacks;
using Microsoft.EnterpriseManagement.Monitoring;

using GaldaLor.OM.Library;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Library.Generated.NetworkDevice;
using GaldaLor.OM.Library.ZAPI;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;

using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Cf;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.Lun;
using GaldaLor.Ontapi.Filer.Lun73;
using GaldaLor.Ontapi.Filer.Qtree;
using GaldaLor.Ontapi.Filer.Ses73;
using GaldaLor.Ontapi.Filer.SystemApi;
using GaldaLor.Ontapi.Filer.Vfiler;
using GaldaLor.Ontapi.Filer.Volume;

namespace GaldaLor.OM.Server.Discovery {
	/// <summary>
	/// Holds no state besides the logger and constants, so every call works only from its arguments
	/// and what it fetches.
	/// </summary>
	public static class ControllerDiscovery {

		/// <summary>
		/// The logger is named after the declaring type, found through reflection on the current
		/// method.
		/// </summary>
		static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Prefix for building paths. Volume "vol1" becomes "/vol/vol1", and qtree "q1" in it
		/// becomes "/vol/vol1/q1".
		/// </summary>
		private const string VOLPATH = "/vol/";
		/// <summary>
		/// These four values are compared with the ONTAPI version reported by the controller. Major
		/// 1 with minor 5 or lower stops deep discovery. Major 2 or higher, or major 1 with minor 9
		/// or higher, selects the 7.3 LUN list. Versions 1.6 to 1.8 continue with the older LUN
		/// calls.
		/// </summary>
		private const int ONTAP73MajorNumber1 = 1;
		private const int ONTAP73MajorNumber2 = 2;
		private const int ONTAP73MinorNumber1 = 5;
		private const int ONTAP73MinorNumber2 = 9;

		/// <summary>
		/// Copies name, community string and address from the device and formats the display name
		/// from the name. The two checks run only after every property is assigned, so they see the
		/// final values. Either failed check throws MonitoringException with the device's Name in
		/// the message.
		/// </summary>
		public static Controller ShallowDiscovery(MicrosoftSystemCenterNetworkDevice networkDevice, ManagementGroup managementGroup) {

			Controller controllerObject = new Controller(managementGroup);
			// The IP address is the controller's key, and later children reuse it as their
			// controller id.
			controllerObject.SetKeyIpAddress(networkDevice.MC_IPAddress);

			controllerObject.MC_Name = networkDevice.MC_Name;
			controllerObject.MC_SnmpCommunity = networkDevice.MC_CommunityString;
			controllerObject.MC_SupportURL = BrandResourceManager.GetSupportURL();
			controllerObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.controllerArg, networkDevice.MC_Name);

			// make sure nothing is empty
			if (controllerObject.CheckKeyValuesSet() == false) {
				throw new MonitoringException(String.Format(DiscoveryLibraryResources.controllerKeysNotSet, networkDevice.Name));
			}
			if (controllerObject.CheckDisplayNameSet() == false) {
				throw new MonitoringException(String.Format(DiscoveryLibraryResources.controllerDisplayNameSet, networkDevice.Name));
			}

			return controllerObject;
		}
		/// <summary>
		/// Wraps the monitoring object in a MicrosoftSystemCenterNetworkDevice and delegates to the
		/// overload above, so both share the same checks.
		/// </summary>
		public static Controller ShallowDiscovery(MonitoringObject galdalorNetworkDevice, ManagementGroup managementGroup) {

			MicrosoftSystemCenterNetworkDevice networkDevice = new MicrosoftSystemCenterNetworkDevice(galdalorNetworkDevice, managementGroup);
			return ShallowDiscovery(networkDevice, managementGroup);
		}
		/// <summary>
		/// Same delegation as the overload above, for a CustomMonitoringObject source.
		/// </summary>
		public static Controller ShallowDiscovery(CustomMonitoringObject galdalorNetworkDevice, ManagementGroup managementGroup) {

			MicrosoftSystemCenterNetworkDevice networkDevice = new MicrosoftSystemCenterNetworkDevice(galdalorNetworkDevice, managementGroup);
			return ShallowDiscovery(networkDevice, managementGroup);
		}

		/// <summary>
		/// Every object is added to the list before its children, so parents always precede the
		/// objects whose keys they supply. Failed key or display-name checks throw
		/// ArgumentException. Errors raised by the API calls below are not caught here and reach
		/// the caller.
		/// </summary>
		public static IList<CustomMonitoringObject> DeepDiscovery(
			CustomMonitoringObject controllerObject,
			ManagementGroup managementGroup,
			string managementServerName		) {

			// Collects every discovered object in discovery order. It is the single result of the
			// method, including on the early returns.
			IList<CustomMonitoringObject> discoveryList = new List<CustomMonitoringObject>();

			// Rebuilds a typed Controller from the stored object. The properties filled in below
			// are set on this wrapper.
			Controller networkDevice = new Controller(controllerObject, managementGroup);

			// make sure nothing is empty
			if (networkDevice.CheckKeyValuesSet() == false) {
				throw new ArgumentException(
					String.Format(DiscoveryLibraryResources.controllerKeysNotSet, controllerObject.Name));
			}
			if (networkDevice.CheckDisplayNameSet() == false) {
				throw new ArgumentException(
					string.Format(DiscoveryLibraryResources.controllerDisplayNameSet, controllerObject.Name));
			}

			// used to pass it along to the child objects so we don't have to fetch it for each one
			string controller = networkDevice.MC_Name;

			// Tick count in milliseconds, used only for the timing log at the end.
			int startTime = Environment.TickCount;

			// Credentials are loaded from the management group on every call, then looked up by
			// the controller's IP address.
			CredentialsManager credentialsManager = new CredentialsManager();
			credentialsManager.LoadCredentials(managementGroup);

			// get the filerview credentials
			FilerCreds credentialsFilerview = credentialsManager.GetCredentialsByAddress(networkDevice.MC_IpAddress);

			// check if the credentials are empty, that stops us
			if (credentialsFilerview.IsFilerNameAndUserIdNotEmpty() == false) {
				// With empty credentials the controller alone is returned. It stays discovered,
				// but without the hardware and storage properties set below.
				log.Warn(string.Format(DiscoveryLibraryResources.logInvalidCreds, networkDevice.MC_IpAddress));
				discoveryList.Add(networkDevice);
				return discoveryList;
			}

			// connect to it and discover all the things
			NaFiler filer = ZAPIUtilsClass.GetFilerConnection(networkDevice.MC_IpAddress, credentialsFilerview);
			if (filer == null) {
				log.Warn(string.Format(
					DiscoveryLibraryResources.logFailControllerConnection, networkDevice.MC_IpAddress));
				discoveryList.Add(networkDevice);
				return discoveryList;
			}

			// All six queries run before the version check below, so they are also made on
			// controllers that are then skipped.
			SystemInfo systemInfo = ZAPIUtilsClass.GetSystemInfo(filer);
			SystemGetVendorInfoResult vendorInfo = ZAPIUtilsClass.GetSystemVendorInfo(filer);
			string version = ZAPIUtils.PrettyOntapVersion(ZAPIUtils.GetSystemVersion(filer));
			CfStatusResult cfStatus = ZAPIUtilsClass.GetCfStatus(filer);
			SystemGetOntapiVersionResult ontapi = ZAPIUtilsClass.GetSystemOntapiVersion(filer);
			VfilerInfo[] vfilers = ZAPIUtilsClass.GetVfilerList(filer);

			// For example, ONTAPI 1.5 stops here and 1.6 continues. The passed-in object is
			// returned as is, without the properties set below.
			if (ontapi.MajorVersion == ONTAP73MajorNumber1 && ontapi.MinorVersion <= ONTAP73MinorNumber1) {
				log.Warn(string.Format(DiscoveryLibraryResources.logOldDataONTAPVersion, networkDevice.MC_IpAddress));
				discoveryList.Add(controllerObject);
				return discoveryList;
			}

			// set the properties of the controller
			networkDevice.MC_SystemModel = systemInfo.SystemModel;
			// Serial, vendor and partner name come from the system info call. Support contacts
			// come from the separate vendor info call.
			networkDevice.MC_SerialNumber = systemInfo.SystemSerialNumber;
			networkDevice.MC_Vendor = systemInfo.VendorId;
			networkDevice.MC_Version = version;
			networkDevice.MC_PartnerName = systemInfo.PartnerSystemName;
			networkDevice.MC_CustomerSupportName = vendorInfo.CustomerSupportName;
			networkDevice.MC_CustomerSupportContact = vendorInfo.CustomerSupportContact;
			// A null cluster status counts as not clustered. The value is stored as the strings
			// "True" or "False".
			networkDevice.MC_Clustered = (cfStatus != null && cfStatus.IsEnabled == true) ?
				Boolean.TrueString : Boolean.FalseString;
			networkDevice.MC_FilerViewURL = "http://" + networkDevice.MC_IpAddress + "/na_admin";

			// own object pushes, this one is trivial, just needs its key value pairs
			log.Debug("Adding controller object: " + networkDevice.MC_IpAddress);
			// The controller goes in first, ahead of every child that copies its key pairs.
			discoveryList.Add(networkDevice);

			// send the discovery notification as an autosupport message
			ZAPIUtilsClass.EmsAutosupportLog(
				filer,
				Assembly.GetExecutingAssembly().GetName().Version.ToString(),
				false,
				"ApplianceWatch",
				managementServerName,
				"DataONTAP MP discovery rule",
				100,
				"ApplianceWatch",
				6);

			// check if using ONTAP 7.3, if we are use the new 7.3 LUN list operation
			bool is73ZAPI = false;
			// For example, 1.9 sets the flag, 1.8 does not, and 2.0 does. The same flag later
			// picks the LUN list type and allows shelf environment queries.
			if (ontapi.MajorVersion >= ONTAP73MajorNumber2 ||
				(ontapi.MajorVersion == ONTAP73MajorNumber1 && ontapi.MinorVersion >= ONTAP73MinorNumber2)) {
				is73ZAPI = true;
			}

			// only discover vfilers if they are present
			bool hasVfilers = vfilers.Length > 0;
			// The container and its vfilers are created only when the list is non-empty.
			// hasVfilers also gates the owner lookups for volumes and qtrees.
			if (hasVfilers == true) {
				ControllerVfilers vfilersObject = new ControllerVfilers(managementGroup);
				// The container takes the controller's key pairs as host keys and the controller
				// IP as its own key.
				vfilersObject.SetHostKeys(networkDevice.KeyValuePairs);
				vfilersObject.SetKeyControllerId(networkDevice.MC_IpAddress);
				vfilersObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.vfilersArg, networkDevice.MC_Name);

				if (log.IsDebugEnabled) {
					log.Debug("Adding vfilers object");
				}
				discoveryList.Add(vfilersObject);

				foreach (VfilerInfo vfilerInfo in vfilers) {
					// create and fill in a vfiler object
					ControllerVfiler vfilerObject = new ControllerVfiler(managementGroup);
					vfilerObject.SetHostKeys(networkDevice.KeyValuePairs);
					// A vfiler takes key pairs from both the controller and the container, so it
					// is hosted under the container.
					vfilerObject.SetHostKeys(vfilersObject.KeyValuePairs);
					// Each vfiler is keyed by its UUID, so vfilers with equal names still stay
					// distinct.
					vfilerObject.SetKeyUuid(vfilerInfo.Uuid);
					vfilerObject.MC_Name = vfilerInfo.Name;
					vfilerObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.vfilerArg, vfilerInfo.Name);

					if (log.IsDebugEnabled) {
						log.Debug("Adding vfiler object: " + vfilerInfo.Name);
					}
					discoveryList.Add(vfilerObject);
				}
			}

			// get all the aggregates, luns and volumes
			AggrInfo[] aggregateList = ZAPIUtilsClass.GetAggregateList(filer);
			// Aggregates and volumes are fetched once here and matched to each other by name
			// below.
			VolumeInfo[] volumeList = ZAPIUtilsClass.GetVolumeList(filer);
			// Declared as Object[] because the two LUN calls return different LunInfo types. The
			// loops below cast it back using the same is73ZAPI flag.
			Object[] luns = null;
			if (is73ZAPI == true) {
				luns = ZAPIUtilsClass.GetLUNList73(filer);
			}
			else {
				luns = ZAPIUtilsClass.GetLUNList(filer);
			}

			// create and fill in the storage object
			ControllerStorage storageObject = new ControllerStorage(managementGroup);
			storageObject.SetHostKeys(networkDevice.KeyValuePairs);
			storageObject.SetKeyControllerId(networkDevice.MC_IpAddress);
			// The counts cover the full lists, whether or not each item is later matched into the
			// tree.
			storageObject.MC_AggrCount = aggregateList.Length;
			storageObject.MC_VolCount = volumeList.Length;
			storageObject.MC_LunCount = luns.Length;
			storageObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.storageArg, networkDevice.MC_Name);

			if (log.IsDebugEnabled) {
				log.Debug("Adding storage object");
			}
			discoveryList.Add(storageObject);

			// Each aggregate costs one extra API call for its options. Its volumes, qtrees and
			// LUNs are emitted inside this loop, right after it.
			foreach (AggrInfo aggregateInfo in aggregateList) {

				// options hold the raid type of the aggregate
				AggrOptionInfo[] aggregateOptions = ZAPIUtilsClass.GetAggregateOptionsList(filer, aggregateInfo);

				// create and fill in an aggregate object
				ControllerStorageAggregate aggregateObject = new ControllerStorageAggregate(managementGroup);
				aggregateObject.SetHostKeys(networkDevice.KeyValuePairs);
				// The aggregate is hosted by the storage container, which is hosted by the
				// controller.
				aggregateObject.SetHostKeys(storageObject.KeyValuePairs);
				aggregateObject.SetKeyUuid(aggregateInfo.Uuid);

				aggregateObject.MC_Name = aggregateInfo.Name;
				aggregateObject.MC_TotalSize = SCOMUtilsClass.GetFriendlyCapacity(aggregateInfo.SizeTotal);
				aggregateObject.MC_DiskCount = (int)aggregateInfo.DiskCount;
				aggregateObject.MC_DisplayName = String.Format(
					DiscoveryLibraryResources.aggregateArg, controller + ":" + aggregateInfo.Name);
				aggregateObject.MC_Controller = controller;

				String blockType = aggregateInfo.BlockType;
				// An empty or null block type is stored as "32_bit".
				if (string.IsNullOrEmpty(blockType)) {
					blockType = "32_bit";
				}

				List<AggrOptionInfo> theList = new List<AggrOptionInfo>(aggregateOptions);

				aggregateObject.MC_BlockType = blockType;
				// take the raid type from the aggregate options
				foreach (AggrOptionInfo option in theList) {
					// The first option named exactly "raidtype" supplies the RAID type. If no
					// option has that name, MC_RaidType is not assigned.
					if (option.Name.Equals("raidtype")) {
						aggregateObject.MC_RaidType = option.Value;
						break;
					}
				}

				if (log.IsDebugEnabled) {
					log.Debug("Adding aggr object: " + aggregateInfo.Name);
				}
				discoveryList.Add(aggregateObject);

				// The whole volume list is scanned once per aggregate. A volume is emitted only
				// under the aggregate whose name equals its ContainingAggregate.
				foreach (VolumeInfo volume in volumeList) {
					if (aggregateInfo.Name.Equals(volume.ContainingAggregate)) {
						// Path of the volume, for example "/vol/vol1". It is used for vfiler
						// ownership, for LUN prefix tests and as the qtree of volume-level LUNs.
						string volumePath = VOLPATH + volume.Name;

						// create and fill in a volume object
						ControllerStorageVolume volumeObject = new ControllerStorageVolume(managementGroup);
						// A volume copies keys from the aggregate, the storage container and the
						// controller.
						volumeObject.SetHostKeys(aggregateObject.KeyValuePairs);
						volumeObject.SetHostKeys(storageObject.KeyValuePairs);
						volumeObject.SetHostKeys(networkDevice.KeyValuePairs);
						volumeObject.SetKeyUuid(volume.Uuid);

						volumeObject.MC_Name = volume.Name;
						volumeObject.MC_Aggregate = volume.ContainingAggregate;
						volumeObject.MC_TotalSize = SCOMUtilsClass.GetFriendlyCapacity(volume.SizeTotal);
						volumeObject.MC_DisplayName = String.Format(
							DiscoveryLibraryResources.volumeArg, controller + ":" + volumePath);
						volumeObject.MC_Controller = controller;
						// With no dedup info the flag is "False". Otherwise it is "True" only when
						// State equals "enabled" exactly, case included.
						if (null != volume.Sis) {
							volumeObject.MC_DeduplicationEnabled =
								("enabled".Equals(volume.Sis.State)).ToString();
						}
						else {
							volumeObject.MC_DeduplicationEnabled = bool.FalseString;
						}

						// default owning vfiler is vfiler0
						if (hasVfilers == true) {
							// Defaults to "vfiler0". The first vfiler with a vfstore path equal to
							// the volume path takes ownership. "/vol/vol1" matches volume vol1,
							// but "/vol/vol1/q" does not.
							volumeObject.MC_OwningVfiler = "vfiler0";
							bool volumeOwnerFound = false;
							foreach (VfilerInfo vfilerInfo in vfilers) {
								foreach (VfstoreInfo vfstoreInfo in vfilerInfo.Vfstores) {
									if (vfstoreInfo.Path.Equals(volumePath) == true) {
										volumeObject.MC_OwningVfiler = vfilerInfo.Name;
										volumeOwnerFound = true;
										break;
									}
								}
								// Leaves the outer vfiler loop once the inner loop has found the
								// owner, so the first matching vfiler wins.
								if (volumeOwnerFound == true) {
									break;
								}
							}
						}

						if (log.IsDebugEnabled) {
							log.Debug("Adding volume object: " + volumePath);
						}
						discoveryList.Add(volumeObject);

						// get all the qtrees for this volume
						QtreeInfo[] qtreeList = ZAPIUtilsClass.GetQTreeList(filer, volume);

						// The default qtree has id 0 or null and stands for the volume itself, so
						// it gets no object of its own.
						foreach (QtreeInfo qtreeinfo in qtreeList) {
							// ignore the default qtree (/vol/volX) since that is the same as the volume
							if (qtreeinfo.Id != null && qtreeinfo.Id != 0) {
								// only qtrees that are not default all have an id

								// full path of the qtree, like /vol/volX/qtree
								string qtreePath = VOLPATH + qtreeinfo.Volume + "/" + qtreeinfo.Qtree;

								// A qtree copies keys from aggregate, volume, storage container
								// and controller, and is keyed by its id.
								ControllerStorageQTree qtreeObject = new ControllerStorageQTree(managementGroup);
								qtreeObject.SetHostKeys(aggregateObject.KeyValuePairs);
								qtreeObject.SetHostKeys(volumeObject.KeyValuePairs);
								qtreeObject.SetHostKeys(storageObject.KeyValuePairs);
								qtreeObject.SetHostKeys(networkDevice.KeyValuePairs);
								qtreeObject.SetKeyId((int)qtreeinfo.Id);

								// Joins the volume UUID and the qtree id. Volume UUID "u" with
								// qtree id 3 gives "u_3".
								qtreeObject.MC_QtreeUID = volume.Uuid + "_" + qtreeinfo.Id;
								qtreeObject.MC_Qtree = qtreeinfo.Qtree;
								qtreeObject.MC_Volume = qtreeinfo.Volume;
								qtreeObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.qtreeArg, controller + ":" + qtreePath);
								qtreeObject.MC_Controller = controller;
								qtreeObject.MC_SecurityStyle = qtreeinfo.SecurityStyle;

								// default owning vfiler is vfiler0
								if (hasVfilers == true) {
									// Uses the same first-match search as for volumes, but on the
									// qtree path. A qtree with no vfstore of its own keeps
									// "vfiler0", even if its volume belongs to another vfiler.
									qtreeObject.MC_OwningVfiler = "vfiler0";
									bool qtreeOwnerFound = false;
									foreach (VfilerInfo vfilerInfo in vfilers) {
										foreach (VfstoreInfo vfstoreInfo in vfilerInfo.Vfstores) {
											if (vfstoreInfo.Path.Equals(qtreePath) == true) {
												qtreeObject.MC_OwningVfiler = vfilerInfo.Name;
												qtreeOwnerFound = true;
												break;
											}
										}
										if (qtreeOwnerFound == true) {
											break;
										}
									}
								}

								if (log.IsDebugEnabled) {
									log.Debug("Adding qtree object: " + qtreePath);
								}
								discoveryList.Add(qtreeObject);
							}
						}

						// get all the luns for the volume and pull off the ones that are in the default qtree
						if (is73ZAPI == true) {
							// The list was fetched by GetLUNList73 under the same flag, so the
							// cast matches that type.
							GaldaLor.Ontapi.Filer.Lun73.LunInfo[] luns73 = luns as GaldaLor.Ontapi.Filer.Lun73.LunInfo[];
							foreach (GaldaLor.Ontapi.Filer.Lun73.LunInfo lunInfo in luns73) {
								// This is a prefix test on the path including the trailing "/", so
								// volumePath "/vol/vol1" does not match LUNs in "/vol/vol10". Every
								// LUN in the full list is tested again for each volume.
								if (lunInfo.Path.StartsWith(volumePath + "/")) {
									// LUN is in the volume, check the user created qtrees for it

									// default qtree is volumePath, since we didn't find a match in a user qtree

									// check all qtrees for the lun
									bool foundLun = false;
									// Both values are overwritten for each user qtree that is
									// tested. They are read only when a match sets foundLun, so
									// they then belong to the matching qtree.
									string currentQtreePath = "";
									
									long foundQtreeId = -1;
									foreach (QtreeInfo qtreeinfo in qtreeList) {
										// only user created qtrees
										if (qtreeinfo.Id != null && qtreeinfo.Id != 0) {
											currentQtreePath = VOLPATH + qtreeinfo.Volume + "/" + qtreeinfo.Qtree;
											foundQtreeId = (long)qtreeinfo.Id;
											// The first user qtree whose path is a prefix of the
											// LUN path wins, and the order is the order of
											// qtreeList. This is a prefix test including the
											// trailing "/", so qtree "/vol/v/q" does not match a
											// LUN under "/vol/v/q2".
											if (lunInfo.Path.StartsWith(currentQtreePath + "/") == true) {
												foundLun = true;
												break;
											}
										}
									}

									// A LUN inside a user qtree becomes a qtree LUN. A LUN
									// directly in the volume becomes a volume LUN below.
									if (foundLun == true) {
										ControllerStorageQTree qtreeObject = new ControllerStorageQTree(managementGroup);
										// This qtree object only supplies key pairs for the LUN's
										// host keys. It is never added to the list, and only its
										// id key is set.
										qtreeObject.SetKeyId((int)foundQtreeId);

										ControllerStorageQTreeLUN lunObject = new ControllerStorageQTreeLUN(managementGroup);
										lunObject.SetHostKeys(qtreeObject.KeyValuePairs);
										lunObject.SetHostKeys(volumeObject.KeyValuePairs);
										lunObject.SetHostKeys(aggregateObject.KeyValuePairs);
										lunObject.SetHostKeys(storageObject.KeyValuePairs);
										lunObject.SetHostKeys(networkDevice.KeyValuePairs);

										lunObject.MC_Qtree = currentQtreePath;
										lunObject.SetKeyUuid(lunInfo.Uuid);
										lunObject.MC_Path = lunInfo.Path;
										lunObject.MC_TotalSize = SCOMUtilsClass.GetFriendlyCapacity(lunInfo.Size);
										// A null ReadOnly is stored as "False". Otherwise the
										// value's own string form is used.
										lunObject.MC_ReadOnly = (lunInfo.ReadOnly == null) ? Boolean.FalseString : lunInfo.ReadOnly.ToString();
										lunObject.MC_SerialNumber = lunInfo.SerialNumber;
										lunObject.MC_SpaceReservationEnabled = lunInfo.IsSpaceReservationEnabled.ToString();
										// On this path the serial, space reservation and device id
										// come straight from the 7.3 LUN record, with no extra
										// calls.
										lunObject.MC_DeviceID = lunInfo.DeviceId.ToString();
										lunObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.lunArg, controller + ":" + lunInfo.Path);
										lunObject.MC_Controller = controller;
										lunObject.MC_Type = lunInfo.MultiprotocolType;

										if (log.IsDebugEnabled) {
											log.Debug("Adding LUN object: " + lunInfo.Path);
										}
										discoveryList.Add(lunObject);
									}
									else {
										// the qtree portion of the path for this LUN is the volume
										// like /vol/volX
										ControllerStorageVolumeLUN lunObject = new ControllerStorageVolumeLUN(managementGroup);
										// A LUN outside every user qtree records the volume path
										// as its qtree, for example "/vol/vol1".
										lunObject.MC_Qtree = volumePath;

										// A volume LUN has no qtree host keys, only those of the
										// volume, aggregate, storage container and controller.
										lunObject.SetHostKeys(volumeObject.KeyValuePairs);
										lunObject.SetHostKeys(aggregateObject.KeyValuePairs);
										lunObject.SetHostKeys(storageObject.KeyValuePairs);
										lunObject.SetHostKeys(networkDevice.KeyValuePairs);
										lunObject.SetKeyUuid(lunInfo.Uuid);
										lunObject.MC_Path = lunInfo.Path;
										lunObject.MC_TotalSize = SCOMUtilsClass.GetFriendlyCapacity(lunInfo.Size);
										lunObject.MC_ReadOnly = (lunInfo.ReadOnly == null) ? "false" : lunInfo.ReadOnly.ToString();
										lunObject.MC_SerialNumber = lunInfo.SerialNumber;
										lunObject.MC_SpaceReservationEnabled = lunInfo.IsSpaceReservationEnabled.ToString();
										lunObject.MC_DeviceID = lunInfo.DeviceId.ToString();
										lunObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.lunArg, controller + ":" + lunInfo.Path);
										lunObject.MC_Controller = controller;
										lunObject.MC_Type = lunInfo.MultiprotocolType;

										if (log.IsDebugEnabled) {
											log.Debug("Adding LUN object: " + lunInfo.Path);
										}
										discoveryList.Add(lunObject);
									}
								}
							}
						}
						else {
							// Older LUN records are used when is73ZAPI is false. Serial, space
							// reservation and device id then need extra API calls per LUN.
							GaldaLor.Ontapi.Filer.Lun.LunInfo[] luns7 = luns as GaldaLor.Ontapi.Filer.Lun.LunInfo[];
							foreach (GaldaLor.Ontapi.Filer.Lun.LunInfo lunInfo in luns7) {
								// Same prefix test as in the 7.3 branch. "/vol/vol1/" keeps LUNs
								// of "/vol/vol10" out.
								if (lunInfo.Path.StartsWith(volumePath + "/")) {
									// LUN is in the volume, check the user created qtrees for it

									// default qtree is volumePath, since we didn't find a match in a user qtree

									// check all qtrees for the lun
									bool foundLun = false;
									string currentQtreePath = "";

									long foundQtreeId = -1;
									foreach (QtreeInfo qtreeinfo in qtreeList) {
										// only user created qtrees
										if (qtreeinfo.Id != null && qtreeinfo.Id != 0) {
											currentQtreePath = VOLPATH + qtreeinfo.Volume + "/" + qtreeinfo.Qtree;
											foundQtreeId = (long)qtreeinfo.Id;
											// The first user qtree whose path plus "/" is a prefix
											// of the LUN path wins, in the order of qtreeList.
											if (lunInfo.Path.StartsWith(currentQtreePath + "/") == true) {
												foundLun = true;
												break;
											}
										}
									}

									if (foundLun == true) {
										// LUN is in a qtree
										ControllerStorageQTree qtreeObject = new ControllerStorageQTree(managementGroup);
										// As in the 7.3 branch, this object only provides the
										// qtree key for the LUN and is not emitted.
										qtreeObject.SetKeyId((int)foundQtreeId);

										ControllerStorageQTreeLUN lunObject = new ControllerStorageQTreeLUN(managementGroup);
										lunObject.SetHostKeys(qtreeObject.KeyValuePairs);
										lunObject.SetHostKeys(volumeObject.KeyValuePairs);
										lunObject.SetHostKeys(aggregateObject.KeyValuePairs);
										lunObject.SetHostKeys(storageObject.KeyValuePairs);
										lunObject.SetHostKeys(networkDevice.KeyValuePairs);

										lunObject.MC_Qtree = currentQtreePath;
										lunObject.SetKeyUuid(lunInfo.Uuid);
										lunObject.MC_Path = lunInfo.Path;
										// The size is cast to decimal? to fit the capacity
										// formatter's parameter.
										lunObject.MC_TotalSize = SCOMUtilsClass.GetFriendlyCapacity( (decimal?)lunInfo.Size);
										lunObject.MC_ReadOnly = (lunInfo.ReadOnly == null) ? "false" : lunInfo.ReadOnly.ToString();
										// These three calls each query the filer again for this
										// one LUN.
										lunObject.MC_SerialNumber = ZAPIUtilsClass.GetLUNSerialNumber(filer, lunInfo);
										lunObject.MC_SpaceReservationEnabled = ZAPIUtilsClass.GetLUNSpaceReservationEnabled(filer, lunInfo).ToString();
										lunObject.MC_DeviceID = ZAPIUtilsClass.GetLUNAttribute(filer, lunInfo, "dev_id");
										lunObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.lunArg, controller + ":" + lunInfo.Path);
										lunObject.MC_Controller = controller;
										lunObject.MC_Type = lunInfo.MultiprotocolType;

										if (log.IsDebugEnabled) {
											log.Debug("Adding LUN object: " + lunInfo.Path);
										}
										discoveryList.Add(lunObject);
									}
									else {
										// the qtree portion of the path for this LUN is the volume
										// like /vol/volX
										ControllerStorageVolumeLUN lunObject = new ControllerStorageVolumeLUN(managementGroup);
										// The volume path stands in as the qtree for a LUN that
										// sits directly in the volume.
										lunObject.MC_Qtree = volumePath;

										lunObject.SetHostKeys(volumeObject.KeyValuePairs);
										lunObject.SetHostKeys(aggregateObject.KeyValuePairs);
										lunObject.SetHostKeys(storageObject.KeyValuePairs);
										lunObject.SetHostKeys(networkDevice.KeyValuePairs);
										lunObject.SetKeyUuid(lunInfo.Uuid);
										lunObject.MC_Path = lunInfo.Path;
										lunObject.MC_TotalSize = SCOMUtilsClass.GetFriendlyCapacity((decimal?)lunInfo.Size);
										lunObject.MC_ReadOnly = (lunInfo.ReadOnly == null) ? bool.FalseString : lunInfo.ReadOnly.ToString();
										// The same per-LUN calls as in the qtree branch, for
										// volume-level LUNs.
										lunObject.MC_SerialNumber = ZAPIUtilsClass.GetLUNSerialNumber(filer, lunInfo);
										lunObject.MC_SpaceReservationEnabled = ZAPIUtilsClass.GetLUNSpaceReservationEnabled(filer, lunInfo).ToString();
										lunObject.MC_DeviceID = ZAPIUtilsClass.GetLUNAttribute(filer, lunInfo, "dev_id");
										lunObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.lunArg, controller + ":" + lunInfo.Path);
										lunObject.MC_Controller = controller;
										lunObject.MC_Type = lunInfo.MultiprotocolType;

										if (log.IsDebugEnabled) {
											log.Debug("Adding LUN object: " + lunInfo.Path);
										}
										discoveryList.Add(lunObject);
									}
								}
							}
						}
					}
				}
			}

			// all disks/shelves/hardware
			Regex regex = new Regex("(?<channel>[^\\.]+)\\.(?<id_lun>.*)", RegexOptions.IgnoreCase);

			// The regex above splits a disk name at its first dot. "ab.12" gives channel "ab" and
			// id_lun "12". A name without a dot gives no match, and one with a dot gives exactly
			// one, since ".*" takes the rest.
			DiskDetailInfo[] disks = ZAPIUtilsClass.GetDiskList(filer);
			ShelfInfo[] shelves = ZAPIUtilsClass.GetShelfList(filer);

			// The hardware container counts every shelf and disk returned, including partner
			// shelves that are skipped below.
			ControllerHardware hardware = new ControllerHardware(managementGroup);
			hardware.SetHostKeys(networkDevice.KeyValuePairs);
			hardware.MC_ControllerId = networkDevice.MC_IpAddress;
			hardware.MC_EnclosureCount = shelves.Length;
			hardware.MC_DiskCount = disks.Length;
			hardware.MC_DisplayName = String.Format(DiscoveryLibraryResources.hardwareArg, networkDevice.MC_Name);

			if (log.IsDebugEnabled) {
				log.Debug("Adding hardware object");
			}
			discoveryList.Add(hardware);

			// map off all the channel name/shelf id's so we can map a disk channel name back to a SES UID
			Dictionary<string, string> shelfMap = new Dictionary<string, string>();
			// Maps "channel.shelfId" to the shelf UID, so channel "ab" and shelf id 3 give key
			// "ab.shelf3". Partner shelves (names starting with "PARTNER", any case) and shelves
			// with a null id stay out. For a duplicate key the first shelf wins.
			foreach (ShelfInfo shelf in shelves) {
				if (string.IsNullOrEmpty(shelf.ShelfName) == false &&
					shelf.ShelfName.StartsWith("PARTNER", true, null) == true) {
					// ignore partner shelves
					continue;
				}

				if (shelf.ShelfId != null) {
					string keyString = shelf.ChannelName + ".shelf" + shelf.ShelfId;
					// ignore duplicate shelf id's on the same channel
					if (shelfMap.ContainsKey(keyString) == false) {
						shelfMap.Add(keyString, shelf.ShelfUid);
					}
				}
			}

			// Second pass over the same shelves, this time emitting objects. Partner shelves are
			// skipped by the same test as in the map.
			foreach (ShelfInfo shelf in shelves) {
				// ignore partner shelves
				if (string.IsNullOrEmpty(shelf.ShelfName) == false &&
					shelf.ShelfName.StartsWith("PARTNER", true, null) == true) {
					continue;
				}

				ControllerHardwareEnclosure enclosure = new ControllerHardwareEnclosure(managementGroup);
				enclosure.SetHostKeys(hardware.KeyValuePairs);
				enclosure.SetHostKeys(networkDevice.KeyValuePairs);
				enclosure.SetKeyShelfUID(shelf.ShelfUid);
				enclosure.MC_ShelfType = shelf.ShelfType;
				enclosure.MC_ShelfName = shelf.ShelfName;
				// A null shelf id becomes an empty string here. Such a shelf is absent from
				// shelfMap, so no disk resolves to it through its own key.
				enclosure.MC_ShelfID = shelf.ShelfId.ToString();
				enclosure.MC_ChannelName = shelf.ChannelName;
				enclosure.MC_BayCount = shelf.BayCount.ToString();
				enclosure.MC_DisplayName = String.Format(DiscoveryLibraryResources.enclosureArg, shelf.ShelfName);

				if (log.IsDebugEnabled) {
					log.Debug("Adding enclosure object: " + shelf.ShelfName);
				}
				discoveryList.Add(enclosure);

				// Each enclosure gets one disks container, even when no disk ends up matched to
				// it.
				ControllerHardwareEnclosureDisks disksObject = new ControllerHardwareEnclosureDisks(managementGroup);
				disksObject.SetHostKeys(enclosure.KeyValuePairs);
				disksObject.SetHostKeys(hardware.KeyValuePairs);
				disksObject.SetHostKeys(networkDevice.KeyValuePairs);
				disksObject.SetKeyShelfUID(enclosure.MC_ShelfUID);
				disksObject.MC_DisplayName = DiscoveryLibraryResources.disks;

				if (log.IsDebugEnabled) {
					log.Debug("Adding disks object");
				}
				discoveryList.Add(disksObject);

				// Every disk is tested against every shelf. A disk is emitted only under the shelf
				// whose UID its channel-and-shelf key resolves to.
				foreach (DiskDetailInfo disk in disks) {
					MatchCollection matches = regex.Matches(disk.Name);
					MatchCollection matches2 = regex.Matches(disk.SecondaryName);
					// A disk is skipped only when neither its name nor its secondary name parses.
					// One parsable name is enough to try the lookup.
					if (matches.Count != 1 && matches2.Count != 1) {
						log.DebugFormat("Cannot parse disk name {0}", disk.Name);
						continue;
					}

					// get the shelf UID for this disk from the piece of the disk name that is the channel
					bool found = false;
					string channelShelfString = "";
					// The primary name is tried first. With name "ab.12" and Shelf "3" the key is
					// "ab.shelf3". The secondary name is tried only when the primary key is
					// missing from the map.
					if (matches.Count == 1) {
						string channelName1 = matches[0].Groups["channel"].Value;
						if (string.IsNullOrEmpty(channelName1) == false) {
							channelShelfString = channelName1 + ".shelf" + disk.Shelf;
							if (shelfMap.ContainsKey(channelShelfString) == true) {
								found = true;
							}
						}
					}
					if (found == false && matches2.Count == 1) {
						string channelName2 = matches2[0].Groups["channel"].Value;
						if (string.IsNullOrEmpty(channelName2) == false) {
							channelShelfString = channelName2 + ".shelf" + disk.Shelf;
							if (shelfMap.ContainsKey(channelShelfString) == true) {
								found = true;
							}
						}
					}

					if (found == false) {
						log.DebugFormat("Cannot find shelf for disk {0}", disk.Name);
						continue;
					}

					// The key is known to be in the map here. The disk is skipped when its UID is
					// empty or belongs to a different shelf than the current one.
					string currentShelfUid = shelfMap[channelShelfString];
					if (string.IsNullOrEmpty(currentShelfUid) == true || currentShelfUid.Equals(shelf.ShelfUid) == false) {
						continue;
					}

					ControllerHardwareEnclosureDisk diskObject = new ControllerHardwareEnclosureDisk(managementGroup);
					diskObject.SetHostKeys(disksObject.KeyValuePairs);
					diskObject.SetHostKeys(enclosure.KeyValuePairs);
					diskObject.SetHostKeys(hardware.KeyValuePairs);
					diskObject.SetHostKeys(networkDevice.KeyValuePairs);
					diskObject.MC_DiskUID = disk.DiskUid;
					diskObject.MC_Name = disk.Name;
					diskObject.MC_Bay = disk.Bay;
					diskObject.MC_Type = disk.DiskType;
					diskObject.MC_TotalSize = SCOMUtilsClass.GetFriendlyCapacity(disk.PhysicalSpace);
					diskObject.MC_SerialNumber = disk.SerialNumber;
					diskObject.MC_Shelf = disk.Shelf;
					diskObject.MC_Aggregate = disk.Aggregate;
					diskObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.diskArg, disk.Name);
					// Flags come from substrings of the RAID state. A state containing "spare"
					// marks a spare, one containing "partner" marks a partner-owned disk.
					diskObject.MC_Spare = disk.RaidState.Contains("spare");
					diskObject.MC_PartnerOwned = disk.RaidState.Contains("partner");

					if (log.IsDebugEnabled) {
						log.Debug("Adding disk object: " + disk.Name);
					}
					discoveryList.Add(diskObject);
				}

				// fans and PS in it
				ShelfEnvironChannelInfo[] channels = new ShelfEnvironChannelInfo[0];
				if (is73ZAPI && string.IsNullOrEmpty(shelf.ChannelName) == false && shelf.ShelfId != null) {
					// uses the new SES code, where you need to use both filer and channel name
					channels = ZAPIUtilsClass.GetShelfEnvironmentList(filer, shelf.ChannelName, null);
				}

				ShelfEnvironShelfInfo correctShelf = null;
				// The first channel with the same name and a shelf with an equal non-null id is
				// used. Ids are compared as long values.
				foreach (ShelfEnvironChannelInfo channel in channels) {
					// shelf channel must match
					if (channel.ChannelName.Equals(shelf.ChannelName) == true) {
						foreach (ShelfEnvironShelfInfo currentShelf in channel.ShelfEnvironShelfList) {
							// if currentShelf matches the currently discovered shelf
							if (currentShelf.ShelfId != null && shelf.ShelfId != null && (long)currentShelf.ShelfId == (long)shelf.ShelfId) {
								// shelf id must match and be not null (some cluster member shelves return null
								correctShelf = currentShelf;
								break;
							}
						}
					}
					if (correctShelf != null) {
						break;
					}
				}

				// only discover if we found a matching shelf, since some shelves dont have shelf ids
				if (correctShelf != null) {
					// The fans container is created only when the shelf reports cooling elements.
					// Elements with a null number are skipped.
					if (correctShelf.CoolingElementList.Length > 0) {
						ControllerHardwareEnclosureFans fansObject = new ControllerHardwareEnclosureFans(managementGroup);
						fansObject.SetHostKeys(enclosure.KeyValuePairs);
						fansObject.SetHostKeys(hardware.KeyValuePairs);
						fansObject.SetHostKeys(networkDevice.KeyValuePairs);
						fansObject.SetKeyShelfUID(enclosure.MC_ShelfUID);
						fansObject.MC_DisplayName = DiscoveryLibraryResources.fans;

						if (log.IsDebugEnabled) {
							log.Debug("Adding fans object");
						}
						discoveryList.Add(fansObject);

						foreach (CoolingElementInfo fan in correctShelf.CoolingElementList) {
							if (fan.CoolingElementNumber != null) {
								ControllerHardwareEnclosureFan fanObject = new ControllerHardwareEnclosureFan(managementGroup);
								fanObject.SetHostKeys(fansObject.KeyValuePairs);
								fanObject.SetHostKeys(enclosure.KeyValuePairs);
								fanObject.SetHostKeys(hardware.KeyValuePairs);
								fanObject.SetHostKeys(networkDevice.KeyValuePairs);
								// Fan key is the shelf UID and element number joined by "_", so
								// shelf "S" and fan 2 give "S_2".
								fanObject.SetKeyFanUID(shelf.ShelfUid + "_" + fan.CoolingElementNumber);
								fanObject.MC_FanID = (int)fan.CoolingElementNumber;
								fanObject.MC_DisplayName = String.Format(DiscoveryLibraryResources.fanArg, fan.CoolingElementNumber);

								if (log.IsDebugEnabled) {
									log.Debug("Adding fan object");
								}
								discoveryList.Add(fanObject);
							}
						}
					}

					// Power supplies follow the same pattern as fans: one container when the list
					// is non-empty, and one child per element with a number.
					if (correctShelf.PowerSupplyList.Length > 0) {
						ControllerHardwareEnclosurePowerSupplies psObject = new ControllerHardwareEnclosurePowerSupplies(managementGroup);
						psObject.SetHostKeys(enclosure.KeyValuePairs);
						psObject.SetHostKeys(hardware.KeyValuePairs);
						psObject.SetHostKeys(networkDevice.KeyValuePairs);
						psObject.SetKeyShelfUID(enclosure.MC_ShelfUID);
						psObject.MC_DisplayName = DiscoveryLibraryResources.powerSupplies;

						if (log.IsDebugEnabled) {
							log.Debug("Adding power supplies object");
						}
						discoveryList.Add(psObject);

						foreach (PowerSupplyInfo ps in correctShelf.PowerSupplyList) {
							if (ps.PowerSupplyElementNumber != null) {
								ControllerHardwareEnclosurePowerSupply psObject2 = new ControllerHardwareEnclosurePowerSupply(managementGroup);
								psObject2.SetHostKeys(psObject.KeyValuePairs);
								psObject2.SetHostKeys(enclosure.KeyValuePairs);
								psObject2.SetHostKeys(hardware.KeyValuePairs);
								psObject2.SetHostKeys(networkDevice.KeyValuePairs);
								// Keyed like fans: shelf UID "S" and element 1 give "S_1".
								psObject2.SetKeyPowerSupplyUID(shelf.ShelfUid + "_" + ps.PowerSupplyElementNumber);
								psObject2.MC_PowerSupplyID = (int)ps.PowerSupplyElementNumber;
								psObject2.MC_SerialNumber = ps.PowerSupplySerialNo;
								psObject2.MC_DisplayName = String.Format(DiscoveryLibraryResources.powerSupplyArg, ps.PowerSupplyElementNumber);

								if (log.IsDebugEnabled) {
									log.Debug("Adding power supply object");
								}
								discoveryList.Add(psObject2);
							}
						}
					}
				}
			}

			// Elapsed milliseconds are divided by 1000 with integer division, so 2500 ms is logged
			// as 2 seconds.
			int endTime = Environment.TickCount;

			// report some stats about how long this took
			log.InfoFormat("DataONTAP discovery: time to discover = {0} seconds", (endTime - startTime) / 1000);

			// Returns the full flat list. The caller relies on the key pairs copied into each
			// object to rebuild the hierarchy.
			return discoveryList;
		}
	}
}
