// The product's provisioning engine (ScProvisioningServiceManager), missing from the first
// commit: the storage side goes through ScOntapiHelper (LUN create/destroy, igroup, map/unmap);
// the host side (disk rescan, partition, format, mount point, volume GUID) through diskpart
// and WMI on the local Windows host.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Provisions storage as ordered storage and host steps. The storage-side calls go through
    /// ScOntapiHelper on a connected NaFiler, and the host-side steps run diskpart scripts and WMI
    /// queries. Host disks are matched to LUNs by comparing the LUN serial number with
    /// Win32_DiskDrive.SerialNumber. Each failure goes through ScExceptionHandler.ProcessScError,
    /// and the checks rely on that call throwing instead of returning.
    /// </summary>
    public class ScProvisioningServiceManager
    {
        public ScProvisioningServiceManager()
        {
        }

        /// <summary>
        /// Creates the LUN (OS type hyper_v), maps it to the server's igroup, then brings the disk
        /// up on the host: partition, NTFS format, mount point.
        /// </summary>
        public ScCreateStorageResponse CreateStorage(ScCreateStorageRequest request)
        {
            LogManager.Log("ScProvisioningServiceManager::CreateStorage-Enter");
            ScCreateStorageResponse response = new ScCreateStorageResponse();
            // The request check relies on ProcessScError throwing, so no line below runs with a
            // null request, LunPath or LunSize.
            if (request == null || request.LunPath == null || request.LunSize == null)
                ScExceptionHandler.ProcessScError("Invalid Input: The create storage request is invalid.");

            NaFiler filer = ScOntapiHelper.ConnectToFiler(request.LunPath.FilerName);
            long actualSize;
            LogManager.NotifyEvent("Creating LUN " + request.LunPath.LunPath + " on storage system " + request.LunPath.FilerName + "...");
            // actualSize is the size the storage system reports for the created LUN, which may
            // differ from the requested LunSize; it is written into the response after the host
            // steps.
            if (!ScOntapiHelper.CreateLUN(filer, request.LunPath, request.LunSize, out actualSize, request.bSpaceReserved))
                ScExceptionHandler.ProcessScError("Failed to create the LUN " + request.LunPath.LunPath + " on storage system " + request.LunPath.FilerName + ".");
            // The try covers mapping and the host steps, including the ProcessScError raised when
            // mapping fails. The catch raises the error again under a "Create storage failed"
            // message, with the inner message kept below it.
            try
            {
                LogManager.NotifyEvent("Mapping LUN to host " + request.Server + "...");
                if (!ScOntapiHelper.MapLun(filer, request.Server, request.LunPath, request.InitiatorList))
                    ScExceptionHandler.ProcessScError("Failed to map the LUN " + request.LunPath.LunPath + " to host " + request.Server + ": no initiator group for the host.");
                // format is true because a newly created LUN has no partition, so ConnectHostDisk
                // creates a partition and formats it.
                response.Lun = ConnectHostDisk(filer, request.Server, request.LunPath, request.MountPoint, true);
                // This comes after ConnectHostDisk because ConnectHostDisk builds a new ScLun,
                // which would discard a size set earlier.
                response.Lun.LunSize = actualSize;
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("Create storage failed for " + request.LunPath.FilerName + ":" + request.LunPath.LunPath + ".", ex);
            }
            LogManager.Log("ScProvisioningServiceManager::CreateStorage-Exit");
            return response;
        }

        /// <summary>
        /// Maps an existing LUN to the server and mounts its volume.
        /// </summary>
        public ScConnectStorageResponse ConnectStorage(ScConnectStorageRequest request)
        {
            ScConnectStorageResponse response = new ScConnectStorageResponse();
            if (request == null || request.LunPath == null)
                ScExceptionHandler.ProcessScError("Invalid Input: The connect storage request is invalid.");
            NaFiler filer = ScOntapiHelper.ConnectToFiler(request.LunPath.FilerName);
            LogManager.NotifyEvent("Mapping LUN to host " + request.Server + "...");
            if (!ScOntapiHelper.MapLun(filer, request.Server, request.LunPath, request.InitiatorList))
                ScExceptionHandler.ProcessScError("Failed to map the LUN " + request.LunPath.LunPath + " to host " + request.Server + ".");
            try
            {
                // format is false, so ConnectHostDisk keeps the existing data and selects
                // partition 1 instead of creating and formatting one.
                response.Lun = ConnectHostDisk(filer, request.Server, request.LunPath, request.MountPoint, false);
                // No LUN is created here, so the size is read back from the storage system.
                response.Lun.LunSize = ScOntapiHelper.GetLunSize(filer, request.Server, request.LunPath);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("Connect storage failed for " + request.LunPath.FilerName + ":" + request.LunPath.LunPath + ".", ex);
            }
            return response;
        }

        /// <summary>
        /// Dismounts the volume on the host, then unmaps the LUN from the server's igroups.
        /// </summary>
        public ScDisconnectStorageResponse DisconnectStorage(ScDisconnectStorageRequest request)
        {
            ScDisconnectStorageResponse response = new ScDisconnectStorageResponse();
            if (request == null || request.LunPath == null)
                ScExceptionHandler.ProcessScError("Invalid Input: The disconnect storage request is invalid.");
            response.Lun = Disconnect(ScOntapiHelper.ConnectToFiler(request.LunPath.FilerName), request.Server, request.LunPath, request.MountPoint);
            return response;
        }

        /// <summary>
        /// Disconnects the LUN and destroys it on the storage system.
        /// </summary>
        public ScDeleteStorageResponse DeleteStorage(ScDeleteStorageRequest request)
        {
            ScDeleteStorageResponse response = new ScDeleteStorageResponse();
            if (request == null || request.LunPath == null)
                ScExceptionHandler.ProcessScError("Invalid Input: The delete storage request is invalid.");
            NaFiler filer = ScOntapiHelper.ConnectToFiler(request.LunPath.FilerName);
            // The LUN is dismounted and unmapped before it is destroyed. If the unmap fails,
            // Disconnect throws and the destroy step is never reached.
            response.Lun = Disconnect(filer, request.Server, request.LunPath, request.MountPoint);
            LogManager.NotifyEvent("Destroying LUN " + request.LunPath.LunPath + "...");
            if (!ScOntapiHelper.DestroyLun(filer, request.Server, request.LunPath, request.Force))
                ScExceptionHandler.ProcessScError("Failed to destroy the LUN " + request.LunPath.LunPath + " on storage system " + request.LunPath.FilerName + ".");
            return response;
        }

        /// <summary>
        /// The host-side removal is best effort, and its errors are only reported as progress
        /// messages. The unmap always runs afterwards, and a failed unmap throws. The returned
        /// ScLun carries only the path and the mount point that were passed in.
        /// </summary>
        private ScLun Disconnect(NaFiler filer, string server, ScLunPath lunPath, string mountPoint)
        {
            ScLun lun = new ScLun(lunPath);
            lun.MountPoint = mountPoint;
            try
            {
                LogManager.NotifyEvent("Removing the disk from host " + server + "...");
                // A result of -1 means the disk is not visible on the host, so no diskpart script
                // runs and only the unmap follows.
                int diskIndex = FindHostDisk(server, ScOntapiHelper.GetLunSerialNumber(filer, ScOntapiHelper.GetLunPath(lunPath)));
                if (diskIndex >= 0)
                {
                    // With mountPoint "E:\mnt\" and disk 3, the script is: select
                    // volume="E:\mnt\", remove all dismount noerr, select disk 3, offline disk
                    // noerr. With no mount point, only the last two commands run.
                    string script = string.IsNullOrEmpty(mountPoint) ? string.Empty
                        : "select volume=\"" + mountPoint + "\"\nremove all dismount noerr\n";
                    // RunDiskPart rejects a remote server by throwing. The catch below absorbs
                    // that, so a remote disconnect still unmaps the LUN.
                    RunDiskPart(server, script + "select disk " + diskIndex + "\noffline disk noerr\n");
                }
            }
            catch (Exception ex)
            {
                // A disk the host can't show needs no dismount: the LUN is still unmapped.
                LogManager.NotifyEvent("Could not remove the disk of " + lunPath.LunPath + " from host " + server + ": " + ex.Message);
            }
            LogManager.NotifyEvent("Unmapping LUN from host " + server + "...");
            if (!ScOntapiHelper.UnmapLun(filer, server, lunPath))
                ScExceptionHandler.ProcessScError("Failed to unmap the LUN " + lunPath.LunPath + " from host " + server + ".");
            return lun;
        }

        #region host side

        /// <summary>
        /// Rescans the host's disks, finds the LUN's disk by its serial number, brings it online
        /// (partitioned and formatted when new) and gives its volume the mount point, or a free
        /// drive letter when none is asked.
        /// </summary>
        private ScLun ConnectHostDisk(NaFiler filer, string server, ScLunPath lunPath, string mountPoint, bool format)
        {
            ScLun lun = new ScLun(lunPath);
            LogManager.NotifyEvent("Rescanning disks on host " + server + "...");
            // The rescan comes first so that a LUN that was just mapped shows up in
            // Win32_DiskDrive before its serial number is searched for.
            RunDiskPart(server, "rescan\n");
            string serial = ScOntapiHelper.GetLunSerialNumber(filer, ScOntapiHelper.GetLunPath(lunPath));
            int diskIndex = FindHostDisk(server, serial);
            if (diskIndex < 0)
                ScExceptionHandler.ProcessScError("The disk of LUN " + lunPath.LunPath + " (serial " + serial + ") does not appear on host " + server + ".");

            StringBuilder script = new StringBuilder();
            script.AppendLine("select disk " + diskIndex);
            // noerr lets the script continue if the disk is already online or not read-only. The
            // later commands still need the disk selected.
            script.AppendLine("online disk noerr");
            script.AppendLine("attributes disk clear readonly noerr");
            if (format)
            {
                script.AppendLine("create partition primary");
                script.AppendLine("format fs=ntfs quick");
            }
            else
            {
                script.AppendLine("select partition 1");
            }
            script.AppendLine(string.IsNullOrEmpty(mountPoint) ? "assign" : "assign mount=\"" + mountPoint + "\"");
            LogManager.NotifyEvent("Preparing the disk on host " + server + "...");
            RunDiskPart(server, script.ToString());

            if (string.IsNullOrEmpty(mountPoint))
                mountPoint = ScDiscoveryService.GetDriveLetter(UtilityHelper.GetScope(server, @"root\cimv2"), @"\\.\PHYSICALDRIVE" + diskIndex) + "\\";
            lun.MountPoint = mountPoint;
            // A volume GUID path such as \\?\Volume{...}\ is 49 characters plus a terminating
            // null, so 64 characters are enough. The length is passed in characters.
            StringBuilder volumeName = new StringBuilder(64);
            if (!GetVolumeNameForVolumeMountPoint(mountPoint, volumeName, (uint)volumeName.Capacity))
                ScExceptionHandler.ProcessScError("Cannot read the volume GUID of mount point " + mountPoint + ".");
            lun.VolumeGUID = volumeName.ToString();
            return lun;
        }

        /// <summary>
        /// CharSet.Unicode binds to the wide-character entry point. The call returns false on
        /// failure, and the error code is kept for Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetVolumeNameForVolumeMountPoint(string mountPoint, StringBuilder volumeName, uint length);

        /// <summary>
        /// Index of the local disk whose serial number is the LUN's, or -1.
        /// </summary>
        private static int FindHostDisk(string server, string serial)
        {
            // An empty serial returns -1 without a query, so it can never match a disk whose
            // serial number is blank.
            if (string.IsNullOrEmpty(serial))
                return -1;
            // The searcher has no scope, so it queries the local machine's default WMI namespace.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Index, SerialNumber FROM Win32_DiskDrive"))
            {
                foreach (ManagementObject disk in searcher.Get())
                {
                    string diskSerial = disk["SerialNumber"] as string;
                    // Both sides are trimmed because serial strings can carry padding spaces. The
                    // first matching disk wins.
                    if (diskSerial != null && diskSerial.Trim() == serial.Trim())
                        return Convert.ToInt32(disk["Index"]);
                }
            }
            return -1;
        }

        /// <summary>
        /// Runs a diskpart script on the host; diskpart works on the local machine only.
        /// </summary>
        private static void RunDiskPart(string server, string script)
        {
            if (!UtilityHelper.IsServerLocal(server))
                ScExceptionHandler.ProcessScError("Disk operations on remote host " + server + " are not supported; run the command on that host.");
            // The script goes into a temporary file because diskpart reads a script file given
            // with /s. The finally block deletes the file even when ProcessScError throws.
            string scriptFile = Path.GetTempFileName();
            try
            {
                File.WriteAllText(scriptFile, script);
                ProcessStartInfo info = new ProcessStartInfo("diskpart.exe", "/s \"" + scriptFile + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.CreateNoWindow = true;
                using (Process process = Process.Start(info))
                {
                    // Standard output is read to the end before WaitForExit. Waiting first could
                    // block forever once diskpart fills the redirected output pipe.
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    LogManager.Log("diskpart: " + output);
                    // A non-zero exit code is raised with diskpart's output, which names the
                    // command that failed. Commands marked noerr do not stop the script.
                    if (process.ExitCode != 0)
                        ScExceptionHandler.ProcessScError("diskpart failed (" + process.ExitCode + "): " + output);
                }
            }
            finally
            {
                File.Delete(scriptFile);
            }
        }

        #endregion
    }
}
