/*
 * Builds, for a COM caller, a list of Hyper-V virtual machines that use disks returned by a WMI
 * disk query. GetDiskInfo opens the virtualization and cimv2 WMI namespaces, then calls
 * GetGaldaLorDiskInfo to fill galdaLorPaths with one FilerInfo per such disk, each carrying its
 * SCSI-reported LUN details and its volume and drive paths. It then walks each VM's resource
 * settings. Virtual hard disk files are matched to that list by path prefix, and pass-through
 * disks by disk name. Matches become nested Hashtables, and only VMs with at least one match are
 * returned.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using log4net;
using GaldaLor.OM.Server.Utility;

namespace GaldaLor.OM.Server.Discovery
{
	/// <summary>
	/// Summary description for GaldaLorDiskDiscovery.
	/// </summary>
	[GuidAttribute("60018EFC-C03F-4e90-9250-CA571C204380")]
	[ComVisible(true)]
	public class DiskDiscoveryClass : IGaldaLorDiskDiscovery
	{
		public DiskDiscoveryClass()
		{
			LoggerUtilsClass.InitializeLog4Net("");
		}
		/// <summary>
		/// Logger named after this class, shared by all instances.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Both scopes are set again at the start of each GetDiskInfo call, and win32Scope must be
		/// set before GetGaldaLorDiskInfo runs.
		/// </summary>
		private ManagementScope hypervScope;
		private ManagementScope win32Scope;

		private ManagementObjectCollection galdaLorDisks = null;
		/// <summary>
		/// Filled by GetGaldaLorDiskInfo. The getFilerInfoFor lookups iterate this list, so they
		/// fail while it is still null.
		/// </summary>
		private List<FilerInfo> galdaLorPaths = null;

		/// <summary>
		/// Returns an array of Hashtables, one per matching VM, with the keys VmGuid, VmName,
		/// VmFqdn and VmDisks. VmDisks is itself an array of Hashtables with the same nine keys for
		/// both disk kinds. The disk list is rebuilt on every call.
		/// </summary>
		public object[] GetDiskInfo() {

			ArrayList disksList = new ArrayList();

			// Setup wmi connections
			hypervScope = new ManagementScope(@"\\.\root\virtualization");
			// The disk list must be rebuilt after win32Scope is set and before any VM is matched,
			// because matching reads only galdaLorPaths.
			win32Scope = new ManagementScope(@"\\.\root\cimv2");

			// gather galdalor disk info
			GetGaldaLorDiskInfo();


			// Get computer system info
			string query = "SELECT * FROM Msvm_ComputerSystem";
			ManagementObjectCollection computerSystems = WmiUtilsClass.RunWmiQueryCollection(query, hypervScope);
			// Entries whose Description is not exactly the VM string are skipped without logging.
			foreach (ManagementObject computerSystem in computerSystems) {
				// check that the computer system is a vm
				if (computerSystem["Description"].ToString().Equals("Microsoft Virtual Machine")) {
					log.Debug("Finding disks for VM " + computerSystem["ElementName"]);

					bool hasGaldaLorDisks = false;

					// get vm settings
					ManagementObjectCollection vmSettings = computerSystem.GetRelated("Msvm_VirtualSystemSettingData");
					ManagementObject vmSettng = null;
					// If several setting objects are related, the last one enumerated is used.
					foreach (ManagementObject ms in vmSettings) {
						vmSettng = ms;
					}

					if (vmSettng == null) {
						log.Warn("No Msvm_VirtualSystemSettingData found for VM ");
					} else {

						// initialize disk list
						ArrayList galdaLorDiskList = new ArrayList();

						//get settings for the vm
						ManagementObjectCollection resourceAllocationSettings = vmSettng.GetRelated("Msvm_ResourceAllocationSettingData");

						foreach (ManagementObject resourceSetting in resourceAllocationSettings) {

							// check the resource sub type
							string resourceSubType = (string)resourceSetting["ResourceSubType"];
							log.Debug("Resource sub type: " + resourceSubType);

							if (!String.IsNullOrEmpty(resourceSubType)) {
								// check if VHD disk
								if (resourceSubType.Equals("Microsoft Virtual Hard Disk")) {
									// Only the first Connection entry is used as the VHD file
									// path.
									string[] connection = (string[])resourceSetting["Connection"];
									if (connection != null && connection.Length > 0) {

										// get info
										string vhdPath = connection[0];

										if (!String.IsNullOrEmpty(vhdPath)) {

											// This is a prefix match. For example, a FilerInfo
											// with DrivePath E:\ matches the path e:\vms\a.vhd,
											// because the drive comparison ignores case.
											FilerInfo filer = getFilerInfoForPath(vhdPath);
											if (filer != null) {
												hasGaldaLorDisks = true;

												// add to vm disk list
												Hashtable nad = new Hashtable();
												nad.Add("VmDiskResourceName", vhdPath);
												nad.Add("WinDrivePath", filer.DrivePath);
												nad.Add("ControllerName", filer.FilerName);
												nad.Add("WinDiskName", filer.Id);
												nad.Add("Igroup", filer.IGroup);
												nad.Add("ControllerAddress", filer.IpAddress);
												nad.Add("ControllerLunPath", filer.Path);
												nad.Add("ControllerVolumeName", filer.Volume);
												nad.Add("WinVolume", filer.VolumePath);
												galdaLorDiskList.Add(nad);
												log.Debug("GaldaLor disk found for drive: " + filer.DrivePath);

											} else {
												log.Debug("No filer info found for VHD: " + vhdPath);
											}
										}
									}
								}


								//check if pass through disk
								if (resourceSubType.Equals("Microsoft Physical Disk Drive")) {
									// HostResource holds WMI object paths. The first is bound as a
									// ManagementObject, and its ElementName is compared with each
									// FilerInfo Id or with the text Disk followed by the Index,
									// for example Disk 2.
									string[] host = (string[])resourceSetting["HostResource"];
									if (host != null && host.Length > 0) {


										log.Debug("host resource: " + host[0]);

										// get host info from reference
										ManagementObject hostRefObject = new ManagementObject(host[0]);
										if (hostRefObject != null) {

											// Failures while reading the host object or looking up
											// the disk are logged and skipped, so the scan goes on
											// with the next resource.
											try {
												// get filer info
												FilerInfo filer = getFilerInfoForDisk((string)hostRefObject["ElementName"]);
												if (filer != null) {
													hasGaldaLorDisks = true;

													// add disk info to container
													Hashtable disk = new Hashtable();
													disk.Add("VmDiskResourceName", (string)hostRefObject["ElementName"]);
													disk.Add("WinDrivePath", filer.DrivePath);
													disk.Add("ControllerName", filer.FilerName);
													disk.Add("WinDiskName", filer.Id);
													disk.Add("Igroup", filer.IGroup);
													disk.Add("ControllerAddress", filer.IpAddress);
													disk.Add("ControllerLunPath", filer.Path);
													disk.Add("ControllerVolumeName", filer.Volume);
													disk.Add("WinVolume", filer.VolumePath);
													galdaLorDiskList.Add(disk);
													log.Debug("GaldaLor disk found");

												} else {
													log.Warn("No filer info found for drive: " + (string)hostRefObject["ElementName"]);
												}
											} catch (Exception ex) {
												log.Error("Failed to get filer info", ex);
											}
										}
									}
								}


							}
						}

						// check if we found galdalor disks
						if (hasGaldaLorDisks) {
							// VmGuid comes from the computer system's Name property and VmName
							// from its ElementName.
							Hashtable vm = new Hashtable();
							vm.Add("VmGuid", (string)computerSystem["Name"]);
							vm.Add("VmName", (string)computerSystem["ElementName"]);
							vm.Add("VmFqdn", "fqdn");
							vm.Add("VmDisks", galdaLorDiskList.ToArray());

							disksList.Add(vm);

						} else {
							log.Debug("No GaldaLor disks found");
						}
					}
				}
			}


			return disksList.ToArray();
		}

		/// <summary>
		/// Runs the disk query in win32Scope and creates one FilerInfo per result from its DeviceId
		/// and Index. LUN details come from an SCSI pass-through on that DeviceId, and a null
		/// LunInfo leaves the filer fields empty. Any earlier list is replaced.
		/// </summary>
		private void GetGaldaLorDiskInfo() {


			galdaLorDisks = WmiUtilsClass.RunWmiQueryCollection(WmiUtilsClass.Queries.GetGaldaLorDisks, win32Scope);

			galdaLorPaths = new List<FilerInfo>();

			foreach (ManagementObject disk in galdaLorDisks) {
				string id = (string)disk["DeviceId"];
				string index = disk["Index"].ToString();

				galdaLorPaths.Add((new FilerInfo(id, index, MPCOut.scsiGetLunInfo(id))));
			}

			if (log.IsDebugEnabled) {
				foreach (FilerInfo f in galdaLorPaths) {
					log.Debug(f.ToString());
				}
			}
		}

		/// <summary>
		/// Returns the first FilerInfo whose Id equals diskInfo or whose Index gives the text Disk
		/// N, for example Disk 3 for Index 3. Returns null if none matches.
		/// </summary>
		private FilerInfo getFilerInfoForDisk(string diskInfo) {
			foreach (FilerInfo filerInfo in galdaLorPaths) {
				if (diskInfo.Equals(filerInfo.Id) || diskInfo.Equals(String.Format("Disk {0}", filerInfo.Index))) {
					return filerInfo;
				}
			}
			return null;
		}

		private bool isGaldaLorPath(string vmpath) {
			return getFilerInfoForPath(vmpath) != null;
		}

		/// <summary>
		/// Tests each FilerInfo in order and returns the first whose DrivePath or VolumePath is a
		/// prefix of vmpath. The drive test ignores case; the volume test does not. Entries with
		/// empty paths, or with paths longer than vmpath, are passed over.
		/// </summary>
		private FilerInfo getFilerInfoForPath(string vmpath) {
			foreach (FilerInfo filerInfo in galdaLorPaths) {
				string drivePath = filerInfo.DrivePath;
				string volumePath = filerInfo.VolumePath;

				string driveTest = String.Empty;
				string volumeTest = String.Empty;

				if ((!String.IsNullOrEmpty(drivePath)) && vmpath.Length >= drivePath.Length) {

					driveTest = vmpath.Substring(0, drivePath.Length);
					if (driveTest.ToLower().Equals(drivePath.ToLower())) {
						return filerInfo;
					}
				}
				if ((!String.IsNullOrEmpty(volumePath)) && vmpath.Length >= volumePath.Length) {
					volumeTest = vmpath.Substring(0, volumePath.Length);
					if (volumeTest.Equals(volumePath)) {
						return filerInfo;
					}
				}
			}
			return null;
		}
	}
}
