// Stands in for the Operations Manager SDK (Microsoft.EnterpriseManagement.ManagementGroup) and
// the management server behind it: a connection to the management group kept in the XML store
// that OPSMGR_STORE names (see Store.cs). A server name the store doesn't list fails the way an
// unreachable server does (ServerDisconnectedException).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using Microsoft.EnterpriseManagement.Administration;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement
{
    /// <summary>Server name and, for a connect as another user, user name, domain and password.</summary>
    public class ManagementGroupConnectionSettings
    {
        public ManagementGroupConnectionSettings(string serverName)
        {
            ServerName = serverName;
        }

        public string ServerName { get; set; }
        public string UserName { get; set; }
        public string Domain { get; set; }
        public SecureString Password { get; set; }
    }

    public class ManagementGroup
    {
        private readonly ManagementGroupConnectionSettings settings;
        private Store store;

        public ManagementGroup(string serverName)
            : this(new ManagementGroupConnectionSettings(serverName))
        {
        }

        public ManagementGroup(ManagementGroupConnectionSettings settings)
        {
            this.settings = settings;
            Connect();
        }

        private void Connect()
        {
            Store opened = Store.Open();
            ServerRecord server = opened.FindServer(settings.ServerName);
            if (server == null)
            {
                throw new ServerDisconnectedException("The Data Access service on " + settings.ServerName + " could not be reached: it is not a management server of this management group.");
            }
            // Only a connection that names a user has its credentials checked in this stub; the
            // real SDK has the management server authenticate the Windows account, whether it is
            // named here or is the caller's own. Here the name and domain are matched without
            // regard to case, an empty domain on either side matches any domain, and the password
            // must be equal to the one in the store's user list.
            if (!string.IsNullOrEmpty(settings.UserName))
            {
                string password = settings.Password == null ? "" : new System.Net.NetworkCredential("", settings.Password).Password;
                bool known = opened.Users.Any(u =>
                    string.Equals(u.Name, settings.UserName, StringComparison.OrdinalIgnoreCase)
                    && (string.IsNullOrEmpty(u.Domain) || string.IsNullOrEmpty(settings.Domain) || string.Equals(u.Domain, settings.Domain, StringComparison.OrdinalIgnoreCase))
                    && u.Password == password);
                if (!known)
                {
                    throw new UnauthorizedAccessEnterpriseManagementException("The user " + settings.Domain + "\\" + settings.UserName + " does not have sufficient permission or the password is wrong.");
                }
            }
            store = opened;
        }

        internal Store Store
        {
            get
            {
                if (store == null)
                {
                    throw new ServerDisconnectedException("Not connected.");
                }
                return store;
            }
        }

        internal ManagementPackDefinition Definition
        {
            get { return Store.Mp; }
        }

        public bool IsConnected
        {
            get { return store != null; }
        }

        public string Name
        {
            get { return Store.GroupName; }
        }

        public Guid Id
        {
            get { return ManagementPackDefinition.NameGuid("group:" + Store.GroupName); }
        }

        /// <summary>Connects again, reloading the store.</summary>
        public void Reconnect()
        {
            Connect();
        }

        public ManagementGroupAdministration GetAdministration()
        {
            return new ManagementGroupAdministration(this);
        }

        public ConnectorFrameworkAdministration GetConnectorFrameworkAdministration()
        {
            return new ConnectorFrameworkAdministration(this);
        }

        #region Management packs and classes

        public ReadOnlyCollection<ManagementPack> GetManagementPacks(ManagementPackCriteria criteria)
        {
            return Definition.Packs.Where(mp => criteria.Expression.Evaluate(delegate (string name, out object value)
            {
                value = name == "Name" ? mp.Name : name == "DisplayName" ? mp.DisplayName : name == "Version" ? mp.Version.ToString() : name == "Id" ? (object)mp.Id.ToString() : null;
                return value != null;
            })).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<MonitoringClass> GetMonitoringClasses(string name)
        {
            MonitoringClass mc;
            List<MonitoringClass> found = new List<MonitoringClass>();
            if (name != null && Definition.Classes.TryGetValue(name, out mc))
            {
                found.Add(mc);
            }
            return found.AsReadOnly();
        }

        public MonitoringClass GetMonitoringClass(Guid id)
        {
            MonitoringClass mc = Definition.Classes.Values.FirstOrDefault(c => c.Id == id);
            if (mc == null)
            {
                throw new ObjectNotFoundException("No monitoring class with id " + id);
            }
            return mc;
        }

        public ReadOnlyCollection<MonitoringRelationshipClass> GetMonitoringRelationshipClasses(string name)
        {
            MonitoringRelationshipClass rc;
            List<MonitoringRelationshipClass> found = new List<MonitoringRelationshipClass>();
            if (name != null && Definition.Relationships.TryGetValue(name, out rc))
            {
                found.Add(rc);
            }
            return found.AsReadOnly();
        }

        #endregion

        #region Monitoring objects

        private List<MonitoringObject> ObjectsOf(MonitoringClass monitoringClass)
        {
            return Store.Read(() => Store.Objects.Values
                .Where(o => o.Class.IsA(monitoringClass))
                .OrderBy(o => o.LastModified)
                .Select(o => new MonitoringObject(this, o))
                .ToList());
        }

        /// <summary>The objects of the class and of the classes derived from it.</summary>
        public MonitoringObjectCollection GetMonitoringObjects(MonitoringClass monitoringClass)
        {
            return new MonitoringObjectCollection(ObjectsOf(monitoringClass));
        }

        public MonitoringObjectCollection GetMonitoringObjects(MonitoringObjectCriteria criteria)
        {
            return new MonitoringObjectCollection(ObjectsOf(criteria.MonitoringClass).Where(criteria.Matches).ToList());
        }

        public MonitoringObject GetMonitoringObject(Guid id)
        {
            return Store.Read(delegate
            {
                ObjectRecord o;
                if (!Store.Objects.TryGetValue(id, out o))
                {
                    throw new ObjectNotFoundException("No monitoring object with id " + id);
                }
                return new MonitoringObject(this, o);
            });
        }

        internal ReadOnlyCollection<MonitoringRelationshipObject> RelationshipsOf(Guid objectId, bool asSource)
        {
            return Store.Read(() => Store.Relationships.Values
                .Where(r => (asSource ? r.Source : r.Target) == objectId && Store.Objects.ContainsKey(r.Source) && Store.Objects.ContainsKey(r.Target))
                .Select(r => new MonitoringRelationshipObject(new MonitoringObject(this, Store.Objects[r.Target])))
                .ToList().AsReadOnly());
        }

        #endregion

        #region Performance data

        internal void InsertPerformanceData(Guid objectId, IList<CustomMonitoringPerformanceData> data)
        {
            Store.Change(delegate
            {
                if (!Store.Objects.ContainsKey(objectId))
                {
                    throw new ObjectNotFoundException("No monitoring object with id " + objectId);
                }
                foreach (CustomMonitoringPerformanceData d in data)
                {
                    Store.Perf.Add(new PerfRecord
                    {
                        ObjectId = objectId,
                        ObjectName = d.ObjectName,
                        CounterName = d.CounterName,
                        InstanceName = d.InstanceName ?? "",
                        Time = d.TimeSampled.ToUniversalTime(),
                        Value = d.Value,
                    });
                }
            });
        }

        /// <summary>One series per object, object name, counter and instance that matches the criteria.</summary>
        public ReadOnlyCollection<MonitoringPerformanceData> GetMonitoringPerformanceData(MonitoringPerformanceDataCriteria criteria)
        {
            return Store.Read(delegate
            {
                return Store.Perf
                    .GroupBy(p => new { p.ObjectId, p.ObjectName, p.CounterName, p.InstanceName })
                    .Where(g => criteria.Expression.Evaluate(delegate (string name, out object value)
                    {
                        switch (name)
                        {
                            case "ObjectName": value = g.Key.ObjectName; return true;
                            case "CounterName": value = g.Key.CounterName; return true;
                            case "InstanceName": value = g.Key.InstanceName; return true;
                            case "MonitoringObjectId": value = g.Key.ObjectId.ToString(); return true;
                            default: value = null; return false;
                        }
                    }))
                    .Select(g => new MonitoringPerformanceData(this, g.Key.ObjectId, g.Key.ObjectName, g.Key.CounterName, g.Key.InstanceName))
                    .ToList().AsReadOnly();
            });
        }

        internal ReadOnlyCollection<MonitoringPerformanceDataValue> PerformanceValues(MonitoringPerformanceData series, DateTime from, DateTime to)
        {
            return Store.Read(() => Store.Perf
                .Where(p => p.ObjectId == series.MonitoringObjectId && p.ObjectName == series.ObjectName
                    && p.CounterName == series.CounterName && p.InstanceName == series.InstanceName
                    && p.Time >= from && p.Time <= to)
                .OrderBy(p => p.Time)
                .Select(p => new MonitoringPerformanceDataValue(p.Time, p.Value))
                .ToList().AsReadOnly());
        }

        #endregion
    }
}
