// The product's discovery service (ScDiscoveryService): the
// disks of a host (WMI: Win32_DiskDrive, partitions, drive letters, Win32_Volume) matched by
// serial number to the LUNs of the storage systems in StorageSystems.xml.
using System;
using System.Collections.Generic;
using System.Management;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Lun73;

namespace GaldaLor.SystemCenter
{
    public class ScDiscoveryService : ScServiceProvider, IScDiscoveryService
    {
        public ScDiscoveryService()
        {
        }

        /// <summary>
        /// One ScDisk per disk of the target host that is a LUN of a known storage system,
        /// narrowed to the mount point or LUN of request.scResourceID when one is given.
        /// </summary>
        public ScDiscoverResourceResponse DiscoverResources(ScDiscoverResourceRequest request)
        {
            LogManager.Log("ScDiscoveryService::DiscoverResources-Enter");
            List<ScDisk> result = new List<ScDisk>();
            try
            {
                // A null request or a missing target host passes an empty host name to
                // GetHostDisks.
                string host = (request == null || request.TargetHost == null) ? string.Empty : request.TargetHost.Name;
                List<ScDisk> hostDisks = GetHostDisks(host);
                // The LUN lists are read once per call and then matched against every disk.
                Dictionary<string, ScLunPath> lunsBySerial = GetControllerLuns();
                // A scResourceID that is not an ScDisk gives no filter, so every matched disk is
                // returned.
                ScDisk filter = request == null ? null : request.scResourceID as ScDisk;
                foreach (ScDisk disk in hostDisks)
                {
                    ScLunPath lunPath;
                    // Disks with no serial, or with no LUN of that serial, are dropped. Serials
                    // are trimmed on both sides and compared case-sensitively.
                    if (string.IsNullOrEmpty(disk.DiskSerialNumber) || !lunsBySerial.TryGetValue(disk.DiskSerialNumber.Trim(), out lunPath))
                        continue;
                    disk.Lun = new ScLun(lunPath);
                    disk.Lun.MountPoint = disk.MountPoint;
                    disk.Lun.VolumeGUID = disk.VolumeGUID;
                    // Mount points are compared ignoring case and trailing backslashes, so "e:"
                    // matches "E:\".
                    if (filter != null && !string.IsNullOrEmpty(filter.MountPoint)
                        && string.Compare(filter.MountPoint.TrimEnd('\\'), (disk.MountPoint ?? string.Empty).TrimEnd('\\'), true) != 0)
                        continue;
                    // The LUN filter applies only when no mount point is given. Paths are compared
                    // from the first ':' on, ignoring case, and filer names through IsHostTheSame;
                    // "f1:/vol/v1/lun0" compares as ":/vol/v1/lun0". A path with no ':' makes
                    // Substring throw, which ends the loop with the disks added so far.
                    if (filter != null && string.IsNullOrEmpty(filter.MountPoint) && filter.Lun != null
                        && !(string.Compare(filter.Lun.GetLunPath().Substring(filter.Lun.GetLunPath().IndexOf(':')), disk.Lun.GetLunPath().Substring(disk.Lun.GetLunPath().IndexOf(':')), true) == 0
                             && UtilityHelper.IsHostTheSame(filter.Lun.FilerName, disk.Lun.FilerName)))
                        continue;
                    result.Add(disk);
                }
            }
            catch (Exception ex)
            {
                // Disks added before the error are still returned in the response.
                SCDiscoveryEventGenerator.GenerateErrorEvent(null, "DiscoverResources", ex.Message);
                ScExceptionHandler.ProcessScError("An error occured while executing the ScDiscoveryService::DiscoverResources.", ex);
            }
            finally
            {
                LogManager.Log("ScDiscoveryService::DiscoverResources-Exit");
            }
            return new ScDiscoverResourceResponse(result);
        }

        /// <summary>
        /// LUN paths by serial number, over every storage system with stored credentials. A
        /// system that can't be reached gives a warning event and is skipped.
        /// </summary>
        private static Dictionary<string, ScLunPath> GetControllerLuns()
        {
            Dictionary<string, ScLunPath> luns = new Dictionary<string, ScLunPath>();
            StorageSystems systems = new StorageSystemsManager().GetStorageSystems(string.Empty);
            // With no stored storage systems the map is empty and no disk matches.
            if (systems == null || systems.storageSystems == null)
                return luns;
            foreach (StorageSystems.StorageSystem system in systems.storageSystems)
            {
                try
                {
                    LunListInfoResult lunList = new LunListInfo().Invoke(ScOntapiHelper.ConnectToFiler(system.SystemName));
                    if (lunList.Luns == null)
                        continue;
                    foreach (LunInfo lun in lunList.Luns)
                    {
                        // Keys are trimmed serials and values are "SystemName:Path". A serial seen
                        // on two systems keeps the later system's path.
                        if (!string.IsNullOrEmpty(lun.SerialNumber))
                            luns[lun.SerialNumber.Trim()] = new ScLunPath(system.SystemName + ":" + lun.Path);
                    }
                }
                catch (Exception ex)
                {
                    SCDiscoveryEventGenerator.GenerateWarningEvent(null, "DiscoverResources", "LUNs of storage system " + system.SystemName + " not read: " + ex.Message);
                }
            }
            return luns;
        }

