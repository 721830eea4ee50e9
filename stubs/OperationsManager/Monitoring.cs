// Stands in for the Operations Manager SDK (Microsoft.EnterpriseManagement.Monitoring) and the
// management server behind it: monitoring objects read from the store, new objects built by
// discovery code, relationships, criteria and performance data.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Microsoft.EnterpriseManagement.Configuration;

namespace Microsoft.EnterpriseManagement.Monitoring
{
    public enum HealthState
    {
        Uninitialized = 0,
        Success = 1,
        Warning = 2,
        Error = 3,
    }

    /// <summary>An object of the management group as read from the server (a snapshot of its values).</summary>
    public class MonitoringObject
    {
        internal readonly ManagementGroup Group;
        internal readonly MonitoringClass Class;
        internal readonly Dictionary<Guid, object> Values;

        internal MonitoringObject(ManagementGroup group, ObjectRecord record)
        {
            Group = group;
            Class = record.Class;
            Values = new Dictionary<Guid, object>(record.Values);
            Id = record.Id;
            HealthState = record.Health;
        }

        public Guid Id { get; private set; }
        public HealthState HealthState { get; private set; }

        /// <summary>The key values of the object, as the server names it.</summary>
        public string Name
        {
            get { return ObjectNaming.NameOf(Group.Definition, Class, Values); }
        }

        public object GetMonitoringPropertyValue(MonitoringClassProperty property)
        {
            object value;
            return Values.TryGetValue(property.Id, out value) ? value : null;
        }

        /// <summary>Relationships whose source is this object.</summary>
        public ReadOnlyCollection<MonitoringRelationshipObject> GetMonitoringRelationshipObjectsWhereSource()
        {
            return Group.RelationshipsOf(Id, true);
        }

        public void InsertCustomMonitoringPerformanceData(CustomMonitoringPerformanceData performanceData)
        {
            InsertCustomMonitoringPerformanceData(new List<CustomMonitoringPerformanceData> { performanceData });
        }

        public void InsertCustomMonitoringPerformanceData(IList<CustomMonitoringPerformanceData> performanceData)
        {
            Group.InsertPerformanceData(Id, performanceData);
        }
    }

    /// <summary>The result of GetMonitoringObjects.</summary>
    public class MonitoringObjectCollection : ReadOnlyCollection<MonitoringObject>
    {
        internal MonitoringObjectCollection(IList<MonitoringObject> list)
            : base(list)
        {
        }
    }

    /// <summary>An object built by discovery code, to be committed through a connector.</summary>
    public class CustomMonitoringObject
    {
        internal readonly Dictionary<Guid, object> Values = new Dictionary<Guid, object>();
        internal readonly Dictionary<Guid, MonitoringClassProperty> Properties = new Dictionary<Guid, MonitoringClassProperty>();

        public CustomMonitoringObject(MonitoringClass monitoringClass)
        {
            if (monitoringClass == null)
            {
                throw new ArgumentNullException("monitoringClass");
            }
            MonitoringClass = monitoringClass;
        }

        public MonitoringClass MonitoringClass { get; private set; }

        /// <summary>The id the object has (or will have) in the management group, once its keys are set.</summary>
        public Guid? Id
        {
            get
            {
                if (!Properties.Values.Any(p => p.Key))
                {
                    return null;
                }
                return ObjectNaming.Identity(MonitoringClass, Values.Select(v => new KeyValuePair<MonitoringClassProperty, object>(Properties[v.Key], v.Value)));
            }
        }

        public string Name
        {
            get { return ObjectNaming.NameOf(Properties, MonitoringClass, Values); }
        }

        public object GetMonitoringPropertyValue(MonitoringClassProperty property)
        {
            object value;
            return Values.TryGetValue(property.Id, out value) ? value : null;
        }

        public void SetMonitoringPropertyValue(MonitoringClassProperty property, object value)
        {
            if (property == null)
            {
                throw new ArgumentNullException("property");
            }
            Properties[property.Id] = property;
            Values[property.Id] = value;
        }
    }

    internal static class ObjectNaming
    {
        /// <summary>
        /// An object's id follows from its class and its key values (its own keys and the keys of
        /// its hosts), so discovering the same thing twice gives the same object.
        /// </summary>
        public static Guid Identity(MonitoringClass monitoringClass, IEnumerable<KeyValuePair<MonitoringClassProperty, object>> values)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder("object:").Append(monitoringClass.Name);
            foreach (KeyValuePair<MonitoringClassProperty, object> pair in values.Where(v => v.Key != null && v.Key.Key && v.Value != null).OrderBy(v => v.Key.Id))
            {
                sb.Append('|').Append(pair.Key.Id).Append('=').Append(pair.Key.Format(pair.Key.Coerce(pair.Value)));
            }
            return ManagementPackDefinition.NameGuid(sb.ToString());
        }

        public static string NameOf(ManagementPackDefinition mp, MonitoringClass mc, IDictionary<Guid, object> values)
        {
            Dictionary<Guid, MonitoringClassProperty> properties = new Dictionary<Guid, MonitoringClassProperty>();
            foreach (Guid id in values.Keys)
            {
                MonitoringClassProperty p = mp.FindProperty(id);
                if (p != null)
                {
                    properties[id] = p;
                }
            }
            return NameOf(properties, mc, values);
        }

