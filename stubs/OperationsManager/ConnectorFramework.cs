// Stands in for the Operations Manager SDK (Microsoft.EnterpriseManagement.ConnectorFramework)
// and the management server behind it: connectors and the discovery data committed through them.
// A snapshot commit replaces everything that connector discovered before; an incremental commit
// adds and removes single objects. An object stays while any connector still discovers it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement.ConnectorFramework
{
    public class ConnectorInfo
    {
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool DiscoveryDataIsManaged { get; set; }
    }

    public class MonitoringConnector
    {
        private readonly ManagementGroup group;

        internal MonitoringConnector(ManagementGroup group, ConnectorRecord record)
        {
            this.group = group;
            Id = record.Id;
            Name = record.Name;
            Initialized = record.Initialized;
        }

        internal ManagementGroup ManagementGroup
        {
            get { return group; }
        }

        internal Guid Id { get; private set; }
        internal string Name { get; private set; }
        public bool Initialized { get; private set; }

        public void Initialize()
        {
            Store store = group.Store;
            store.Change(delegate
            {
                ConnectorRecord record;
                if (!store.Connectors.TryGetValue(Id, out record))
                {
                    throw new ObjectNotFoundException("Connector " + Id + " does not exist.");
                }
                record.Initialized = true;
            });
            Initialized = true;
        }
    }

    /// <summary>
    /// The stub only looks up a connector by id and sets a new one up; the SDK's
    /// ConnectorFrameworkAdministration also lists the connectors and removes one with Cleanup.
    /// </summary>
    public class ConnectorFrameworkAdministration
    {
        private readonly ManagementGroup group;

        internal ConnectorFrameworkAdministration(ManagementGroup group)
        {
            this.group = group;
        }

        /// <summary>Throws ObjectNotFoundException when no connector has that id.</summary>
        public MonitoringConnector GetMonitoringConnector(Guid connectorId)
        {
            Store store = group.Store;
            return store.Read(delegate
            {
                ConnectorRecord record;
                if (!store.Connectors.TryGetValue(connectorId, out record))
                {
                    throw new ObjectNotFoundException("Connector " + connectorId + " does not exist.");
                }
                return new MonitoringConnector(group, record);
            });
        }

        /// <summary>Registers a new connector under the given id.</summary>
        public MonitoringConnector Setup(ConnectorInfo info, Guid connectorId)
        {
            ConnectorRecord record = new ConnectorRecord
            {
                Id = connectorId,
                Name = info.Name,
                DisplayName = info.DisplayName,
                Description = info.Description,
                DiscoveryDataIsManaged = info.DiscoveryDataIsManaged,
            };
            Store store = group.Store;
            store.Change(delegate
            {
                if (store.Connectors.ContainsKey(connectorId))
                {
                    throw new UniquenessConstraintException("Connector " + connectorId + " already exists.");
                }
                store.Connectors[connectorId] = record;
            });
            return new MonitoringConnector(group, record);
        }

    }

    /// <summary>Shared commit logic of the two kinds of discovery data.</summary>
    public abstract class MonitoringDiscoveryData
    {
        internal readonly List<CustomMonitoringObject> AddedObjects = new List<CustomMonitoringObject>();
        internal readonly List<CustomMonitoringRelationshipObject> AddedRelationships = new List<CustomMonitoringRelationshipObject>();

        internal static void CheckKeys(CustomMonitoringObject o)
        {
            foreach (MonitoringClassProperty key in o.MonitoringClass.GetMonitoringProperties().Where(p => p.Key))
            {
                object value;
                if (!o.Values.TryGetValue(key.Id, out value) || value == null || value.ToString().Length == 0)
                {
                    throw new DiscoveryDataMissingKeyException(
                        "Discovery data for class " + o.MonitoringClass.Name + " misses the key property " + key.Name + ".");
                }
            }
        }

        /// <summary>Runs inside Store.Change, on the contents it has just read.</summary>
        internal static void CheckConnector(Store store, MonitoringConnector connector)
        {
            if (!store.Connectors.ContainsKey(connector.Id))
            {
                throw new ObjectNotFoundException("Connector " + connector.Id + " does not exist.");
            }
            if (!store.Connectors[connector.Id].Initialized)
            {
                throw new InvalidOperationException("Connector " + connector.Name + " is not initialized.");
            }
        }

        /// <summary>Writes the added objects and relationships; adds the ids written to the two sets.</summary>
        internal static void WriteAdded(Store store, Guid source, IEnumerable<CustomMonitoringObject> objects,
            IEnumerable<CustomMonitoringRelationshipObject> relationships, HashSet<Guid> objectIds, HashSet<Guid> relationshipIds)
        {
            foreach (CustomMonitoringObject o in objects)
            {
                objectIds.Add(store.Upsert(o.MonitoringClass, o.Values, source).Id);
            }
            foreach (CustomMonitoringRelationshipObject r in relationships)
            {
                Guid sourceId = EndId(store, r.SourceEnd, "source", r.MonitoringRelationshipClass.Source);
                Guid targetId = EndId(store, r.TargetEnd, "target", r.MonitoringRelationshipClass.Target);
                relationshipIds.Add(store.UpsertRelationship(r.MonitoringRelationshipClass, sourceId, targetId, source).Id);
            }
        }

        private static Guid EndId(Store store, object end, string which, MonitoringClass endClass)
        {
            Guid id;
            if (end is MonitoringObject)
            {
                id = ((MonitoringObject)end).Id;
            }
            else if (end is CustomMonitoringObject)
            {
                CustomMonitoringObject o = (CustomMonitoringObject)end;
                id = store.IdentityOf(o.MonitoringClass, o.Values);
            }
            else
            {
                throw new InvalidOperationException("A relationship has no " + which + ".");
            }
            if (!store.Objects.ContainsKey(id))
            {
                throw new ObjectNotFoundException("The " + which + " of a relationship is not in the management group.");
            }
            if (!store.Objects[id].Class.IsA(endClass))
            {
                throw new ArgumentException("The " + which + " of a relationship must be a " + endClass.Name + ".");
            }
            return id;
        }
    }

    /// <summary>All that a connector discovers; a commit replaces what it discovered before.</summary>
    public class SnapshotMonitoringDiscoveryData : MonitoringDiscoveryData
    {
        public void Include(CustomMonitoringObject monitoringObject)
        {
            CheckKeys(monitoringObject);
            AddedObjects.Add(monitoringObject);
        }

        public void Include(CustomMonitoringRelationshipObject relationshipObject)
        {
            AddedRelationships.Add(relationshipObject);
        }

        public void Commit(MonitoringConnector connector)
        {
            Store store = connector.ManagementGroup.Store;
            store.Change(delegate
            {
                CheckConnector(store, connector);
                HashSet<Guid> objectIds = new HashSet<Guid>();
                HashSet<Guid> relationshipIds = new HashSet<Guid>();
                WriteAdded(store, connector.Id, AddedObjects, AddedRelationships, objectIds, relationshipIds);
                foreach (Guid id in store.Relationships.Values.Where(r => r.Sources.Contains(connector.Id) && !relationshipIds.Contains(r.Id)).Select(r => r.Id).ToList())
                {
                    store.WithdrawRelationship(id, connector.Id);
                }
                foreach (Guid id in store.Objects.Values.Where(o => o.Sources.Contains(connector.Id) && !objectIds.Contains(o.Id)).Select(o => o.Id).ToList())
                {
                    store.Withdraw(id, connector.Id);
                }
            });
        }
    }

    /// <summary>Objects and relationships to add or remove through a connector.</summary>
    public class IncrementalMonitoringDiscoveryData : MonitoringDiscoveryData
    {
        private readonly List<Guid> removedObjects = new List<Guid>();

        public void Add(CustomMonitoringObject monitoringObject)
        {
            CheckKeys(monitoringObject);
            AddedObjects.Add(monitoringObject);
        }

        public void Remove(MonitoringObject monitoringObject)
        {
            removedObjects.Add(monitoringObject.Id);
        }

        public void Commit(MonitoringConnector connector)
        {
            Store store = connector.ManagementGroup.Store;
            store.Change(delegate
            {
                CheckConnector(store, connector);
                WriteAdded(store, connector.Id, AddedObjects, AddedRelationships, new HashSet<Guid>(), new HashSet<Guid>());
                foreach (Guid id in removedObjects)
                {
                    store.Withdraw(id, connector.Id);
                }
            });
        }
    }
}
