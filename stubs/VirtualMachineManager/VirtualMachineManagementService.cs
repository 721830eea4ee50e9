// Stands in for the virtual-machine manager API (Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation):
// the manager server is a host that can't be had here, so this service works on an XML state file
// (servers, their hosts, templates with their disks and memory, VMs, disks waiting in job groups)
// named by the environment variable VMM_STATE. Every call reads the file; calls that change the
// manager (MoveVirtualHardDisk, CreateVirtualMachine) save it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using Microsoft.Hosting.VirtualMachineManagement.DataContracts;
using Microsoft.SystemCenter.VirtualMachineManager;
using Microsoft.VirtualManager.Remoting;

namespace Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation
{
    /// <summary>
    /// A connection to one virtual-machine manager server.
    /// </summary>
    public class VirtualMachineManagementService
    {
        /// <summary>Environment variable holding the path of the state file.</summary>
        public const string StateFileVariable = "VMM_STATE";

        // One lock for every instance: VM creation runs on several threads of one process.
        private static readonly object s_stateLock = new object();

        private readonly string m_strStatePath;
        private readonly string m_strServerName;

        /// <summary>
        /// Connects to the manager server named vmmHost. A server the state doesn't hold can't be
        /// reached: the constructor throws.
        /// </summary>
        public VirtualMachineManagementService(string vmmHost)
        {
            m_strStatePath = Environment.GetEnvironmentVariable(StateFileVariable);
            if (String.IsNullOrEmpty(m_strStatePath))
                throw new InvalidOperationException(String.Format("Unable to connect to the VMM server {0}: the environment variable {1} names no state file.", vmmHost, StateFileVariable));
            m_strServerName = vmmHost;
            lock (s_stateLock)
            {
                XmlDocument doc = Load();
                if (FindServer(doc) == null)
                    throw new InvalidOperationException(String.Format("Unable to connect to the VMM server {0}: the server is not reachable.", vmmHost));
            }
        }

        /// <summary>All templates in the server's library.</summary>
        public List<TemplateInfo> GetTemplates()
        {
            List<TemplateInfo> templates = new List<TemplateInfo>();
            lock (s_stateLock)
            {
                foreach (XmlElement el in Server().SelectNodes("Template"))
                {
                    TemplateInfo ti = new TemplateInfo();
                    ti.Name = el.GetAttribute("Name");
                    ti.Memory = ParseInt(el.GetAttribute("Memory"));
                    ti.VirtualHardDisks = new List<VirtualHardDisk>();
                    foreach (XmlElement disk in el.SelectNodes("VirtualHardDisk"))
                        ti.VirtualHardDisks.Add(ReadDrive(disk).VirtualHardDisk);
                    templates.Add(ti);
                }
            }
            return templates;
        }

        /// <summary>The disk drives of a template, in the template's order.</summary>
        public List<VirtualDiskDrive> GetVirtualDiskDrivesByTemplate(TemplateInfo template)
        {
            if (template == null)
                throw new ArgumentNullException("template");
            List<VirtualDiskDrive> drives = new List<VirtualDiskDrive>();
            lock (s_stateLock)
            {
                foreach (XmlElement disk in Template(Server(), template.Name).SelectNodes("VirtualHardDisk"))
                    drives.Add(ReadDrive(disk));
            }
            return drives;
        }

        /// <summary>The VMs on a host of this server.</summary>
        public List<VirtualMachineInfo> GetVirtualMachinesByHost(string hostName)
        {
            List<VirtualMachineInfo> vms = new List<VirtualMachineInfo>();
            lock (s_stateLock)
            {
                XmlElement server = Server();
                string host = Host(server, hostName).GetAttribute("Name");
                foreach (XmlElement el in server.SelectNodes("VirtualMachine"))
                {
                    if (SameName(el.GetAttribute("Host"), host))
                        vms.Add(ReadVM(el));
                }
            }
            return vms;
        }

        /// <summary>A host of this server, by name; an unknown host throws.</summary>
        public HostInfo GetHostByName(string hostName)
        {
            lock (s_stateLock)
            {
                HostInfo hi = new HostInfo();
                hi.Name = Host(Server(), hostName).GetAttribute("Name");
                return hi;
            }
        }

