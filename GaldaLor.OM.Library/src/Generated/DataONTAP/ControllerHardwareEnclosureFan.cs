/*
 * Wraps one monitoring object of class DataONTAP.Controller.Hardware.Enclosure.Fan and exposes its
 * fanID, fanUID and DisplayName as typed properties. Each property setter updates a cached field
 * and also writes the value into the base CustomMonitoringObject, so both stay in step. fanUID is
 * the key property: it is tracked in keyValuePairs, and CheckKeyValuesSet reports whether it has
 * been set. Every constructor first calls InitVars, which resolves the property handles and
 * creates the key map that the setters need. The static GetGeneratedObjects methods query a
 * management group and wrap each result.
 */
namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    using System;
    using System.Collections.Generic;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Monitoring;
    using Microsoft.EnterpriseManagement.Configuration;
    using GaldaLor.OM.Library.SCOM;

    public class ControllerHardwareEnclosureFan : CustomMonitoringObject
    {
        /// <summary>
        /// These are compared with prop.Id.ToString(), which gives lowercase hyphenated text, so
        /// they only match if they are written in that same form.
        /// </summary>
        private const string FANID_GUID = "a63893cf-e1ea-c836-dac2-a5836146448e";
        private const string FANUID_GUID = "4f1df412-d9ba-2152-8c73-8c59522642a0";
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        /// <summary>
        /// System.Entity is the class that defines DisplayName, so the DisplayName handle is looked
        /// up here and not on the Fan class.
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// Only the MC_DisplayName setter changes this, and it only ever sets it to true. Once a
        /// non-empty name has been seen, the flag stays true.
        /// </summary>
        private bool isDisplayNameSet = false;

        private MonitoringClassProperty mc_FanIDProp;
        private int mc_FanID;
        private MonitoringClassProperty mc_FanUIDProp;
        private string mc_FanUID;
        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        /// <summary>
        /// Holds one entry, fanUID mapped to its current value. CheckKeyValuesSet tests it for null
        /// values.
        /// </summary>
        private Dictionary<MonitoringClassProperty,Object> keyValuePairs;

        public bool IsDisplayNameSet
        {
            get { return isDisplayNameSet; }
        }

        public int MC_FanID
        {
            get { return this.mc_FanID; }
            set
            {
                this.mc_FanID = value;
                // Calls the base implementation on purpose. This class's own
                // SetMonitoringPropertyValue routes known property ids back into these setters.
                base.SetMonitoringPropertyValue(this.mc_FanIDProp, value);
            }
        }
        public string MC_FanUID
        {
            get { return this.mc_FanUID; }
            set
            {
                this.mc_FanUID = value;
                base.SetMonitoringPropertyValue(this.mc_FanUIDProp, value);
                // Keeps the key map in step, so CheckKeyValuesSet sees the new value. Assigning
                // null here makes that check false again.
                this.keyValuePairs[this.mc_FanUIDProp] = value;
            }
        }
        public string MC_DisplayName
        {
            get { return this.mc_DisplayName; }
            set
            {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // A null or empty name leaves the flag unchanged. For example, setting "Fan 1" and
                // then null still reports the name as set, while the cached field and the base
                // property become null.
                if (value != null && !value.ToString().Equals(""))
                {
                    this.isDisplayNameSet = true;
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Changes a caller makes to it affect
        /// CheckKeyValuesSet.
        /// </summary>
        public Dictionary<MonitoringClassProperty, Object> KeyValuePairs
        {
            get { return this.keyValuePairs; }
        }

        /// <summary>
        /// Creates a new instance of a CustomMonitoringObject of class ControllerHardwareEnclosureFan
        /// </summary>
        public ControllerHardwareEnclosureFan(ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fan"))
        {
            // Without this, the property handles stay null and the key map is never created, so
            // any setter call would fail.
            InitVars(managementGroup);
        }

        /// <summary>
        /// Creates a new instance of a CustomMonitoringObject of class ControllerHardwareEnclosureFan
        /// </summary>
        /// <param name="customMonitoringObject"></param>
        public ControllerHardwareEnclosureFan(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fan"))
        {
            // Guards the copy: only an object whose monitoring class name matches the Fan class is
            // accepted. Any other class throws before any value is read.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerHardwareEnclosureFan object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }
            // Must run before the assignments below, because they pass the property handles and
            // write to keyValuePairs.
            InitVars(managementGroup);
            try
            {
                this.MC_FanID = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_FanIDProp);
            }
            catch (NullReferenceException)
            {
                //This means the value from the customMonitoringObject is null.  Since C# can't assign a value of 
                //null to an int, this will assign the default value of an int (0).
            }
            // A stored null comes through the string cast as null, so fanUID may stay unset.
            // CheckKeyValuesSet then returns false.
            this.MC_FanUID = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_FanUIDProp);
            this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Creates a new instance of a CustomMonitoringObject of class ControllerHardwareEnclosureFan
        /// </summary>
        /// <param name="monitoringObject"></param>
        public ControllerHardwareEnclosureFan(Microsoft.EnterpriseManagement.Monitoring.MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fan"))
        {
            // Unlike the CustomMonitoringObject overload, this one does not compare class names
            // before copying the values.
            InitVars(managementGroup);
            try
            {
                this.MC_FanID = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_FanIDProp);
            }
            catch (NullReferenceException)
            {
                //This means the value from the monitoringObject is null.  Since C# can't assign a value of 
                //null to an int, this will assign the default value of an int (0).
            }
            this.MC_FanUID = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_FanUIDProp);
            this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Creates a new instance of a CustomMonitoringObject of class ControllerHardwareEnclosureFan
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"></param>
        public ControllerHardwareEnclosureFan(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            // The caller chooses the base class here, but InitVars still takes the fanID and
            // fanUID handles from the Fan class.
            InitVars(managementGroup);
        }

        /// <summary>
        /// Initializes the entity class and monitoring class properties
        /// </summary>
        /// <param name="managementGroup"></param>
        private void InitVars(ManagementGroup managementGroup)
        {
            this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            // Each Utils.GetMonitoringClass call queries the management group again. It throws
            // ApplicationException if the class cannot be found.
            this.mc_FanIDProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fan").GetMonitoringProperty("fanID");

            this.mc_FanUIDProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fan").GetMonitoringProperty("fanUID");

            this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");

            this.keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // Seeds the key map with the current fanUID field, which is null at this point in
            // every constructor. A new object therefore reports its keys as unset until fanUID is
            // assigned.
            this.keyValuePairs.Add(this.mc_FanUIDProp, this.mc_FanUID);
        }

        /// <summary>
        /// Sets the value of the key fanUID... Setting the value of fanUID explicitly will allow you to set the values of the other properties.
        /// </summary>
        public void SetKeyFanUID(string value)
        {
            // Only null and the empty string are rejected. A string of spaces passes and becomes
            // the key.
            if (value == null || value.ToString().Equals(""))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }

            this.MC_FanUID = value;
        }

        /// <summary>
        /// Routes a property by its id. Known ids go through the typed setters, so the cached
        /// fields, the flag and the key map stay in step. Values are cast directly: an int id given
        /// the string "3" throws InvalidCastException, and a null for fanID throws
        /// NullReferenceException.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            Guid g = prop.Id;
            switch (g.ToString())
            {
                case FANID_GUID:
                    this.MC_FanID = (int)value;
                    break;
                case FANUID_GUID:
                    this.MC_FanUID = (string)value;
                    break;
                case DISPLAYNAME_GUID:
                    this.MC_DisplayName = (string)value;
                    break;
                // Other properties reach the base object only, with no cached field to update.
                default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }

        /// <summary>
        /// Gets the monitoring class ControllerHardwareEnclosureFan
        /// </summary>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fan");
        }

        /// <summary>
        /// Every entry goes through the id dispatch above. Fan properties among the host keys
        /// update the typed fields, and the rest are stored only on the base object.
        /// </summary>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            foreach (KeyValuePair<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> kvp in hostKeyValuePairs)
            {
                this.SetMonitoringPropertyValue(kvp.Key, kvp.Value);
            }
        }

        public bool CheckKeyValuesSet()
        {
            // Only a null fanUID counts as missing. An empty string assigned through MC_FanUID
            // passes this check, even though SetKeyFanUID would reject it.
            return !this.keyValuePairs.ContainsValue(null);
        }

        public bool CheckDisplayNameSet()
        {
            return this.isDisplayNameSet;
        }

        public static List<ControllerHardwareEnclosureFan> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerHardwareEnclosureFan> retList = new List<ControllerHardwareEnclosureFan>();
            
            // Loads every instance of the Fan class in the group and wraps each one through the
            // MonitoringObject constructor, which copies its three values.
            foreach (MonitoringObject monitoringObject in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                retList.Add(new ControllerHardwareEnclosureFan(monitoringObject, mg));
            }

            return retList;
        }

        public static List<ControllerHardwareEnclosureFan> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerHardwareEnclosureFan> retList = new List<ControllerHardwareEnclosureFan>();

            // The wrapping constructor does no class-name check. The list holds one wrapper for
            // each object the criteria return, whatever class it belongs to.
            foreach (MonitoringObject monitoringObject in mg.GetMonitoringObjects(criteria))
            {
                retList.Add(new ControllerHardwareEnclosureFan(monitoringObject, mg));
            }

            return retList;
        }
    }
}
