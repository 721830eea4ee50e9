// Stands in for the Operations Manager SDK (Microsoft.EnterpriseManagement.Configuration) and
// the management server behind it: management packs, classes, properties and relationship
// classes, all imported from the product's management pack definition (plain XML, see
// ManagementPackDefinition below).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.EnterpriseManagement.Configuration
{
    public abstract class ManagementPackElement
    {
        internal ManagementPackElement(string name, Guid id)
        {
            Name = name;
            Id = id;
        }

        public string Name { get; private set; }
        public Guid Id { get; private set; }

        public override bool Equals(object obj)
        {
            ManagementPackElement other = obj as ManagementPackElement;
            return other != null && other.GetType() == GetType() && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    public class ManagementPack
    {
        internal ManagementPack(string name, Version version, string displayName)
        {
            Name = name;
            Version = version;
            DisplayName = displayName;
            Id = ManagementPackDefinition.NameGuid("mp:" + name);
        }

        public string Name { get; private set; }
        public Version Version { get; private set; }
        internal string DisplayName { get; private set; }
        internal Guid Id { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class MonitoringClass : ManagementPackElement
    {
        internal readonly List<MonitoringClassProperty> OwnProperties = new List<MonitoringClassProperty>();

        internal MonitoringClass(string name, Guid id)
            : base(name, id)
        {
        }

        internal string DisplayName { get; set; }
        /// <summary>The class this one derives from (null for System.Entity).</summary>
        internal MonitoringClass Base { get; set; }
        internal bool Hosted { get; set; }
        /// <summary>A class with exactly one instance, which the management pack itself brings.</summary>
        internal bool Singleton { get; set; }

        /// <summary>This class and its base classes, nearest first.</summary>
        internal IEnumerable<MonitoringClass> Lineage()
        {
            for (MonitoringClass c = this; c != null; c = c.Base)
            {
                yield return c;
            }
        }

        internal bool IsA(MonitoringClass other)
        {
            return Lineage().Any(c => c.Id == other.Id);
        }

        /// <summary>
        /// Finds a property declared on this class or inherited from a base class; throws
        /// ObjectNotFoundException for an unknown name, as the SDK does.
        /// </summary>
        public MonitoringClassProperty GetMonitoringProperty(string propertyName)
        {
            foreach (MonitoringClass c in Lineage())
            {
                MonitoringClassProperty p = c.OwnProperties.FirstOrDefault(x => x.Name == propertyName);
                if (p != null)
                {
                    return p;
                }
            }
            throw new Microsoft.EnterpriseManagement.Common.ObjectNotFoundException(
                "Class " + Name + " has no property " + propertyName);
        }

        internal ReadOnlyCollection<MonitoringClassProperty> GetMonitoringProperties()
        {
            return Lineage().SelectMany(c => c.OwnProperties).ToList().AsReadOnly();
        }
    }

    public class MonitoringClassProperty : ManagementPackElement
    {
        internal MonitoringClassProperty(string name, Guid id, MonitoringClass parent, string type, bool key)
            : base(name, id)
        {
            ParentElement = parent;
            Type = type;
            Key = key;
        }

        internal MonitoringClass ParentElement { get; private set; }
        internal bool Key { get; private set; }
        /// <summary>string, int, double, decimal, bool or datetime.</summary>
        internal string Type { get; private set; }

        /// <summary>Brings a value into this property's type, as the server stores it.</summary>
        internal object Coerce(object value)
        {
            if (value == null)
            {
                return null;
            }
            try
            {
                switch (Type)
                {
                    case "int": return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    case "double": return Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    case "decimal": return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
                    case "bool": return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                    case "datetime": return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
                    default: return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Value '" + value + "' does not fit property " + ParentElement.Name + "." + Name + " of type " + Type, ex);
            }
        }

        internal string Format(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("o", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal object Parse(string text)
        {
            switch (Type)
            {
                case "int": return int.Parse(text, CultureInfo.InvariantCulture);
                case "double": return double.Parse(text, CultureInfo.InvariantCulture);
                case "decimal": return decimal.Parse(text, CultureInfo.InvariantCulture);
                case "bool": return bool.Parse(text);
                case "datetime": return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                default: return text;
            }
        }
    }

    public class MonitoringRelationshipClass : ManagementPackElement
    {
        internal MonitoringRelationshipClass(string name, Guid id)
            : base(name, id)
        {
        }

        internal MonitoringClass Source { get; set; }
        internal MonitoringClass Target { get; set; }
    }

    /// <summary>Criteria over management packs, e.g. "Name = 'DataONTAP'".</summary>
    public class ManagementPackCriteria
    {
        public ManagementPackCriteria(string criteria)
        {
            Expression = Microsoft.EnterpriseManagement.CriteriaExpression.Parse(criteria);
        }

        internal Microsoft.EnterpriseManagement.CriteriaExpression Expression { get; private set; }
    }

    /// <summary>
    /// The management packs imported into the management group, read from the product's
    /// management pack definition. Format (plain XML, one file):
    /// <code>
    /// &lt;ManagementPacks&gt;
    ///   &lt;ManagementPack Name="DataONTAP" Version="3.1.0.0" DisplayName="..."&gt;
    ///     &lt;ClassType ID="DataONTAP.Controller" Base="System.Entity" Hosted="false"&gt;
    ///       &lt;Property ID="ipAddress" Guid="5c6d1000-..." Type="string" Key="true" /&gt;
    ///     &lt;/ClassType&gt;
    ///     &lt;RelationshipType ID="..." Source="class" Target="class" /&gt;
    ///   &lt;/ManagementPack&gt;
    /// &lt;/ManagementPacks&gt;
    /// </code>
    /// Singleton="true": the class has one instance from the start (a group the pack defines).
    /// Property types: string (default), int, double, decimal, bool, datetime. Classes and
    /// relationship types get an Id derived from their name unless they carry a Guid attribute.
    /// </summary>
    internal sealed class ManagementPackDefinition
    {
        public const string FileName = "GaldaLor.ManagementPack.xml";

        public readonly List<ManagementPack> Packs = new List<ManagementPack>();
        public readonly Dictionary<string, MonitoringClass> Classes = new Dictionary<string, MonitoringClass>(StringComparer.Ordinal);
        public readonly Dictionary<Guid, MonitoringClassProperty> Properties = new Dictionary<Guid, MonitoringClassProperty>();
        public readonly Dictionary<string, MonitoringRelationshipClass> Relationships = new Dictionary<string, MonitoringRelationshipClass>(StringComparer.Ordinal);

        /// <summary>A stable Guid for a name (MD5 of its UTF-8 bytes).</summary>
        internal static Guid NameGuid(string name)
        {
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                return new Guid(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(name)));
            }
        }

        public static ManagementPackDefinition Load(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Management pack definition not found", path);
            }
            XDocument doc = XDocument.Load(path);
            ManagementPackDefinition def = new ManagementPackDefinition();
            Dictionary<MonitoringClass, string> bases = new Dictionary<MonitoringClass, string>();
            List<Tuple<MonitoringRelationshipClass, string, string>> ends = new List<Tuple<MonitoringRelationshipClass, string, string>>();

            foreach (XElement mpElement in doc.Root.Elements("ManagementPack"))
            {
                ManagementPack mp = new ManagementPack(
                    (string)mpElement.Attribute("Name"),
                    new Version((string)mpElement.Attribute("Version") ?? "1.0.0.0"),
                    (string)mpElement.Attribute("DisplayName") ?? (string)mpElement.Attribute("Name"));
                def.Packs.Add(mp);

                foreach (XElement classElement in mpElement.Elements("ClassType"))
                {
                    string name = (string)classElement.Attribute("ID");
                    MonitoringClass mc = new MonitoringClass(name, IdOf(classElement, "class:" + name));
                    mc.DisplayName = (string)classElement.Attribute("DisplayName") ?? name;
                    mc.Hosted = (bool?)classElement.Attribute("Hosted") ?? false;
                    mc.Singleton = (bool?)classElement.Attribute("Singleton") ?? false;
                    string baseName = (string)classElement.Attribute("Base");
                    if (!string.IsNullOrEmpty(baseName))
                    {
                        bases[mc] = baseName;
                    }
                    foreach (XElement propertyElement in classElement.Elements("Property"))
                    {
                        string propertyName = (string)propertyElement.Attribute("ID");
                        MonitoringClassProperty p = new MonitoringClassProperty(
                            propertyName,
                            IdOf(propertyElement, "property:" + name + "." + propertyName),
                            mc,
                            ((string)propertyElement.Attribute("Type") ?? "string").ToLowerInvariant(),
                            (bool?)propertyElement.Attribute("Key") ?? false);
                        mc.OwnProperties.Add(p);
                        def.Properties.Add(p.Id, p);
                    }
                    def.Classes.Add(name, mc);
                }

                foreach (XElement relElement in mpElement.Elements("RelationshipType"))
                {
                    string name = (string)relElement.Attribute("ID");
                    MonitoringRelationshipClass rc = new MonitoringRelationshipClass(name, IdOf(relElement, "relationship:" + name));
                    ends.Add(Tuple.Create(rc, (string)relElement.Attribute("Source"), (string)relElement.Attribute("Target")));
                    def.Relationships.Add(name, rc);
                }
            }

            foreach (KeyValuePair<MonitoringClass, string> pair in bases)
            {
                pair.Key.Base = def.FindClass(pair.Value, path);
            }
            foreach (Tuple<MonitoringRelationshipClass, string, string> end in ends)
            {
                end.Item1.Source = def.FindClass(end.Item2, path);
                end.Item1.Target = def.FindClass(end.Item3, path);
            }
            return def;
        }

        /// <summary>The class of that name; an unknown name is bad data in the file at path.</summary>
        internal MonitoringClass FindClass(string name, string path)
        {
            MonitoringClass mc;
            if (name == null || !Classes.TryGetValue(name, out mc))
            {
                throw new InvalidDataException(path + ": unknown class " + name);
            }
            return mc;
        }

        private static Guid IdOf(XElement element, string fallbackName)
        {
            string guid = (string)element.Attribute("Guid");
            return string.IsNullOrEmpty(guid) ? NameGuid(fallbackName) : new Guid(guid);
        }

        public MonitoringClassProperty FindProperty(Guid id)
        {
            MonitoringClassProperty p;
            return Properties.TryGetValue(id, out p) ? p : null;
        }
    }
}
