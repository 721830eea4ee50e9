// Stands in for the Operations Manager SDK and management server (with its database): the whole
// management group lives in one XML store file named by the environment variable OPSMGR_STORE.
// Every connect loads it; every commit, insert and delete writes it back, so programs started one
// after another share one management group.
//
// Store format (all elements optional except one managementServer; other elements are dropped when
// the store is written):
//   <store name="GaldaLor" managementPacks="path/to/GaldaLor.ManagementPack.xml">
//     <managementServer name="HOST1" networkName="host1.example.com" />   servers you can connect to
//                                              (name "localhost" stands for this machine)
//     <user name="admin" domain="EXAMPLE" password="secret" />            accounts for user/password connects
//     <snmpDevice ip="127.0.0.2" community="public" sysObjectID="1.3.6.1.4.1.789.2.1"
//                 name="filer1" description="" location="" contact="" />  what device discovery finds
//     -- written by the stand-in (may also be written by hand) --
//     <connector id="guid" name="" displayName="" description="" discoveryDataIsManaged="false" initialized="true" />
//     <object id="guid" class="DataONTAP.Controller" health="Success" lastModified="..."
//             sources="connector-guid ..." managedBy="HOST1">
//       <property name="ipAddress">127.0.0.2</property>
//       <property class="System.Entity" name="DisplayName">filer1</property>   class only for a property
//     </object>                                                                 from outside the object's class line
//     <relationship id="guid" class="DataONTAP.MetroCluster.Contains.Controllers" source="guid" target="guid" sources="..." />
//     <perf object="guid" objectName="DataONTAP.Controller" counter="..." instance="..." time="..." value="1.5" />
//   </store>
// managementPacks defaults to GaldaLor.ManagementPack.xml next to this assembly (the build copies
// it there from GaldaLor.OM.Library), else next to the store file. An object without id gets the id that
// its class and key values give. health is Success, Warning, Error or Uninitialized (default).
// managedBy marks a remotely managed device of that management server. The one instance of a
// singleton class of the management packs (DataONTAP.Controller.Group) is always there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace Microsoft.EnterpriseManagement
{
    /// <summary>
    /// Keeps a management group in memory as plain records (servers, accounts, devices, connectors,
    /// objects, relationships and performance samples) parsed from the store file. Read reloads the
    /// file first if another program changed it, then runs a query. Change reloads, applies an edit
    /// and rewrites the whole file, holding the instance lock and one file lock shared by every
    /// Store in the process. Upsert, Withdraw and their relationship forms are the edits that
    /// callers run inside Change. A real management group instead keeps this data in its database
    /// and reads and writes it item by item through the management server.
    /// </summary>
    internal sealed class ServerRecord
    {
        public string Name;
        public string NetworkName;
    }

    internal sealed class UserRecord
    {
        public string Name;
        public string Domain;
        public string Password;
    }

    internal sealed class SnmpDeviceRecord
    {
        public string Ip, Community, SysObjectId, Name, Description, Location, Contact;
    }

    internal sealed class ConnectorRecord
    {
        public Guid Id;
        public string Name, DisplayName, Description;
        public bool DiscoveryDataIsManaged, Initialized;
    }

    internal sealed class ObjectRecord
    {
        public Guid Id;
        public MonitoringClass Class;
        public Dictionary<Guid, object> Values = new Dictionary<Guid, object>();
        public HashSet<Guid> Sources = new HashSet<Guid>();
        public HealthState Health = HealthState.Uninitialized;
        public DateTime LastModified = DateTime.UtcNow;
        public string ManagedBy;
    }

    internal sealed class RelationshipRecord
    {
        public Guid Id;
        public MonitoringRelationshipClass Class;
        public Guid Source, Target;
        public HashSet<Guid> Sources = new HashSet<Guid>();
    }

    internal sealed class PerfRecord
    {
        public Guid ObjectId;
        public string ObjectName, CounterName, InstanceName;
        public DateTime Time;
        public double Value;
    }

    internal sealed class Store
    {
        public const string EnvironmentVariable = "OPSMGR_STORE";
        private static readonly object FileLock = new object();

        public readonly string FilePath;
        public ManagementPackDefinition Mp;
        public string GroupName;
        public List<ServerRecord> Servers;
        public List<UserRecord> Users;
        public List<SnmpDeviceRecord> SnmpDevices;
        public Dictionary<Guid, ConnectorRecord> Connectors;
        public Dictionary<Guid, ObjectRecord> Objects;
        public Dictionary<Guid, RelationshipRecord> Relationships;
        public List<PerfRecord> Perf;
        private DateTime loadedStamp;
        private long loadedLength;

        private Store(string path)
        {
            FilePath = path;
        }

        /// <summary>Opens the store that OPSMGR_STORE names; a missing store is an unreachable server.</summary>
        public static Store Open()
        {
            string path = Environment.GetEnvironmentVariable(EnvironmentVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                throw new ServerDisconnectedException(
                    "The management group store is not available: set " + EnvironmentVariable + " to an existing store file (now '" + path + "').");
            }
            Store store = new Store(Path.GetFullPath(path));
            lock (FileLock)
            {
                store.Load();
            }
            return store;
        }

        /// <summary>Reloads the file when another program changed it since it was read.</summary>
        private void Refresh()
        {
            lock (FileLock)
            {
                FileInfo info = new FileInfo(FilePath);
                // Another program's write is noticed only through the file's last write time or
                // its length; nothing else marks the data as stale.
                if (info.LastWriteTimeUtc != loadedStamp || info.Length != loadedLength)
                {
                    Load();
                }
            }
        }

        /// <summary>Reads from the current file contents, holding off other threads that use this store.</summary>
        public T Read<T>(Func<T> read)
        {
            lock (this)
            {
                Refresh();
                return read();
            }
        }

        /// <summary>Applies a change to the current file contents and writes the file back.</summary>
        public void Change(Action change)
        {
            lock (this)
            {
                lock (FileLock)
                {
                    Refresh();
                    change();
                    Save();
                }
            }
        }

        private string ManagementPackPath(XElement root)
        {
            string configured = (string)root.Attribute("managementPacks");
            if (!string.IsNullOrEmpty(configured))
            {
                return Path.Combine(Path.GetDirectoryName(FilePath), configured);
            }
            string besideAssembly = Path.Combine(Path.GetDirectoryName(typeof(Store).Assembly.Location), ManagementPackDefinition.FileName);
            return File.Exists(besideAssembly) ? besideAssembly : Path.Combine(Path.GetDirectoryName(FilePath), ManagementPackDefinition.FileName);
        }

        private void Load()
        {
            FileInfo info = new FileInfo(FilePath);
            loadedStamp = info.LastWriteTimeUtc;
            loadedLength = info.Length;
            XElement root = XDocument.Load(FilePath).Root;
            if (Mp == null)
            {
                Mp = ManagementPackDefinition.Load(ManagementPackPath(root));
            }
            GroupName = (string)root.Attribute("name") ?? "GaldaLor";
            Servers = root.Elements("managementServer").Select(e => new ServerRecord
            {
                Name = (string)e.Attribute("name"),
                NetworkName = (string)e.Attribute("networkName") ?? (string)e.Attribute("name"),
            }).ToList();
            Users = root.Elements("user").Select(e => new UserRecord
            {
                Name = (string)e.Attribute("name"),
                Domain = (string)e.Attribute("domain"),
                Password = (string)e.Attribute("password") ?? "",
            }).ToList();
            SnmpDevices = root.Elements("snmpDevice").Select(e => new SnmpDeviceRecord
            {
                Ip = (string)e.Attribute("ip"),
                Community = (string)e.Attribute("community") ?? "",
                SysObjectId = (string)e.Attribute("sysObjectID") ?? "",
                Name = (string)e.Attribute("name") ?? (string)e.Attribute("ip"),
                Description = (string)e.Attribute("description") ?? "",
                Location = (string)e.Attribute("location") ?? "",
                Contact = (string)e.Attribute("contact") ?? "",
            }).ToList();
            Connectors = new Dictionary<Guid, ConnectorRecord>();
            foreach (XElement e in root.Elements("connector"))
            {
                ConnectorRecord c = new ConnectorRecord
                {
                    Id = new Guid((string)e.Attribute("id")),
                    Name = (string)e.Attribute("name"),
                    DisplayName = (string)e.Attribute("displayName"),
                    Description = (string)e.Attribute("description"),
                    DiscoveryDataIsManaged = (bool?)e.Attribute("discoveryDataIsManaged") ?? false,
                    Initialized = (bool?)e.Attribute("initialized") ?? false,
                };
                Connectors[c.Id] = c;
            }
            Objects = new Dictionary<Guid, ObjectRecord>();
            foreach (XElement e in root.Elements("object"))
            {
                ObjectRecord o = new ObjectRecord { Class = Mp.FindClass((string)e.Attribute("class"), FilePath) };
                foreach (XElement p in e.Elements("property"))
                {
                    MonitoringClass owner = p.Attribute("class") != null ? Mp.FindClass((string)p.Attribute("class"), FilePath) : o.Class;
                    MonitoringClassProperty property = owner.GetMonitoringProperty((string)p.Attribute("name"));
                    o.Values[property.Id] = property.Parse(p.Value);
                }
                string id = (string)e.Attribute("id");
                o.Id = string.IsNullOrEmpty(id) ? IdentityOf(o.Class, o.Values) : new Guid(id);
                o.Sources = ParseGuids((string)e.Attribute("sources"));
                o.Health = (HealthState)Enum.Parse(typeof(HealthState), (string)e.Attribute("health") ?? "Uninitialized", true);
                string lastModified = (string)e.Attribute("lastModified");
                o.LastModified = lastModified == null ? DateTime.UtcNow
                    : DateTime.Parse(lastModified, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime();
                o.ManagedBy = (string)e.Attribute("managedBy");
                Objects[o.Id] = o;
            }
            foreach (MonitoringClass singleton in Mp.Classes.Values.Where(c => c.Singleton))
            {
                Guid id = IdentityOf(singleton, new Dictionary<Guid, object>());
                if (!Objects.ContainsKey(id))
                {
                    ObjectRecord o = new ObjectRecord { Id = id, Class = singleton };
                    o.Values[singleton.GetMonitoringProperty("DisplayName").Id] = singleton.DisplayName;
                    Objects[id] = o;
                }
            }
            Relationships = new Dictionary<Guid, RelationshipRecord>();
            foreach (XElement e in root.Elements("relationship"))
            {
                MonitoringRelationshipClass rc;
                string className = (string)e.Attribute("class");
                if (!Mp.Relationships.TryGetValue(className, out rc))
                {
                    throw new InvalidDataException(FilePath + ": unknown relationship class " + className);
                }
                RelationshipRecord r = new RelationshipRecord
                {
                    Class = rc,
                    Source = new Guid((string)e.Attribute("source")),
                    Target = new Guid((string)e.Attribute("target")),
                    Sources = ParseGuids((string)e.Attribute("sources")),
                };
                string id = (string)e.Attribute("id");
                r.Id = string.IsNullOrEmpty(id) ? RelationshipIdentity(rc, r.Source, r.Target) : new Guid(id);
                Relationships[r.Id] = r;
            }
            Perf = root.Elements("perf").Select(e => new PerfRecord
            {
                ObjectId = new Guid((string)e.Attribute("object")),
                ObjectName = (string)e.Attribute("objectName"),
                CounterName = (string)e.Attribute("counter"),
                InstanceName = (string)e.Attribute("instance") ?? "",
                Time = DateTime.Parse((string)e.Attribute("time"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind).ToUniversalTime(),
                Value = double.Parse((string)e.Attribute("value"), CultureInfo.InvariantCulture),
            }).ToList();
            // Keep the input's own elements (servers, users, devices) as they were written.
            inputRoot = root;
        }

        private XElement inputRoot;

        private void Save()
        {
            XElement root = new XElement("store");
            foreach (XAttribute a in inputRoot.Attributes())
            {
                root.Add(new XAttribute(a));
            }
            foreach (XElement e in inputRoot.Elements().Where(e => e.Name == "managementServer" || e.Name == "user" || e.Name == "snmpDevice"))
            {
                root.Add(new XElement(e));
            }
            foreach (ConnectorRecord c in Connectors.Values)
            {
                root.Add(new XElement("connector",
                    new XAttribute("id", c.Id),
                    new XAttribute("name", c.Name ?? ""),
                    new XAttribute("displayName", c.DisplayName ?? ""),
                    new XAttribute("description", c.Description ?? ""),
                    new XAttribute("discoveryDataIsManaged", c.DiscoveryDataIsManaged),
                    new XAttribute("initialized", c.Initialized)));
            }
            foreach (ObjectRecord o in Objects.Values)
            {
                XElement e = new XElement("object",
                    new XAttribute("id", o.Id),
                    new XAttribute("class", o.Class.Name),
                    new XAttribute("health", o.Health),
                    new XAttribute("lastModified", o.LastModified.ToString("o", CultureInfo.InvariantCulture)),
                    new XAttribute("sources", string.Join(" ", o.Sources)));
                if (o.ManagedBy != null)
                {
                    e.Add(new XAttribute("managedBy", o.ManagedBy));
                }
                foreach (KeyValuePair<Guid, object> v in o.Values)
                {
                    MonitoringClassProperty p = Mp.FindProperty(v.Key);
                    XElement pe = new XElement("property");
                    if (!o.Class.IsA(p.ParentElement) || o.Class.GetMonitoringProperty(p.Name).Id != p.Id)
                    {
                        pe.Add(new XAttribute("class", p.ParentElement.Name));
                    }
                    pe.Add(new XAttribute("name", p.Name), p.Format(v.Value));
                    e.Add(pe);
                }
                root.Add(e);
            }
            foreach (RelationshipRecord r in Relationships.Values)
            {
                root.Add(new XElement("relationship",
                    new XAttribute("id", r.Id),
                    new XAttribute("class", r.Class.Name),
                    new XAttribute("source", r.Source),
                    new XAttribute("target", r.Target),
                    new XAttribute("sources", string.Join(" ", r.Sources))));
            }
            foreach (PerfRecord p in Perf)
            {
                root.Add(new XElement("perf",
                    new XAttribute("object", p.ObjectId),
                    new XAttribute("objectName", p.ObjectName ?? ""),
                    new XAttribute("counter", p.CounterName ?? ""),
                    new XAttribute("instance", p.InstanceName ?? ""),
                    new XAttribute("time", p.Time.ToString("o", CultureInfo.InvariantCulture)),
                    new XAttribute("value", p.Value.ToString("R", CultureInfo.InvariantCulture))));
            }
            string temp = FilePath + ".tmp";
            new XDocument(root).Save(temp);
            File.Copy(temp, FilePath, true);
            File.Delete(temp);
            FileInfo info = new FileInfo(FilePath);
            loadedStamp = info.LastWriteTimeUtc;
            loadedLength = info.Length;
            inputRoot = root;
        }

        private static HashSet<Guid> ParseGuids(string text)
        {
            return new HashSet<Guid>((text ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => new Guid(s)));
        }

        public Guid IdentityOf(MonitoringClass monitoringClass, IDictionary<Guid, object> values)
        {
            return ObjectNaming.Identity(monitoringClass, values.Select(v => new KeyValuePair<MonitoringClassProperty, object>(Mp.FindProperty(v.Key), v.Value)));
        }

        public static Guid RelationshipIdentity(MonitoringRelationshipClass rc, Guid source, Guid target)
        {
            return ManagementPackDefinition.NameGuid("relationship:" + rc.Name + "|" + source + "|" + target);
        }

        /// <summary>Adds or updates an object for a discovery source (a connector id or Guid.Empty).</summary>
        public ObjectRecord Upsert(MonitoringClass monitoringClass, IDictionary<Guid, object> values, Guid? source)
        {
            Guid id = IdentityOf(monitoringClass, values);
            ObjectRecord o;
            if (!Objects.TryGetValue(id, out o))
            {
                o = new ObjectRecord { Id = id, Class = monitoringClass };
                Objects[id] = o;
            }
            foreach (KeyValuePair<Guid, object> pair in values)
            {
                MonitoringClassProperty p = Mp.FindProperty(pair.Key);
                if (pair.Value == null)
                {
                    o.Values.Remove(pair.Key);
                }
                else
                {
                    o.Values[pair.Key] = p.Coerce(pair.Value);
                }
            }
            if (source.HasValue)
            {
                o.Sources.Add(source.Value);
            }
            o.LastModified = DateTime.UtcNow;
            return o;
        }

        /// <summary>
        /// Drops one discovery source of an object; the object goes when no source is left, with the
        /// objects it hosts (those that carry all its key values), its relationships and its
        /// performance data.
        /// </summary>
        public void Withdraw(Guid objectId, Guid? source)
        {
            ObjectRecord o;
            if (!Objects.TryGetValue(objectId, out o))
            {
                return;
            }
            if (source.HasValue)
            {
                o.Sources.Remove(source.Value);
            }
            if (o.Sources.Count == 0 || !source.HasValue)
            {
                Delete(o);
            }
        }

        private void Delete(ObjectRecord o)
        {
            if (!Objects.Remove(o.Id))
            {
                return;
            }
            List<KeyValuePair<Guid, object>> keys = o.Values.Where(v => Mp.FindProperty(v.Key).Key).ToList();
            if (keys.Count > 0)
            {
                // Hosted objects are found as objects of a hosted class that hold equal values for
                // every key property of the removed object, not through hosting relationships as
                // the real server tracks them. The removal then recurses into whatever those
                // objects host.
                foreach (ObjectRecord hosted in Objects.Values.Where(h => h.Class.Hosted && keys.All(k => h.Values.ContainsKey(k.Key) && Equals(h.Values[k.Key], k.Value))).ToList())
                {
                    Delete(hosted);
                }
            }
            foreach (RelationshipRecord r in Relationships.Values.Where(r => r.Source == o.Id || r.Target == o.Id).ToList())
            {
                Relationships.Remove(r.Id);
            }
            Perf.RemoveAll(p => p.ObjectId == o.Id);
        }

        public RelationshipRecord UpsertRelationship(MonitoringRelationshipClass rc, Guid sourceId, Guid targetId, Guid? source)
        {
            Guid id = RelationshipIdentity(rc, sourceId, targetId);
            RelationshipRecord r;
            if (!Relationships.TryGetValue(id, out r))
            {
                r = new RelationshipRecord { Id = id, Class = rc, Source = sourceId, Target = targetId };
                Relationships[id] = r;
            }
            if (source.HasValue)
            {
                r.Sources.Add(source.Value);
            }
            return r;
        }

        public void WithdrawRelationship(Guid id, Guid? source)
        {
            RelationshipRecord r;
            if (!Relationships.TryGetValue(id, out r))
            {
                return;
            }
            if (source.HasValue)
            {
                r.Sources.Remove(source.Value);
            }
            if (r.Sources.Count == 0 || !source.HasValue)
            {
                Relationships.Remove(id);
            }
        }

        /// <summary>
        /// Finds the server that a connect names: by name, network name or first label; "localhost",
        /// "." and 127.0.0.1 stand for this machine, on either side.
        /// </summary>
        public ServerRecord FindServer(string serverName)
        {
            if (string.IsNullOrEmpty(serverName))
            {
                return null;
            }
            string wanted = ThisMachine(serverName.Trim());
            // Names are matched only as text, without any DNS lookup, unlike a real connect, which
            // reaches the server over the network. A short name matches when its first
            // dot-separated label equals the first label of a stored server name.
            return Servers.FirstOrDefault(s => Same(ThisMachine(s.Name), wanted) || Same(ThisMachine(s.NetworkName), wanted)
                || Same(ThisMachine(s.Name).Split('.')[0], wanted.Split('.')[0]));
        }

        private static string ThisMachine(string name)
        {
            return name == "." || name == "127.0.0.1" || name.Equals("localhost", StringComparison.OrdinalIgnoreCase) ? Environment.MachineName : name;
        }

        private static bool Same(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