        /// <summary>
        /// Puts the disk file at path into the job group jobGroup, to be attached at the given bus
        /// position of the next VM created in that group.
        /// </summary>
        public void MoveVirtualHardDisk(VHDBusTypeInfo busType, byte bus, byte lun, string path, Guid jobGroup)
        {
            if (busType == VHDBusTypeInfo.Unknown)
                throw new ArgumentException("The bus type of the virtual disk drive is unknown.", "busType");
            if (String.IsNullOrEmpty(path))
                throw new ArgumentException("No virtual hard disk path is given.", "path");
            lock (s_stateLock)
            {
                XmlDocument doc = Load();
                XmlElement server = Server(doc);
                XmlElement group = server.SelectSingleNode(String.Format("JobGroup[@ID='{0}']", jobGroup)) as XmlElement;
                if (group == null)
                {
                    group = doc.CreateElement("JobGroup");
                    group.SetAttribute("ID", jobGroup.ToString());
                    server.AppendChild(group);
                }
                XmlElement disk = doc.CreateElement("VirtualHardDisk");
                disk.SetAttribute("ID", Guid.NewGuid().ToString());
                disk.SetAttribute("Name", FileName(path));
                disk.SetAttribute("Location", path);
                disk.SetAttribute("BusType", busType == VHDBusTypeInfo.IDE ? VHDBusType.IDE.ToString() : VHDBusType.SCSI.ToString());
                disk.SetAttribute("Bus", bus.ToString(CultureInfo.InvariantCulture));
                disk.SetAttribute("Lun", lun.ToString(CultureInfo.InvariantCulture));
                group.AppendChild(disk);
                doc.Save(m_strStatePath);
            }
        }

        /// <summary>
        /// Creates the VM vmName on host from template. Its disks are the ones moved into jobGroup,
        /// first in first out, as many as the template has; size and type come from the template's
        /// disk at the same position. The VM is running when startVM is set, else stopped.
        /// </summary>
        public VirtualMachineInfo CreateVirtualMachine(string vmName, TemplateInfo template, HostInfo host, Guid jobGroup, bool startVM)
        {
            if (String.IsNullOrEmpty(vmName))
                throw new ArgumentException("No virtual machine name is given.", "vmName");
            if (template == null)
                throw new ArgumentNullException("template");
            if (host == null)
                throw new ArgumentNullException("host");
            lock (s_stateLock)
            {
                XmlDocument doc = Load();
                XmlElement server = Server(doc);
                XmlElement templateEl = Template(server, template.Name);
                string hostName = Host(server, host.Name).GetAttribute("Name");
                XmlNodeList templateDisks = templateEl.SelectNodes("VirtualHardDisk");

                XmlElement group = server.SelectSingleNode(String.Format("JobGroup[@ID='{0}']", jobGroup)) as XmlElement;
                XmlNodeList pending = (group == null) ? null : group.SelectNodes("VirtualHardDisk");
                int available = (pending == null) ? 0 : pending.Count;
                if (available < templateDisks.Count)
                    throw new InvalidOperationException(String.Format("Cannot create the virtual machine {0}: the job group {1} holds {2} virtual hard disk(s), the template {3} has {4}.",
                        vmName, jobGroup, available, templateEl.GetAttribute("Name"), templateDisks.Count));

                XmlElement vm = doc.CreateElement("VirtualMachine");
                vm.SetAttribute("Name", vmName);
                vm.SetAttribute("Host", hostName);
                vm.SetAttribute("Template", templateEl.GetAttribute("Name"));
                vm.SetAttribute("Memory", templateEl.GetAttribute("Memory"));
                vm.SetAttribute("Status", startVM ? "Running" : "Stopped");
                for (int i = 0; i < templateDisks.Count; i++)
                {
                    XmlElement disk = (XmlElement)pending[i];
                    XmlElement source = (XmlElement)templateDisks[i];
                    group.RemoveChild(disk);
                    disk.SetAttribute("Size", source.GetAttribute("Size"));
                    disk.SetAttribute("VHDType", source.GetAttribute("VHDType"));
                    vm.AppendChild(disk);
                }
                if (group != null && !group.HasChildNodes)
                    server.RemoveChild(group);
                server.AppendChild(vm);
                doc.Save(m_strStatePath);
                return ReadVM(vm);
            }
        }