        /// <summary>
        /// Disks of the host with serial number, SCSI address and, for each lettered partition,
        /// its drive root and volume GUID path.
        /// </summary>
        private static List<ScDisk> GetHostDisks(string host)
        {
            // Exceptions here are not caught locally; they reach the catch in DiscoverResources.
            ManagementScope scope = UtilityHelper.GetScope(host, @"root\cimv2");
            Dictionary<string, string> volumeGuids = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (ManagementObjectSearcher volumes = new ManagementObjectSearcher(scope, new ObjectQuery("SELECT DeviceID, DriveLetter FROM Win32_Volume")))
            {
                foreach (ManagementObject volume in volumes.Get())
                {
                    string letter = volume["DriveLetter"] as string;
                    // Volumes without a drive letter, such as folder mounts, are skipped, so a
                    // disk reachable only through a folder gets no mount point.
                    if (!string.IsNullOrEmpty(letter))
                        volumeGuids[letter] = volume["DeviceID"] as string;
                }
            }
            List<ScDisk> disks = new List<ScDisk>();
            using (ManagementObjectSearcher drives = new ManagementObjectSearcher(scope, new ObjectQuery(
                "SELECT DeviceID, SerialNumber, Size, SCSIPort, SCSIBus, SCSITargetId, SCSILogicalUnit FROM Win32_DiskDrive")))
            {
                foreach (ManagementObject drive in drives.Get())
                {
                    ScDisk disk = new ScDisk();
                    disk.DeviceID = drive["DeviceID"] as string;
                    disk.DiskSerialNumber = drive["SerialNumber"] as string;
                    // Missing WMI values become 0 instead of making the conversions throw.
                    disk.LunSize = new ScLunSize(Convert.ToInt64(drive["Size"] ?? 0L));
                    disk.SCSI = new SCSIAddress(Convert.ToUInt16(drive["SCSIPort"] ?? 0), Convert.ToUInt32(drive["SCSIBus"] ?? 0),
                        Convert.ToUInt16(drive["SCSITargetId"] ?? 0), Convert.ToUInt16(drive["SCSILogicalUnit"] ?? 0));
                    string letter = GetDriveLetter(scope, disk.DeviceID);
                    if (!string.IsNullOrEmpty(letter))
                    {
                        // A letter such as "E:" becomes the root "E:\"; a disk with no letter
                        // keeps the empty default mount point.
                        disk.MountPoint = letter + "\\";
                        string guid;
                        if (volumeGuids.TryGetValue(letter, out guid))
                            disk.VolumeGUID = guid;
                    }
                    disks.Add(disk);
                }
            }
            return disks;
        }

        internal static string GetDriveLetter(ManagementScope scope, string diskDeviceId)
        {
            // WQL string literals treat the backslash as an escape, so "\\.\PHYSICALDRIVE1" must
            // be sent as "\\\\.\\PHYSICALDRIVE1".
            string partitionsQuery = "ASSOCIATORS OF {Win32_DiskDrive.DeviceID='" + diskDeviceId.Replace("\\", "\\\\") + "'} WHERE AssocClass = Win32_DiskDriveToDiskPartition";
            using (ManagementObjectSearcher partitions = new ManagementObjectSearcher(scope, new ObjectQuery(partitionsQuery)))
            {
                foreach (ManagementObject partition in partitions.Get())
                {
                    using (ManagementObjectSearcher logicalDisks = new ManagementObjectSearcher(scope, new ObjectQuery("ASSOCIATORS OF {Win32_DiskPartition.DeviceID='"
                        + partition["DeviceID"] + "'} WHERE AssocClass = Win32_LogicalDiskToPartition")))
                    {
                        // Only the first logical disk of the first partition that has one is
                        // returned, so a disk with several lettered partitions reports a single
                        // letter.
                        foreach (ManagementObject logicalDisk in logicalDisks.Get())
                            return logicalDisk["DeviceID"] as string;
                    }
                }
            }
            // A disk with no lettered partition gives an empty string, never null.
            return string.Empty;
        }
    }
}
