// The product's host helpers (UtilityHelper): host identity,
// mount point checks, open files and the FC ports of a host. The WMI queries run on Windows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text.RegularExpressions;

namespace GaldaLor.SystemCenter
{
    public static class UtilityHelper
    {
        public static bool IsServerLocal(string server)
        {
            if (string.IsNullOrEmpty(server) || server == "." || string.Compare(server, "localhost", true) == 0)
                return true;
            string name = server.Split('.')[0];
            if (string.Compare(name, Environment.MachineName, true) == 0 || string.Compare(server, Dns.GetHostName(), true) == 0)
                return true;
            try
            {
                IPAddress[] local = Dns.GetHostAddresses(Dns.GetHostName());
                return Dns.GetHostAddresses(server).Any(ip => IPAddress.IsLoopback(ip) || local.Contains(ip));
            }
            catch (Exception ex)
            {
                LogManager.Log("UtilityHelper::IsServerLocal: " + ex.Message);
                return false;
            }
        }

        public static bool IsHostTheSame(string host1, string host2)
        {
            if (string.Compare(host1, host2, true) == 0)
                return true;
            if (IsServerLocal(host1) && IsServerLocal(host2))
                return true;
            return HostsHaveTheSameIPAddress(host1, host2);
        }

        public static bool HostsHaveTheSameIPAddress(string host1, string host2)
        {
            try
            {
                IPAddress[] addresses = Dns.GetHostAddresses(host2);
                return Dns.GetHostAddresses(host1).Any(ip => addresses.Contains(ip));
            }
            catch (Exception ex)
            {
                LogManager.Log("UtilityHelper::HostsHaveTheSameIPAddress: " + ex.Message);
                return false;
            }
        }

        internal static ManagementScope GetScope(string server, string nameSpace)
        {
            string host = IsServerLocal(server) ? "." : server;
            ManagementScope scope = new ManagementScope(@"\\" + host + @"\" + nameSpace);
            scope.Connect();
            return scope;
        }

        /// <summary>
        /// True when another volume is mounted in a folder of the drive (e.g. "E:\mnt\").
        /// </summary>
        public static bool IsLunMountedOnDrive(string server, string drive)
        {
            string root = drive.TrimEnd('\\', ':') + ":\\";
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(GetScope(server, @"root\cimv2"),
                new ObjectQuery("SELECT Name FROM Win32_Volume")))
            {
                foreach (ManagementObject volume in searcher.Get())
                {
                    string name = volume["Name"] as string;
                    if (name != null && name.Length > root.Length && name.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when a process of the local host runs or has loaded a file from the drive.
        /// </summary>
        public static bool IsAnyFileOpenOnDrive(string server, string drive)
        {
            string root = drive.TrimEnd('\\', ':') + ":\\";
            foreach (Process process in Process.GetProcesses())
            {
                try
                {
                    foreach (ProcessModule module in process.Modules)
                    {
                        if (module.FileName != null && module.FileName.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                            return true;
                    }
                }
                catch (Exception)
                {
                    // processes of other users or already gone
                }
            }
            return false;
        }

        /// <summary>
        /// Brings a mount point to the form "E:\" (drive) or "E:\folder\" (folder mount point);
        /// an empty one stays empty (a volume GUID path is used). On the local host a mount point
        /// to create must not be a drive in use or a folder that holds files.
        /// </summary>
        public static bool ValidateMountPointOK(string server, bool forCreate, ref string mountPoint, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (string.IsNullOrEmpty(mountPoint))
                return true;
            string mp = mountPoint.Trim();
            if (Regex.IsMatch(mp, @"^[A-Za-z](:\\?)?$"))
                mp = char.ToUpper(mp[0]) + ":\\";
            else if (Regex.IsMatch(mp, @"^[A-Za-z]:\\[^:*?""<>|]+$") || mp.StartsWith(@"\\?\Volume{", StringComparison.OrdinalIgnoreCase))
                mp = mp.EndsWith("\\") ? mp : mp + "\\";
            else
            {
                errorMessage = string.Format("Invalid mount point '{0}': a drive letter or a folder on a drive is expected.", mountPoint);
                return false;
            }
            if (forCreate && IsServerLocal(server) && Directory.Exists(mp))
            {
                if (mp.Length == 3)
                {
                    errorMessage = string.Format("Drive '{0}' is already in use.", mp);
                    return false;
                }
                if (Directory.EnumerateFileSystemEntries(mp).Any())
                {
                    errorMessage = string.Format("Mount point folder '{0}' is not empty.", mp);
                    return false;
                }
            }
            mountPoint = mp;
            return true;
        }

        /// <summary>
        /// World wide port names (hex, colon separated) of the host's FC HBA ports.
        /// </summary>
        public static List<string> GetFcHbaInfoFromRemoteHost(string server)
        {
            List<string> wwpns = new List<string>();
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(GetScope(server, @"root\WMI"),
                new ObjectQuery("SELECT Attributes FROM MSFC_FibrePortHBAAttributes")))
            {
                foreach (ManagementObject port in searcher.Get())
                {
                    ManagementBaseObject attributes = port["Attributes"] as ManagementBaseObject;
                    byte[] wwn = attributes == null ? null : attributes["PortWWN"] as byte[];
                    if (wwn != null)
                        wwpns.Add(string.Join(":", wwn.Select(b => b.ToString("x2")).ToArray()));
                }
            }
            return wwpns;
        }
    }
}