        private XmlDocument Load()
        {
            if (!File.Exists(m_strStatePath))
                throw new InvalidOperationException(String.Format("Unable to connect to the VMM server {0}: the state file {1} does not exist.", m_strServerName, m_strStatePath));
            XmlDocument doc = new XmlDocument();
            doc.Load(m_strStatePath);
            return doc;
        }

        private XmlElement FindServer(XmlDocument doc)
        {
            foreach (XmlElement el in doc.DocumentElement.SelectNodes("Server"))
            {
                if (SameName(el.GetAttribute("Name"), m_strServerName))
                    return el;
            }
            return null;
        }

        private XmlElement Server()
        {
            return Server(Load());
        }

        private XmlElement Server(XmlDocument doc)
        {
            XmlElement server = FindServer(doc);
            if (server == null)
                throw new InvalidOperationException(String.Format("The connection to the VMM server {0} was lost: the server is not reachable.", m_strServerName));
            return server;
        }

        private XmlElement Host(XmlElement server, string hostName)
        {
            foreach (XmlElement el in server.SelectNodes("Host"))
            {
                if (SameName(el.GetAttribute("Name"), hostName))
                    return el;
            }
            throw new ArgumentException(String.Format("The host {0} is not managed by the VMM server {1}.", hostName, m_strServerName));
        }

        private XmlElement Template(XmlElement server, string templateName)
        {
            foreach (XmlElement el in server.SelectNodes("Template"))
            {
                if (String.Equals(el.GetAttribute("Name"), templateName, StringComparison.OrdinalIgnoreCase))
                    return el;
            }
            throw new ArgumentException(String.Format("The template {0} is not in the library of the VMM server {1}.", templateName, m_strServerName));
        }

        private static VirtualMachineInfo ReadVM(XmlElement el)
        {
            VirtualMachineInfo vm = new VirtualMachineInfo();
            vm.Name = el.GetAttribute("Name");
            return vm;
        }

        private static VirtualDiskDrive ReadDrive(XmlElement el)
        {
            VirtualHardDisk vhd = new VirtualHardDisk();
            string id = el.GetAttribute("ID");
            vhd.ID = String.IsNullOrEmpty(id) ? Guid.Empty : new Guid(id);
            vhd.Location = el.GetAttribute("Location");
            vhd.Name = el.HasAttribute("Name") ? el.GetAttribute("Name") : FileName(vhd.Location);
            vhd.Size = String.IsNullOrEmpty(el.GetAttribute("Size")) ? 0 : Int64.Parse(el.GetAttribute("Size"), CultureInfo.InvariantCulture);
            if (!String.IsNullOrEmpty(el.GetAttribute("VHDType")))
                vhd.VHDType = (VHDType)Enum.Parse(typeof(VHDType), el.GetAttribute("VHDType"), true);

            VirtualDiskDrive drive = new VirtualDiskDrive();
            drive.VirtualHardDisk = vhd;
            if (!String.IsNullOrEmpty(el.GetAttribute("BusType")))
                drive.BusType = (VHDBusType)Enum.Parse(typeof(VHDBusType), el.GetAttribute("BusType"), true);
            drive.Bus = (byte)ParseInt(el.GetAttribute("Bus"));
            drive.LUN = (byte)ParseInt(el.GetAttribute("Lun"));
            return drive;
        }

        private static int ParseInt(string value)
        {
            return String.IsNullOrEmpty(value) ? 0 : Int32.Parse(value, CultureInfo.InvariantCulture);
        }

        // Paths are Windows paths (\\host\share\dir\file.vhd, M:\dir\file.vhd) on every platform.
        private static string FileName(string path)
        {
            if (path == null)
                return String.Empty;
            return path.Substring(path.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        // Host and server names match ignoring case, and a short name matches its full DNS name
        // (hv01 and hv01.example.local).
        private static bool SameName(string a, string b)
        {
            if (String.IsNullOrEmpty(a) || String.IsNullOrEmpty(b))
                return false;
            if (String.Equals(a, b, StringComparison.OrdinalIgnoreCase))
                return true;
            if (a.IndexOf('.') >= 0 && b.IndexOf('.') >= 0)
                return false;
            return String.Equals(a.Split('.')[0], b.Split('.')[0], StringComparison.OrdinalIgnoreCase);
        }
    }
}
