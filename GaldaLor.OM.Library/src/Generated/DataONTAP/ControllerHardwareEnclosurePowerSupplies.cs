namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    using GaldaLor.OM.Library.SCOM;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.XPath;
    using System.Xml.Schema;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.ConsoleFramework;
    using Microsoft.EnterpriseManagement.Common;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Discovery;
    using Microsoft.EnterpriseManagement.Administration;
    using Microsoft.EnterpriseManagement.OperationsManager;
    using Microsoft.EnterpriseManagement.OperationsManager.Administration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using log4net;
    
    
    /// <Summary>
    ///Generated class of type ControllerHardwareEnclosurePowerSupplies.
    ///</Summary>
    public class ControllerHardwareEnclosurePowerSupplies : CustomMonitoringObject
    {
        #region Private Enum GUIDs
        // unique id for the 'shelfUID' property
        private const string SHELFUID_GUID = "bfee54aa-c3f5-d992-f14b-1fc3b7923698";
        // unique id for the 'DisplayName' property
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        #endregion
        
        #region Private Fields
        /// <summary>
        /// Only used to resolve DisplayName, which is defined on System.Entity, not on the power
        /// supply class.
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// Latches to true on the first non-empty display name and is never reset.
        /// </summary>
        private Boolean isDisplayNameSet;
        #endregion
        
        #region Properties and Keys

        // private fields representing all FIELDS in monitoring class
        private MonitoringClassProperty mc_ShelfUIDProp;
        /// <summary>
        /// Key value; the setter mirrors it into keyValuePairs for CheckKeyValuesSet.
        /// </summary>
        private string mc_ShelfUID;

        // private fields representing all PROPERTIES in monitoring class
        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        // private instance of the KEYS
        private Dictionary<MonitoringClassProperty, object> keyValuePairs = null;

        public bool IsDisplayNameSet
        {
            get { return this.isDisplayNameSet; }
        }

        // public properties for all MC_ properties
        public string MC_ShelfUID
        {
            get { return this.mc_ShelfUID; }
            set {
                this.mc_ShelfUID = value;
                base.SetMonitoringPropertyValue(this.mc_ShelfUIDProp, value);
                // Overwrites the entry seeded in InitVars, so the dictionary always holds exactly
                // one shelfUID entry with the latest value, null included.
                keyValuePairs[this.mc_ShelfUIDProp] = value;
            }
        }
        public string MC_DisplayName
        {
            get { return this.mc_DisplayName; }
            set {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // Null or empty leaves the flag as it was; it never goes back to false.
                if ((value != null) && (!value.ToString().Equals("")))
                {
                    this.isDisplayNameSet = true;
                }
            }
        }

        /// <summary>
        /// Exposes the live dictionary; SetHostKeys on another object can consume it directly.
        /// </summary>
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get { return this.keyValuePairs; }
        }
        #endregion

        #region Constructors
        // Constructors

        // create a new generated instance based on class type
        public ControllerHardwareEnclosurePowerSupplies(ManagementGroup managementGroup) : 
                base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies"))
        {
            // InitVars has to run first: setters index keyValuePairs and use property handles that
            // are null until it does.
            this.InitVars(managementGroup);
        }
        
        /// <summary>
        /// ///Create a new instance of the class with instance data from a base class.
        /// </summary>
        /// <param name="customMonitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerHardwareEnclosurePowerSupplies(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies"))
        {
            // Compares class names only; any other class name, derived or not, is rejected.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerHardwareEnclosurePowerSupplies object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            // Must come before the copies below, which read through the handles it sets.
            this.InitVars(managementGroup);

            // set all FIELDS in object
            this.MC_ShelfUID = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ShelfUIDProp);
            // set all PROPERTIES in object
            this.MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }
        
        /// <summary>
        /// ///Create a new instance of the class with instance data from a MonitoringObject.
        /// </summary>
        /// <param name="monitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerHardwareEnclosurePowerSupplies(MonitoringObject monitoringObject, ManagementGroup managementGroup) : 
                base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies"))
        {
            // No class-name check in this constructor; the source is read with this class's
            // property handles regardless of its type.
            this.InitVars(managementGroup);

            // set all FIELDS in object
            this.MC_ShelfUID = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_ShelfUIDProp);
            // set all PROPERTIES in object
            this.MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }
        
        /// <summary>
        /// ///Create a new instance of the class with a given monitoring class.
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"></param>
        public ControllerHardwareEnclosurePowerSupplies(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(monitoringClass)
        {
            // Property handles are still resolved from the fixed class names, not from the
            // monitoringClass passed in.
            this.InitVars(managementGroup);
        }
        
        #endregion

        #region Initialization
        /// <summary>
        /// Resolves property handles and seeds the key dictionary; every constructor relies on it
        /// before using the MC_ properties.
        /// </summary>
        private void InitVars(ManagementGroup managementGroup)
        {
            this.msEntityClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");
            // FIELDS for monitoring class
            this.mc_ShelfUIDProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies").GetMonitoringProperty("shelfUID");
            // PROPERTIES for monitoring class
            this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");
            // KEYS for base class
            this.keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // mc_ShelfUID is null here, so a new instance fails CheckKeyValuesSet until the key is
            // assigned.
            this.keyValuePairs.Add(this.mc_ShelfUIDProp,this.mc_ShelfUID);
        }
        #endregion

        #region Set Keys

        /// <summary>
        /// ///Sets the value of the key and throws an exception if the value is null or empty
        /// </summary>
        /// <param name="value"></param>
        public void SetKeyShelfUID(string value)
        {
            // Only null and the literal "" are rejected; whitespace passes.
            if ((value == null) || (value.ToString().Equals("")))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            
            this.MC_ShelfUID = value;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// ///CreateType and set its values based on the value of a monitoring class property
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="value"></param>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // Relies on Guid.ToString() giving the lowercase hyphenated form used in the
            // constants.
            switch (prop.Id.ToString())
            {
				case ControllerHardwareEnclosurePowerSupplies.SHELFUID_GUID:
				{
				    this.MC_ShelfUID = (String)value;				    
				    break;
				}
				case ControllerHardwareEnclosurePowerSupplies.DISPLAYNAME_GUID:
				{
				    this.MC_DisplayName = (String)value;				    
				    break;
				}
				default:
				{
				    // Properties that aren't shelfUID or DisplayName, such as host keys, go
				    // straight to the base object without changing fields or keyValuePairs.
				    base.SetMonitoringPropertyValue(prop, value);
				    break;
				}
            }
        }

        /// <summary>
        /// ///Gets the monitoring class associated with this generated class.
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <returns></returns>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupplies");
        }
        
        /// <summary>
        /// ///Sets keys from a dictionary of values for a generated host	
        /// </summary>
        /// <param name="hostKeyValuePairs"></param>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            // Each pair is routed through SetMonitoringPropertyValue, so a host key whose id
            // matches a case here updates the matching field; order follows the dictionary's
            // enumeration.
            foreach(KeyValuePair<MonitoringClassProperty, object> keyValues in hostKeyValuePairs)
            {
                 this.SetMonitoringPropertyValue(keyValues.Key, keyValues.Value);
            }
        }

        /// <summary>
        /// ///Checks whether all key values have been set
        /// </summary>
        /// <returns>true if keys have been set, false otherwise</returns>
        public bool CheckKeyValuesSet()
        {
            // Empty strings count as set; only null entries fail.
            return !this.keyValuePairs.ContainsValue(null);            
        }

        /// <summary>
        /// ///Checks whether the display name has been set
        /// </summary>
        /// <returns></returns>
        public bool CheckDisplayNameSet()
        {
            return this.isDisplayNameSet;
        }

        /// <summary>
        /// ///Gets all objects of this type in the datastore
        /// </summary>
        /// <param name="mg"></param>
        /// <returns></returns>
        public static List<ControllerHardwareEnclosurePowerSupplies> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerHardwareEnclosurePowerSupplies> ret = new List<ControllerHardwareEnclosurePowerSupplies>();
            // Builds each wrapper with the MonitoringObject constructor, repeating class lookups
            // per object.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                ret.Add(new ControllerHardwareEnclosurePowerSupplies(mo, mg));
            }
            return ret;
        }

        /// <summary>
        /// ///Gets all objects of this type in the datastore filtered by the given criteria
        /// </summary>
        /// <param name="mg"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public static List<ControllerHardwareEnclosurePowerSupplies> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerHardwareEnclosurePowerSupplies> ret = new List<ControllerHardwareEnclosurePowerSupplies>();
            // Whatever the criteria return is wrapped without a class check.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                ret.Add(new ControllerHardwareEnclosurePowerSupplies(mo, mg));
            }
            return ret;
        }
        #endregion

    }
}
