// Stands in for the Operations Manager SDK (Microsoft.EnterpriseManagement.Administration) and
// the management server behind it: management servers (listed in the store), the network devices
// they manage remotely, and SNMP device discovery, which finds a device of the store's
// <snmpDevice> list when its address is in the range asked for and the community matches.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Text;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement.Administration
{
    public class ManagementGroupAdministration
    {
        private readonly ManagementGroup group;

        internal ManagementGroupAdministration(ManagementGroup group)
        {
            this.group = group;
        }

        public ReadOnlyCollection<ManagementServer> GetAllManagementServers()
        {
            Store store = group.Store;
            return store.Read(() => store.Servers.Select(s => new ManagementServer(group, s)).ToList().AsReadOnly());
        }

        /// <summary>Criteria over Name, NetworkName and DisplayName of the servers.</summary>
        public ReadOnlyCollection<ManagementServer> GetManagementServers(ManagementServerCriteria criteria)
        {
            return GetAllManagementServers().Where(s => criteria.Expression.Evaluate(delegate (string name, out object value)
            {
                value = name == "Name" || name == "DisplayName" ? s.Name : name == "NetworkName" ? s.NetworkName : null;
                return value != null;
            })).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<RemotelyManagedDevice> GetAllRemotelyManagedDevicesByType(MonitoringClass monitoringClass)
        {
            return Devices(o => o.Class.IsA(monitoringClass));
        }

        internal ReadOnlyCollection<RemotelyManagedDevice> Devices(Func<ObjectRecord, bool> filter)
        {
            Store store = group.Store;
            return store.Read(() => store.Objects.Values.Where(o => o.ManagedBy != null && filter(o))
                .OrderBy(o => o.LastModified)
                .Select(o => new RemotelyManagedDevice(group, o)).ToList().AsReadOnly());
        }

        /// <summary>Stops managing the devices and removes them from the management group.</summary>
        public void DeleteRemotelyManagedDevices(IList<RemotelyManagedDevice> devices)
        {
            Store store = group.Store;
            store.Change(delegate
            {
                foreach (RemotelyManagedDevice device in devices)
                {
                    store.Withdraw(device.Id, null);
                }
            });
        }
    }

    public class ManagementServerCriteria
    {
        public ManagementServerCriteria(string criteria)
        {
            Expression = CriteriaExpression.Parse(criteria);
        }

        internal CriteriaExpression Expression { get; private set; }
    }

    /// <summary>A health service (agent or management server) that can manage devices remotely.</summary>
    public class ComputerHealthService
    {
        internal readonly ManagementGroup Group;
        internal readonly ServerRecord Record;

        internal ComputerHealthService(ManagementGroup group, ServerRecord record)
        {
            Group = group;
            Record = record;
        }

        public string Name
        {
            get { return Record.Name; }
        }

        public ReadOnlyCollection<RemotelyManagedDevice> GetRemotelyManagedDevices()
        {
            return Group.GetAdministration().Devices(o => string.Equals(o.ManagedBy, Record.Name, StringComparison.OrdinalIgnoreCase));
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ManagementServer : ComputerHealthService, IComparable, IComparable<ManagementServer>
    {
        internal ManagementServer(ManagementGroup group, ServerRecord record)
            : base(group, record)
        {
        }

        public string NetworkName
        {
            get { return Record.NetworkName; }
        }

        public int CompareTo(ManagementServer other)
        {
            return other == null ? 1 : string.Compare(NetworkName, other.NetworkName, StringComparison.OrdinalIgnoreCase);
        }

        public int CompareTo(object obj)
        {
            return CompareTo(obj as ManagementServer);
        }

        /// <summary>Runs SNMP discovery over the address ranges; the found devices come back unsaved.</summary>
        public DiscoveryTaskResult ExecuteDeviceDiscovery(IList<DeviceDiscoveryConfiguration> configurations)
        {
            Store store = Group.Store;
            List<CustomMonitoringObject> found = new List<CustomMonitoringObject>();
            List<MonitoringTaskResult> results = new List<MonitoringTaskResult>();
            return store.Read(delegate
            {
                foreach (DeviceDiscoveryConfiguration configuration in configurations)
                {
                    string community = configuration.DecodedCommunity();
                    foreach (SnmpDeviceRecord device in store.SnmpDevices)
                    {
                        IPAddress address;
                        if (!IPAddress.TryParse(device.Ip, out address) || !configuration.Range.Contains(address) || device.Community != community)
                        {
                            continue;
                        }
                        MonitoringClass mc = configuration.MonitoringClass;
                        CustomMonitoringObject o = new CustomMonitoringObject(mc);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("IPAddress"), device.Ip);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("Name"), device.Name);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("SystemOID"), device.SysObjectId);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("CommunityString"), configuration.ReadOnlyCommunity);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("SystemDescription"), device.Description);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("SystemLocation"), device.Location);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("SystemContact"), device.Contact);
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("Version"), configuration.SnmpVersion.ToString());
                        o.SetMonitoringPropertyValue(mc.GetMonitoringProperty("DisplayName"), device.Name);
                        found.Add(o);
                    }
                    // One result with code 0 is added for each configuration, whatever matched. No
                    // SNMP query goes out, so TimeoutSeconds and UseActionAccount are never read,
                    // unlike the SDK, whose discovery probes the address range on the network.
                    results.Add(new MonitoringTaskResult(0, null));
                }
                return new DiscoveryTaskResult(results, found);
            });
        }

        /// <summary>Makes this server manage the devices and puts them into the management group.</summary>
        public void InsertRemotelyManagedDevices(IList<CustomMonitoringObject> devices)
        {
            Store store = Group.Store;
            store.Change(delegate
            {
                foreach (CustomMonitoringObject device in devices)
                {
                    ConnectorFramework.MonitoringDiscoveryData.CheckKeys(device);
                    ObjectRecord o = store.Upsert(device.MonitoringClass, device.Values, null);
                    o.ManagedBy = Record.Name;
                }
            });
        }
    }

    /// <summary>A network device managed by a management server.</summary>
    public class RemotelyManagedDevice
    {
        internal RemotelyManagedDevice(ManagementGroup group, ObjectRecord record)
        {
            SnmpDevice = new MonitoringObject(group, record);
            Id = record.Id;
            LastModified = record.LastModified;
            MonitoringClassProperty ip = record.Class.GetMonitoringProperties().FirstOrDefault(p => p.Name == "IPAddress");
            IPAddress = ip == null ? null : (string)SnmpDevice.GetMonitoringPropertyValue(ip);
        }

        internal Guid Id { get; private set; }
        public string IPAddress { get; private set; }
        public DateTime LastModified { get; private set; }
        /// <summary>The device's monitoring object.</summary>
        public MonitoringObject SnmpDevice { get; private set; }
    }

    public class IPAddressRangeDiscoveryCriteria
    {
        public IPAddressRangeDiscoveryCriteria(IPAddress startAddress, IPAddress endAddress)
        {
            StartAddress = startAddress;
            EndAddress = endAddress;
        }

        internal IPAddress StartAddress { get; private set; }
        internal IPAddress EndAddress { get; private set; }

        internal bool Contains(IPAddress address)
        {
            if (address.AddressFamily != StartAddress.AddressFamily)
            {
                return false;
            }
            return Compare(StartAddress, address) <= 0 && Compare(address, EndAddress) <= 0;
        }

        private static int Compare(IPAddress a, IPAddress b)
        {
            byte[] x = a.GetAddressBytes(), y = b.GetAddressBytes();
            for (int i = 0; i < x.Length; i++)
            {
                if (x[i] != y[i]) return x[i].CompareTo(y[i]);
            }
            return 0;
        }

        public override string ToString()
        {
            return StartAddress + "-" + EndAddress;
        }
    }

    public class DeviceDiscoveryConfiguration
    {
        public DeviceDiscoveryConfiguration(MonitoringClass monitoringClass, IPAddressRangeDiscoveryCriteria range)
        {
            MonitoringClass = monitoringClass;
            Range = range;
            SnmpVersion = 2;
            TimeoutSeconds = 2;
        }

        internal MonitoringClass MonitoringClass { get; private set; }
        internal IPAddressRangeDiscoveryCriteria Range { get; private set; }
        public int SnmpVersion { get; set; }
        /// <summary>The community, Base64 of its UTF-16LE bytes.</summary>
        public string ReadOnlyCommunity { get; set; }
        public int TimeoutSeconds { get; set; }
        public bool UseActionAccount { get; set; }

        internal string DecodedCommunity()
        {
            if (ReadOnlyCommunity == null)
            {
                return "";
            }
            try
            {
                return Encoding.Unicode.GetString(Convert.FromBase64String(ReadOnlyCommunity));
            }
            catch (FormatException)
            {
                return ReadOnlyCommunity;
            }
        }
    }

    public class DiscoveryTaskResult
    {
        internal DiscoveryTaskResult(IList<MonitoringTaskResult> results, IList<CustomMonitoringObject> objects)
        {
            MonitoringTaskResults = new ReadOnlyCollection<MonitoringTaskResult>(results);
            CustomMonitoringObjects = new ReadOnlyCollection<CustomMonitoringObject>(objects);
        }

        public ReadOnlyCollection<MonitoringTaskResult> MonitoringTaskResults { get; private set; }
        public ReadOnlyCollection<CustomMonitoringObject> CustomMonitoringObjects { get; private set; }
    }
}
