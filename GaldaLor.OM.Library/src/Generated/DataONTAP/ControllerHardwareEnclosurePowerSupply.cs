using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.SCOM;
using DefinedSDKLib = GaldaLor.OM.Library.Generated.DataONTAP;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    /// <summary>
    /// Typed wrapper over a "DataONTAP.Controller.Hardware.Enclosure.PowerSupply" object. Each
    /// property setter keeps the typed field and the underlying monitoring property value in step,
    /// so reading the field and reading the base object give the same value.
    /// </summary>
    public class ControllerHardwareEnclosurePowerSupply : CustomMonitoringObject
    {
        /// <summary>
        /// These ids are compared against prop.Id.ToString(), so they must stay in the same
        /// lowercase, hyphenated form that Guid.ToString() produces, or the switch will never
        /// match.
        /// </summary>
        private const string POWERSUPPLYID_GUID = "74b053c2-6381-2416-eb1f-8be2f9ca0b14";
        private const string SERIALNUMBER_GUID = "18bb9db6-9832-fb64-38a3-9231a3861258";
        private const string POWERSUPPLYUID_GUID = "27c29216-651a-dcd4-8a96-489b80d078b1";
        /// <summary>
        /// DisplayName belongs to "System.Entity", so this id matches the same constant in
        /// ControllerGroup.
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        private MonitoringClass msEntityClass;

        private bool isDisplayNameSet = false;

        //Defining properties
        private MonitoringClassProperty mc_PowerSupplyIDProp;
        private int mc_PowerSupplyID;
        private MonitoringClassProperty mc_SerialNumberProp;
        private string mc_SerialNumber;
        private MonitoringClassProperty mc_PowerSupplyUIDProp;
        private string mc_PowerSupplyUID;
        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        /// <summary>
        /// Holds one entry per key property. A null value marks a key that has not been set yet,
        /// which is how CheckKeyValuesSet reports it.
        /// </summary>
        private Dictionary<MonitoringClassProperty, object> keyValuePairs;
        public bool IsDisplayNameSet
        {
            get { return isDisplayNameSet; }
        }

        /// <summary>
        /// Non key property
        /// </summary>
        public int MC_PowerSupplyID
        {
            get
            {
                return mc_PowerSupplyID;
            }
            set
            {
                mc_PowerSupplyID = value;
                // The typed field is assigned first and the base value second, so both hold the
                // same value after the setter runs.
                base.SetMonitoringPropertyValue(mc_PowerSupplyIDProp, value);
            }
        }



        /// <summary>
        /// Non key property
        /// </summary>
        public string MC_SerialNumber
        {
            get
            {
                return mc_SerialNumber;
            }
            set
            {
                mc_SerialNumber = value;
                base.SetMonitoringPropertyValue(mc_SerialNumberProp, value);
            }
        }


        /// <summary>
        /// Key property
        /// </summary>
        public string MC_PowerSupplyUID
        {
            get
            {
                return mc_PowerSupplyUID;
            }
            set
            {
                mc_PowerSupplyUID = value;
                base.SetMonitoringPropertyValue(mc_PowerSupplyUIDProp, value);
                // The key dictionary is updated only here, so assigning the field directly would
                // leave CheckKeyValuesSet reporting the key as unset.
                keyValuePairs[mc_PowerSupplyUIDProp] = value;
            }
        }


        /// <summary>
        /// Non key property
        /// </summary>
        public string MC_DisplayName
        {
            get
            {
                return mc_DisplayName;
            }
            set
            {
                mc_DisplayName = value;
                base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);
                // Null and "" leave the flag unchanged. Once the flag is true it never goes back
                // to false, even if the name is later cleared.
                if(value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }


        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get { return keyValuePairs; }
        }

        /// <summary>
        /// Constructor: Constructs a default, new PowerSupply object.
        /// </summary>
        /// <param name="managementGroup"></param>
        public ControllerHardwareEnclosurePowerSupply(ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply"))
        {
            InitVars(managementGroup);
            
            
            
        }

        /// <summary>
        /// Constructor: Constructs a ControllerHardwareEnclosurePowerSupply object based on a CustomMonitoringObject
        /// </summary>
        /// <param name="customMonitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerHardwareEnclosurePowerSupply(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply"))
        {
            // Classes are compared by Name rather than by reference, because the base class was
            // looked up again from managementGroup.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerHardwareEnclosurePowerSupply object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            // Runs after the class check and before any property copy, because the setters need
            // the property handles and the key dictionary that InitVars creates.
            InitVars(managementGroup);


            // The id is read inside a try because unboxing a missing (null) value into int throws
            // NullReferenceException. When that happens the id stays at 0.
            try
            {
                MC_PowerSupplyID = (int)customMonitoringObject.GetMonitoringPropertyValue(mc_PowerSupplyIDProp);
            }
            catch(NullReferenceException)
            {
            	
            }


            // For the string properties, a null value is copied as null and nothing is thrown.
            MC_SerialNumber = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_SerialNumberProp);


            // Copying the key through its setter also records it in keyValuePairs.
            MC_PowerSupplyUID = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_PowerSupplyUIDProp);


            MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);


            
        }

        /// <summary>
        /// Constructor: Constructs a ControllerHardwareEnclosurePowerSupply object based on a MonitoringObject
        /// </summary>
        /// <param name="monitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerHardwareEnclosurePowerSupply(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply"))
        {
            InitVars(managementGroup);


            try
            {
                // Same as the CustomMonitoringObject constructor: if powerSupplyID is missing, the
                // field is left at 0.
                MC_PowerSupplyID = (int)monitoringObject.GetMonitoringPropertyValue(mc_PowerSupplyIDProp);
            }
            catch (NullReferenceException)
            {
                
            }

            MC_SerialNumber = (string)monitoringObject.GetMonitoringPropertyValue(mc_SerialNumberProp);


            MC_PowerSupplyUID = (string)monitoringObject.GetMonitoringPropertyValue(mc_PowerSupplyUIDProp);


            MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }



        /// <summary>
        /// Constructor: Constructs a ControllerHardwareEnclosurePowerSupply object based on a monitoring class.
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"> The monitoring class of which to create a ControllerHardwareEnclosurePowerSupply object </param>
        public ControllerHardwareEnclosurePowerSupply(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            // This constructor skips the class-name check, so the caller is responsible for
            // passing a compatible class.
            InitVars(managementGroup);
        }

        /// <summary>
        /// Initializes the monitoring class and properties of this object
        /// </summary>
        /// <param name="managementGroup"></param>
        private void InitVars(ManagementGroup managementGroup)
        {

            // DisplayName is looked up on "System.Entity" rather than on the power supply class,
            // because that is the class where the property is declared.
            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");


            
            mc_PowerSupplyIDProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply").GetMonitoringProperty("powerSupplyID");
            
            
            
            mc_SerialNumberProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply").GetMonitoringProperty("serialNumber");
            
            
            
            mc_PowerSupplyUIDProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply").GetMonitoringProperty("powerSupplyUID");
            
            
            
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");

            


            keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // The key is seeded with its current field value, which is null at construction, so
            // CheckKeyValuesSet returns false until the UID is assigned.
            keyValuePairs.Add(mc_PowerSupplyUIDProp, mc_PowerSupplyUID);
            
        }

        /// <summary>
        /// Sets the key monitoring property value - powerSupplyUID.
        /// Throws an exception of value is invalid
        /// </summary>
        public void SetKeyPowerSupplyUID(string value)
        {
            // Only this setter rejects null and "". Assigning MC_PowerSupplyUID directly accepts
            // either.
            if (value == null || value.ToString().Equals(""))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }

            MC_PowerSupplyUID = value;
        }

        /// <summary>
        /// Sets the monitoring property value for property prop
        /// Checks for this class specifically if the property is a host or manager key and assigns the specific field of this class for that host or manager key
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="value"></param>
        public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            
            
            // Known properties are routed through their typed setters and then return, so the base
            // method is called only once, from inside the setter. Any other property falls through
            // to the base method.
            switch(prop.Id.ToString())
            {
                case POWERSUPPLYID_GUID:
                    // The value must be a boxed int. A null value, or any other type, throws here.
                    MC_PowerSupplyID = (int)value;
                    return;
                case SERIALNUMBER_GUID:
                    MC_SerialNumber = (string)value;
                    return;
                case POWERSUPPLYUID_GUID:
                    MC_PowerSupplyUID = (string)value;
                    return;
                case DISPLAYNAME_GUID:
                    MC_DisplayName = (string)value;
                    return;
            }

            base.SetMonitoringPropertyValue(prop, value);

        }

        /// <summary>
        /// Gets the monitoring class "DataONTAP.Controller.Hardware.Enclosure.PowerSupply" for the current management group of type management group
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <returns></returns>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.PowerSupply");
        }

        /// <summary>
        /// Sets the value for host key properties. The Dictionary should contain all host key properties
        /// Key: MonitoringClassProperty - the key value type
        /// Value: The value of the key value type
        /// </summary>
        /// <param name="hostKeyValuePairs"></param>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            // Each entry goes through the routing in SetMonitoringPropertyValue, so setting the
            // UID this way also updates the key dictionary.
            foreach (KeyValuePair<MonitoringClassProperty, object> keyValuePair in hostKeyValuePairs)
            {
                SetMonitoringPropertyValue(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// Checks if this objects' key value class properties are set properly on this CustomMonitoringObject object
        /// </summary>
        /// <returns></returns>
        public bool CheckKeyValuesSet()
        {
            // The check is per value, so a UID of "" still counts as set.
            return !keyValuePairs.ContainsValue(null);
        }

        /// <summary>
        /// Checks if this objects' display name set property is set properly on this CustomMonitoringObject object
        /// </summary>
        /// <returns></returns>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Gets all monitoring object generated by this class in it's current scope (management group)
        /// </summary>
        /// <returns></returns>
        public static List<ControllerHardwareEnclosurePowerSupply> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerHardwareEnclosurePowerSupply> power_supplys = new List<ControllerHardwareEnclosurePowerSupply>();
            // Builds one wrapper per object, and each wrapper re-resolves its classes. An empty
            // result gives an empty list, not null.
            foreach (MonitoringObject monitoringObj in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                power_supplys.Add(new ControllerHardwareEnclosurePowerSupply(monitoringObj, mg));
            }
            return power_supplys;
        }

        /// <summary>
        /// Gets all monitoring object generated by this class in it's current management group based on the filter paramater criteria
        /// </summary>
        /// <returns></returns>
        public static List<ControllerHardwareEnclosurePowerSupply> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerHardwareEnclosurePowerSupply> power_supplys = new List<ControllerHardwareEnclosurePowerSupply>();
            // The criteria decide which objects are returned. Objects of other classes are not
            // rejected, because the MonitoringObject constructor does no class check.
            foreach (MonitoringObject monitoringObj in mg.GetMonitoringObjects(criteria))
            {
                power_supplys.Add(new ControllerHardwareEnclosurePowerSupply(monitoringObj, mg));
            }
            return power_supplys;
        }

    }
}
