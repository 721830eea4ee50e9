/*
 * Wraps a monitoring object of the DataONTAP.Controller.Storage class as a typed object with three
 * integer counts, a controller id key and a display name. Every constructor first calls InitVars,
 * which resolves the class properties and creates the key dictionary, and only after that may the
 * property setters run, because the controller id setter writes into that dictionary. Each setter
 * keeps a local copy of its value and forwards it to the base object. SetMonitoringPropertyValue
 * routes a generic property/value pair by property id to those setters. The static
 * GetGeneratedObjects methods load stored monitoring objects from a management group and wrap each
 * one.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Subscriptions;
using Microsoft.EnterpriseManagement.OperationsManager.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Administration;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    public class ControllerStorage : CustomMonitoringObject
    {
        /// <summary>
        /// These constants are compared with prop.Id.ToString() in SetMonitoringPropertyValue;
        /// Guid.ToString() yields lower-case hyphenated text, so a constant matches only when
        /// written in that same form, as these are.
        /// </summary>
        private const string AGGRCOUNT_GUID = "867d961a-78e2-4864-5222-8ce1fce48a11";
        private const string VOLCOUNT_GUID = "7943b88e-84b1-1cfe-f162-aa105445b0ae";
        private const string LUNCOUNT_GUID = "0c9ba35a-998f-7b54-3986-53e1b99a1188";
        private const string CONTROLLERID_GUID = "563e2ddc-7219-ab09-990d-562297f09000";
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";


        /// <summary>
        /// The System.Entity class; InitVars looks up the DisplayName property on it rather than on
        /// the storage class.
        /// </summary>
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClass msEntityClass;

        /// <summary>
        /// Becomes true the first time MC_DisplayName receives a non-null, non-empty string and is
        /// never set back to false, even if an empty name is assigned later.
        /// </summary>
        private bool isDisplayNameSet = false;


        //Property Definition for aggrCount
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_AggrCountProp;
        private int mc_AggrCount;
        public bool IsDisplayNameSet { get { return isDisplayNameSet; } }
        //Property Definition for volCount
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_VolCountProp;
        private int mc_VolCount;

        //Property Definition for lunCount
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_LunCountProp;
        private int mc_LunCount;

        //Property Definition for the key property controllerId
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_ControllerIdProp;
        private string mc_ControllerId;

        //Property Definition for DisplayName
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        /// <summary>
        /// Maps each key property to its current value; InitVars seeds it with the controller id
        /// entry, and CheckKeyValuesSet treats the keys as set once no entry holds null.
        /// </summary>
        private Dictionary<MonitoringClassProperty, Object> keyValuePairs;


        //Properties
        #region Properties
        //Getter and Setter - Property aggrCount
        public int MC_AggrCount
        {
            get
            {
                return mc_AggrCount;
            }
            set
            {
                mc_AggrCount = value;
                // Calls the base method directly, because this class's own
                // SetMonitoringPropertyValue would route the value by id back into this setter and
                // recurse.
                base.SetMonitoringPropertyValue(mc_AggrCountProp, value);
            }
        }

        //Getter and Setter - Property volCount
        public int MC_VolCount
        {
            get
            {
                return mc_VolCount;
            }
            set
            {
                mc_VolCount = value;
                base.SetMonitoringPropertyValue(mc_VolCountProp, value);
            }
        }

        //Getter and Setter - Property lunCount
        public int MC_LunCount
        {
            get
            {
                return mc_LunCount;
            }
            set
            {
                mc_LunCount = value;
                base.SetMonitoringPropertyValue(mc_LunCountProp, value);
            }
        }

        //Getter and Setter for the key property controllerId

        public string MC_ControllerId
        {
            get
            {
                return mc_ControllerId;
            }
            set
            {
                mc_ControllerId = value;
                base.SetMonitoringPropertyValue(mc_ControllerIdProp, value);
                // Mirrors the key into keyValuePairs so CheckKeyValuesSet sees it; InitVars must
                // have run first, or keyValuePairs is null and this line throws.
                keyValuePairs[mc_ControllerIdProp] = value;
            }
        }

        //Getter and Setter - Property DisplayName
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
                // A null or empty name leaves isDisplayNameSet as it was.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get
            {
                return keyValuePairs;
            }
        }

        #endregion
        //Constructors
        #region Constructors
        public ControllerStorage(ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage"))
        {
            InitVars(managementGroup);
        }

        public ControllerStorage(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) :
            base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage"))
        {
            // Compares class names only; a mismatch throws InvalidCastException before any value
            // is copied.
            if(!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerStorage object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }
            InitVars(managementGroup);
            //Setting Property Values from the passed in Monitoring Object
            try 
	        {	        
		        // Unboxing a null property value to int throws NullReferenceException, so an unset
		        // count is skipped and stays 0; the string casts below accept null without
		        // throwing.
		        MC_AggrCount = (int) customMonitoringObject.GetMonitoringPropertyValue(mc_AggrCountProp);
	        }
	        catch (NullReferenceException){}
            try 
	        {	        
		        MC_VolCount = (int) customMonitoringObject.GetMonitoringPropertyValue(mc_VolCountProp);
	        }
	        catch (NullReferenceException){}
            try 
	        {	        
		        MC_LunCount = (int) customMonitoringObject.GetMonitoringPropertyValue(mc_LunCountProp);
	        }
	        catch (NullReferenceException){}
            MC_ControllerId = (string) customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerIdProp);
            MC_DisplayName = (string) customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Makes no class check, so it wraps whatever monitoring object it is given and reads the
        /// storage class properties from it.
        /// </summary>
        public ControllerStorage(MonitoringObject monitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage"))
        {
            InitVars(managementGroup);
            //Setting Property Values from the passed in Monitoring Object    
            try 
	        {	        
		        MC_AggrCount = (int) monitoringObject.GetMonitoringPropertyValue(mc_AggrCountProp);
	        }
	        catch (NullReferenceException){}
            try 
	        {	        
		        MC_VolCount = (int) monitoringObject.GetMonitoringPropertyValue(mc_VolCountProp);
	        }
	        catch (NullReferenceException){}
            try 
	        {	        
		        MC_LunCount = (int) monitoringObject.GetMonitoringPropertyValue(mc_LunCountProp);
	        }
	        catch (NullReferenceException){}
            MC_ControllerId = (string) monitoringObject.GetMonitoringPropertyValue(mc_ControllerIdProp);
            MC_DisplayName = (string) monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// The base uses the given class, yet InitVars still resolves every property except
        /// DisplayName from DataONTAP.Controller.Storage.
        /// </summary>
        public ControllerStorage(ManagementGroup managementGroup, MonitoringClass monitoringClass) :
            base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        #endregion
        //Methods

        #region Methods

        //Initialize the private member variables
        private void InitVars(ManagementGroup managementGroup)
        {
            //Set the MonitoringClass member variable
            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");

            //Set the variable for the property aggrCount
            mc_AggrCountProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage").GetMonitoringProperty("aggrCount");

            //Set the variable for the property volCount
            mc_VolCountProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage").GetMonitoringProperty("volCount");

            //Set the variable for the property lunCount
            mc_LunCountProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage").GetMonitoringProperty("lunCount");

            //Set the variable for the property controllerId
            mc_ControllerIdProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage").GetMonitoringProperty("controllerId");

            //Set the variable for the property DisplayName
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // mc_ControllerId is still null here in every constructor, so CheckKeyValuesSet
            // returns false until a controller id is assigned.
            keyValuePairs.Add(mc_ControllerIdProp, mc_ControllerId);
        }

        public void SetKeyControllerId(string value)
        {
            // Refuses both null and "", although CheckKeyValuesSet would accept an empty string as
            // set.
            if (value == null || value.ToString().Equals(""))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            this.MC_ControllerId = value;
        }
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // The count cases require value to be a boxed int; a boxed long, for example, throws
            // InvalidCastException. Ids that match no constant go to the base object unchanged.
            switch (prop.Id.ToString())
            {
                //Setting the properties for aggrCount
                case AGGRCOUNT_GUID:
                    MC_AggrCount = (int) value;
                    break;
                //Setting the properties for volCount
                case VOLCOUNT_GUID:
                    MC_VolCount = (int) value;
                    break;
                //Setting the properties for lunCount
                case LUNCOUNT_GUID:
                    MC_LunCount = (int) value;
                    break;
                case CONTROLLERID_GUID:
                    MC_ControllerId = (string) value;
                    break;
                //Setting the properties for DisplayName
                case DISPLAYNAME_GUID:
                    MC_DisplayName = (string)value;
                    break;
                default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }

        //Gets the Monitoring Class associated with this type
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage");
        }

        /// <summary>
        /// Each pair goes through SetMonitoringPropertyValue, so a pair whose property id matches a
        /// constant also updates the typed field, and any other pair reaches only the base object.
        /// </summary>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, Object> hostKeyValuePairs)
        {
            foreach (KeyValuePair<MonitoringClassProperty, Object> keyValuePair in hostKeyValuePairs)
            {
                SetMonitoringPropertyValue(keyValuePair.Key, keyValuePair.Value);
            }
        }

        //Returns true if all the keys are set
        public bool CheckKeyValuesSet()
        {
            // With the controller id as the only entry, this is true once that id is non-null; an
            // empty string counts as set.
            return !keyValuePairs.ContainsValue((object)null);
        }

        //Returns true if the display name is set
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        public static List<ControllerStorage> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerStorage> generatedObjs = new List<ControllerStorage>();
            // Loads every stored object of the storage class and wraps each with the
            // MonitoringObject constructor, which rereads all five properties.
            MonitoringObjectCollection moCollection = mg.GetMonitoringObjects(GetMonitoringClass(mg));
            foreach (MonitoringObject mo in moCollection)
            {
                ControllerStorage genObj = new ControllerStorage(mo, mg);
                generatedObjs.Add(genObj);
            };
            return generatedObjs;
        }

        public static List<ControllerStorage> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerStorage> generatedObjs = new List<ControllerStorage>();
            // Objects are taken as the criteria return them, whatever their class, and each is
            // wrapped the same way as above.
            MonitoringObjectCollection moCollection = mg.GetMonitoringObjects(criteria);
            foreach (MonitoringObject mo in moCollection)
            {
                ControllerStorage genObj = new ControllerStorage(mo, mg);
                generatedObjs.Add(genObj);
            };
            return generatedObjs;
        }

        #endregion
    }
}