        /// <summary>The object's own key values (else all its key values) joined by ';', or the class name.</summary>
        public static string NameOf(IDictionary<Guid, MonitoringClassProperty> properties, MonitoringClass mc, IDictionary<Guid, object> values)
        {
            List<KeyValuePair<Guid, object>> keys = values.Where(v => properties.ContainsKey(v.Key) && properties[v.Key].Key && v.Value != null).ToList();
            List<KeyValuePair<Guid, object>> own = keys.Where(v => mc.IsA(properties[v.Key].ParentElement)).ToList();
            List<KeyValuePair<Guid, object>> chosen = own.Count > 0 ? own : keys;
            if (chosen.Count == 0)
            {
                return mc.Name;
            }
            return string.Join(";", chosen.Select(v => Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>Criteria over the objects of one class (and the classes derived from it).</summary>
    public class MonitoringObjectCriteria
    {
        /// <summary>The properties that the criteria names, resolved once.</summary>
        private readonly Dictionary<string, MonitoringClassProperty> properties = new Dictionary<string, MonitoringClassProperty>();

        /// <summary>Each criteria property names a property of the class (or of a base class).</summary>
        public MonitoringObjectCriteria(string criteria, MonitoringClass monitoringClass)
        {
            if (monitoringClass == null)
            {
                throw new ArgumentNullException("monitoringClass");
            }
            MonitoringClass = monitoringClass;
            Expression = CriteriaExpression.Parse(criteria);
            foreach (string name in Expression.PropertyNames())
            {
                try
                {
                    properties[name] = monitoringClass.GetMonitoringProperty(name);
                }
                catch (Microsoft.EnterpriseManagement.Common.ObjectNotFoundException)
                {
                    throw new Microsoft.EnterpriseManagement.Common.InvalidCriteriaException(
                        "Class " + monitoringClass.Name + " has no property " + name + " (criteria '" + criteria + "')");
                }
            }
        }

        public MonitoringClass MonitoringClass { get; private set; }
        internal CriteriaExpression Expression { get; private set; }

        internal bool Matches(MonitoringObject mo)
        {
            return Expression.Evaluate(delegate (string name, out object value)
            {
                value = mo.GetMonitoringPropertyValue(properties[name]);
                return true;
            });
        }
    }

    public class MonitoringRelationshipObject
    {
        internal MonitoringRelationshipObject(MonitoringObject target)
        {
            TargetMonitoringObject = target;
        }

        public MonitoringObject TargetMonitoringObject { get; private set; }
    }

    /// <summary>A relationship built by discovery code; its ends are new or existing objects.</summary>
    public class CustomMonitoringRelationshipObject
    {
        internal object SourceEnd, TargetEnd;

        public CustomMonitoringRelationshipObject(MonitoringRelationshipClass relationshipClass)
        {
            if (relationshipClass == null)
            {
                throw new ArgumentNullException("relationshipClass");
            }
            MonitoringRelationshipClass = relationshipClass;
        }

        public MonitoringRelationshipClass MonitoringRelationshipClass { get; private set; }

        public void SetSource(CustomMonitoringObject source) { SourceEnd = source; }
        public void SetTarget(MonitoringObject target) { TargetEnd = target; }
    }

    /// <summary>One performance sample to insert on a monitoring object.</summary>
    public class CustomMonitoringPerformanceData
    {
        public CustomMonitoringPerformanceData(string objectName, string counterName, double value)
        {
            ObjectName = objectName;
            CounterName = counterName;
            Value = value;
            InstanceName = "";
            TimeSampled = DateTime.UtcNow;
        }

        public string ObjectName { get; set; }
        public string CounterName { get; set; }
        public string InstanceName { get; set; }
        public double Value { get; set; }
        public DateTime TimeSampled { get; set; }
    }

    /// <summary>Criteria over performance series: ObjectName, CounterName, InstanceName, MonitoringObjectId.</summary>
    public class MonitoringPerformanceDataCriteria
    {
        public MonitoringPerformanceDataCriteria(string criteria)
        {
            Expression = CriteriaExpression.Parse(criteria);
        }

        internal CriteriaExpression Expression { get; private set; }
    }

    /// <summary>One performance series: the samples of one counter of one instance on one object.</summary>
    public class MonitoringPerformanceData
    {
        private readonly ManagementGroup group;

        internal MonitoringPerformanceData(ManagementGroup group, Guid objectId, string objectName, string counterName, string instanceName)
        {
            this.group = group;
            MonitoringObjectId = objectId;
            ObjectName = objectName;
            CounterName = counterName;
            InstanceName = instanceName;
        }

        internal Guid MonitoringObjectId { get; private set; }
        internal string ObjectName { get; private set; }
        internal string CounterName { get; private set; }
        public string InstanceName { get; private set; }

        /// <summary>The samples taken between the two times (inclusive), oldest first.</summary>
        public ReadOnlyCollection<MonitoringPerformanceDataValue> GetValues(DateTime startTime, DateTime endTime)
        {
            return group.PerformanceValues(this, startTime.ToUniversalTime(), endTime.ToUniversalTime());
        }
    }

    public class MonitoringPerformanceDataValue
    {
        internal MonitoringPerformanceDataValue(DateTime timeSampled, double? sampleValue)
        {
            TimeSampled = timeSampled;
            SampleValue = sampleValue;
        }

        public DateTime TimeSampled { get; private set; }
        public double? SampleValue { get; private set; }
    }

    /// <summary>The outcome of a task run by a management server (e.g. device discovery).</summary>
    public class MonitoringTaskResult
    {
        internal MonitoringTaskResult(int errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }

        public int ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }
    }
}
