using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    /// <summary>
    /// Typed wrapper for the DataONTAP.Controller.Storage.Volume class. Every property setter
    /// writes both the local field and the base object's value, so reads from MC_* match what gets
    /// saved. The only key property tracked is uuid.
    /// </summary>
    public class ControllerStorageVolume : CustomMonitoringObject
    {
        /// <summary>
        /// This method enables users to determine if the display name for the object has been set yet.
        /// Because the display name is not a key property, the monitoring object must be saved before changing
        /// the display name. An example use case for this is if a run-as account is used. The run-as account is
        /// a key property and must be set before saving the monitoring object. After the monitoring object is saved, the 
        /// developer can set the display name to anything they wish.
        /// </summary>
        public bool IsDisplayNameSet
        {
            get { return this.isDisplayNameSet; }
        }

        #region Monitoring property GUIDs
        private const string UUID_GUID = "4f6e999b-a6a5-5a92-3fe1-383eaa8505ac";
        private const string NAME_GUID = "af31cade-50df-52a7-aaab-98be71ff86d1";
        private const string AGGREGATE_GUID = "1eba6119-911b-33c3-cceb-214af67887fa";
        private const string TOTALSIZE_GUID = "febdd101-2e59-1ce4-e9b5-3ef33fa28fe6";
        private const string DEDUPLICATIONENABLED_GUID = "b71237ef-6bf3-99f2-b50f-ca639d7315b6";
        private const string OWNINGVFILER_GUID = "f1615526-c3c8-34f6-4123-fcdaaeba604f";
        private const string CONTROLLER_GUID = "ae523800-d310-69ba-ef67-3c02fc9e5a36";
        /// <summary>
        /// This is the Id of System.Entity's DisplayName, which is why the QTree wrapper uses the
        /// same value.
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        #endregion

        // These are the class definitions that are declared in the backing xml
        private MonitoringClass msEntityClass;
        private bool isDisplayNameSet = false;

        #region Variables containing the monitoring property

        private MonitoringClassProperty mc_UuidProp;
        private string mc_Uuid;

        private MonitoringClassProperty mc_NameProp;
        private string mc_Name;

        private MonitoringClassProperty mc_AggregateProp;
        private string mc_Aggregate;

        private MonitoringClassProperty mc_TotalSizeProp;
        private string mc_TotalSize;

        private MonitoringClassProperty mc_DeduplicationEnabledProp;
        private string mc_DeduplicationEnabled;

        private MonitoringClassProperty mc_OwningVfilerProp;
        private string mc_OwningVfiler;

        private MonitoringClassProperty mc_ControllerProp;
        private string mc_Controller;

        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        #endregion

        // The dictionary is used to keep track of 'key' properties. These key properties are specified by
        // the user and are used to save the monitoring object to SCOM
        private Dictionary<MonitoringClassProperty, object> keyValuePairs;

        #region Public properties that are getters/setters for the monitoring object's monitoring property values

        /// <summary>
        /// Monitoring Property for UUID
        /// </summary>
        public string MC_Uuid
        {
            get { return this.mc_Uuid; }
            set { 
                this.mc_Uuid = value;
                base.SetMonitoringPropertyValue(this.mc_UuidProp, value);
                // Keeps the key dictionary in step with the uuid. Assigning null puts the entry
                // back to null, which makes CheckKeyValuesSet false again.
                keyValuePairs[this.mc_UuidProp] = value;
            }
        }
        /// <summary>
        /// Monitoring Property for Name
        /// </summary>
        public string MC_Name
        {
            get { return this.mc_Name; }
            set { 
                this.mc_Name = value;
                base.SetMonitoringPropertyValue(this.mc_NameProp, value);
            }
        }
        /// <summary>
        /// Monitoring Property for Aggregate
        /// </summary>
        public string MC_Aggregate
        {
            get { return this.mc_Aggregate; }
            set { 
                this.mc_Aggregate = value;
                base.SetMonitoringPropertyValue(this.mc_AggregateProp, value);
            }
        }
        /// <summary>
        /// Monitoring Property for TotalSize
        /// </summary>
        public string MC_TotalSize
        {
            get { return this.mc_TotalSize; }
            set { 
                this.mc_TotalSize = value;
                base.SetMonitoringPropertyValue(this.mc_TotalSizeProp, value);
            }
        }
        /// <summary>
        /// Monitoring Property for DeduplicationEnabled
        /// </summary>
        public string MC_DeduplicationEnabled
        {
            get { return this.mc_DeduplicationEnabled; }
            set { 
                this.mc_DeduplicationEnabled = value;
                base.SetMonitoringPropertyValue(this.mc_DeduplicationEnabledProp, value);
            }
        }
        /// <summary>
        /// Monitoring Property for OwningVfiler
        /// </summary>
        public string MC_OwningVfiler
        {
            get { return this.mc_OwningVfiler; }
            set { 
                this.mc_OwningVfiler = value;
                base.SetMonitoringPropertyValue(this.mc_OwningVfilerProp, value);
            }
        }
        /// <summary>
        /// Monitoring Property for Controller
        /// </summary>
        public string MC_Controller
        {
            get { return this.mc_Controller; }
            set { 
                this.mc_Controller = value;
                base.SetMonitoringPropertyValue(this.mc_ControllerProp, value);
            }
        }
        /// <summary>
        /// DisplayName is the user friendly name of the object. The following characters are not supported: .*,+,[,{,\ 
        /// </summary>
        public string MC_DisplayName
        {
            get { return this.mc_DisplayName; }
            set { 
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);

                // The flag only ever turns on. Assigning null or "" later stores that value but
                // leaves IsDisplayNameSet true if an earlier name was set.
                if (value != null && !value.ToString().Equals(""))
                {
                    this.isDisplayNameSet = true;
                }
            }
        }

        /// <summary>
        /// Gets the dictionary of key value properties for the state monitor
        /// </summary>
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs 
        {
            get { return this.keyValuePairs; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor if no key properties need to be set before the object is saved
        /// </summary>
        /// <param name="managementGroup"></param>
        public ControllerStorageVolume(ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume"))
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Creates an object with the values from the existing object.
        /// </summary>
        /// <param name="customMonitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerStorageVolume(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume"))
        {
            // Compares class names only. A mismatch throws before InitVars, so no property is
            // copied.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerStorageVolume object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            InitVars(managementGroup);
            // These go through the setters, so the uuid read here also fills the key dictionary
            // and a non-empty display name sets the flag.
            MC_Uuid = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_UuidProp);
            MC_Name = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            MC_Aggregate = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_AggregateProp);
            MC_TotalSize = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeProp);
            MC_DeduplicationEnabled = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DeduplicationEnabledProp);
            MC_OwningVfiler = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_OwningVfilerProp);
            MC_Controller = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ControllerProp);
            MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Creates an object with values from a monitoring object specified by SCOM
        /// </summary>
        /// <param name="monitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerStorageVolume(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume"))
        {
            InitVars(managementGroup);
            MC_Uuid = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_UuidProp);
            MC_Name = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            MC_Aggregate = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_AggregateProp);
            MC_TotalSize = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeProp);
            MC_DeduplicationEnabled = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DeduplicationEnabledProp);
            MC_OwningVfiler = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_OwningVfilerProp);
            MC_Controller = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_ControllerProp);
            MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Constructor for our backing class. This should not be invoked directly. 
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"></param>
        public ControllerStorageVolume(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }
        /// <summary>
        /// Must run before any MC_* setter, because MC_Uuid writes into keyValuePairs and would
        /// throw NullReferenceException while the dictionary is still null. Each constructor calls
        /// it first for this reason.
        /// </summary>
        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");
            this.mc_UuidProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume").GetMonitoringProperty("uuid");
            this.mc_NameProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume").GetMonitoringProperty("name");
            this.mc_AggregateProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume").GetMonitoringProperty("aggregate");
            this.mc_TotalSizeProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume").GetMonitoringProperty("totalSize");
            this.mc_DeduplicationEnabledProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume").GetMonitoringProperty("deduplicationEnabled");
            this.mc_OwningVfilerProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume").GetMonitoringProperty("owningVfiler");
            this.mc_ControllerProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume").GetMonitoringProperty("controller");
            this.mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // mc_Uuid is still null here, so the key entry starts as null and CheckKeyValuesSet
            // returns false until a non-null uuid is assigned.
            keyValuePairs.Add(this.mc_UuidProp, this.mc_Uuid);
        }

        #endregion

        /// <summary>
        /// This method takes one key property and sets its value. Can be used to set key properties if you need to set one at a time.
        /// </summary>
        /// <param name="value"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated")]
        public void SetKeyUuid(string value)
        {
            // Rejects null and "". Because the message includes the rejected value, it shows an
            // empty gap in both cases.
            if (value == null || value.ToString().Equals(""))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            MC_Uuid = value;
        }

        /// <summary>
        /// Sets the value for a specifed MonitoringClassProperty.
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="value"></param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", Justification = "Generated")]
        public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // Matches on the property Id's default Guid text, which is lowercase with hyphens, so
            // the constants must keep that exact form. Ids not listed fall through to the base
            // setter and bypass the typed fields.
            switch (prop.Id.ToString())
            {
                case UUID_GUID:
                    // A value that is not a string throws InvalidCastException. A null value
                    // passes through as null.
                    this.MC_Uuid = (string) value;
                    break;
                case NAME_GUID:
                    this.MC_Name = (string) value;
                    break;
                case AGGREGATE_GUID:
                    this.MC_Aggregate = (string) value;
                    break;
                case TOTALSIZE_GUID:
                    this.MC_TotalSize = (string) value;
                    break;
                case DEDUPLICATIONENABLED_GUID:
                    this.MC_DeduplicationEnabled = (string) value;
                    break;
                case OWNINGVFILER_GUID:
                    this.MC_OwningVfiler = (string) value;
                    break;
                case CONTROLLER_GUID:
                    this.MC_Controller = (string) value;
                    break;
                case DISPLAYNAME_GUID:
                    this.MC_DisplayName = (string) value;
                    break;
                 default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }
        /// <summary>
        /// Gets the backing monitoring class. This is to be used when we want to get all discovered objects of this type.
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <returns></returns>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume");
        }

        /// <summary>
        /// Method allows developers to set all key properties at once. 
        /// </summary>
        /// <param name="hostKeyValuePairs"></param>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            // Each pair goes through the typed setter, so key and display-name tracking stay
            // current. An empty dictionary changes nothing, and a null dictionary throws.
            foreach (KeyValuePair<MonitoringClassProperty, object> kvpair in hostKeyValuePairs)
            {
                SetMonitoringPropertyValue(kvpair.Key, kvpair.Value);
            }
        }

        /// <summary>
        /// Method returns a value that indicates whether all key properties have been set
        /// </summary>
        /// <returns></returns>
        public bool CheckKeyValuesSet()
        {
            // Only uuid is in the dictionary, so this amounts to checking that a uuid other than
            // null has been assigned.
            return !keyValuePairs.ContainsValue(null);
        }
        /// <summary>
        /// This method will return whether or not the display name has been set
        /// </summary>
        /// <returns></returns>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Returns all discovered objects of this type. 
        /// </summary>
        /// <param name="mg"></param>
        /// <returns></returns>
        public static List<ControllerStorageVolume> GetGeneratedObjects(ManagementGroup mg)
        {
            var objs = new List<ControllerStorageVolume>();
            // Builds a new wrapper per discovered object, and each wrapper's InitVars looks up the
            // class and its properties again. When nothing is discovered, the result is an empty
            // list.
            foreach (MonitoringObject obj in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                objs.Add(new ControllerStorageVolume(obj, mg));
            }
            return objs;
        }

        /// <summary>
        /// Returns discovered objects of this type based off of the criteria parameter
        /// </summary>
        /// <param name="mg"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public static List<ControllerStorageVolume> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            var objs = new List<ControllerStorageVolume>();
            // The criteria are not checked against this class. Every object returned is wrapped as
            // a volume regardless.
            foreach (MonitoringObject obj in mg.GetMonitoringObjects(criteria))
            {
                objs.Add(new ControllerStorageVolume(obj, mg));
            }
            return objs;
        }
    }
}
