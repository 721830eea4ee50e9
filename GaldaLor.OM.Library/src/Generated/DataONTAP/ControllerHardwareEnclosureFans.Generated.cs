using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library;
using Microsoft.EnterpriseManagement;
namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    /// <summary>
    /// A MP Class that is generated from a Class Generating Monitor in the management pack.
    /// 
    /// </summary>
    public class ControllerHardwareEnclosureFans : Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject
    {
        /// <summary>
        /// The Id of property mc_ShelfUID property in the MP (3d8e1385-b647-02f0-9dd7-ec0620a368bd)
        /// 
        /// </summary>
        private const string SHELFUID_GUID = "3d8e1385-b647-02f0-9dd7-ec0620a368bd";
        /// <summary>
        /// The Id of property mc_DisplayName property in the MP (afb4f9e6-bf48-1737-76ad-c9b3ec325b97)
        /// 
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        /// <summary>
        /// The MonitoringClass object corresponding to the class
        /// System.Entity in the MP
        /// 
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// Is the mc_DisplayName Property set?
        /// 
        /// If the DisplayName property is set and not null or empty, then this value will be true.
        /// 
        /// </summary>
        private bool isDisplayNameSet;
        /// <summary>
        /// The monitoring class property (MonitoringClassProperty object) corresponding to the mc_ShelfUID HostKeyProperty.
        /// 
        /// </summary>
        private MonitoringClassProperty mc_ShelfUIDProp;
        /// <summary>
        /// A Dictionary containing the values for the host keys that uniquely identify 
        /// this object among all others of this class.  Normally, the Keys of the dictionary
        /// are the MonitoringClassProperty objects corresponding to the host key properties
        /// for the class in the MP. The values for each Key in the dictionary (also called as
        /// HostKeyValuePairs) contain the values for the corresponding host key properties.
        /// Mainly this dictionary is used to ensure that a unique SCOM object is saved to the database.
        /// 
        /// Do NOT modify the values of this dictionary unless you know what you are doing. 
        /// 
        /// Please use the strongly typed interface exposed herein to deal with the host key
        /// properties.
        /// 
        /// An example where this may be useful is the following scenario:
        /// 
        /// If you want to save a SCOM object back to the database, then you can follow these steps:
        /// 
        /// for each (KeyValuePair(MonitoringClassProperty, object) hostKeyPair in this.HostKeyValuePairs)
        /// {
        /// SCOMObject.SetMonitoringPropertyValue(hostKeyPair.Key, valueOfKeyDesiredToBeSet);
        /// }
        /// 
        /// new MG().Commit(SCOMObject); //saves a unique object to the database where everything but host keys will be set
        /// to defaults.
        /// 
        /// </summary>
        private System.Collections.Generic.Dictionary<MonitoringClassProperty, object> keyValuePairs;
        /// <summary>
        /// The value for the Key ShelfUID
        /// 
        /// Get and Set the value of the property ShelfUID in the Management Pack.
        /// 
        /// </summary>
        private string mc_ShelfUID;
        /// <summary>
        /// The monitoring class property (MonitoringClassProperty object) corresponding to the mc_DisplayName SpecialProperty.
        /// 
        /// </summary>
        private MonitoringClassProperty mc_DisplayNameProp;
        /// <summary>
        /// Get and Set the value of the property DisplayName in the Management Pack.
        /// 
        /// </summary>
        private string mc_DisplayName;
        /// <summary>
        /// This tells whether the DisplayName has been set or not.
        /// 
        /// A value of true means that the object has been discovered.
        /// 
        /// A value of false means that the object has been just generated and not commited into the OpsMgr database.
        /// 
        /// This property is accessible from the outside world.
        /// 
        /// </summary>
        public bool IsDisplayNameSet
        {
            get
            {
                return this.isDisplayNameSet;
            }
        }
        /// <summary>
        /// Get and Set the value for the key ShelfUID of this class.
        /// 
        /// A reference to the mc_ShelfUID field which can be used to access this property inside Operations Manager.
        /// 
        /// </summary>
        public string MC_ShelfUID
        {
            get
            {
                return this.mc_ShelfUID;
            }
            set
            {
                // All three steps keep the field, the SDK property bag and the key dictionary in
                // step. Skipping the dictionary update would make CheckKeyValuesSet report stale
                // data.
                this.mc_ShelfUID = value;
                base.SetMonitoringPropertyValue(this.mc_ShelfUIDProp, value);
                // The indexer overwrites the entry InitVars added, so the dictionary always holds
                // exactly one key.
                this.keyValuePairs[this.mc_ShelfUIDProp] = value;
            }
        }
        /// <summary>
        /// A reference to the mc_DisplayName field which can be used to access this property inside Operations Manager.
        /// 
        /// </summary>
        public string MC_DisplayName
        {
            get
            {
                return this.mc_DisplayName;
            }
            set
            {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // Null or "" leaves the flag untouched, and it is never reset to false.
                if (((value != null) 
                            && (!value.ToString().Equals("") == true)))
                {
                    this.isDisplayNameSet = true;
                }
            }
        }
        /// <summary>
        /// A list of pairs of MonitoringClassProperty and values which represent the host keys that uniquely identify
        /// this class among others. Read from the class definition: Token=3d8e1385-b647-02f0-9dd7-ec0620a368bd Token=3d8e1385-b647-02f0-9dd7-ec0620a368bd
        /// 
        /// This property is accessible from the outside world.
        /// 
        /// </summary>
        public System.Collections.Generic.Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get
            {
                return this.keyValuePairs;
            }
        }
        #region constructors
        /// <summary>
        /// This constructor generates a new ControllerHardwareEnclosureFans object. This is a 
        /// constructor required for enabling SCOM SDK.
        /// 
        /// Note: This constuctor does not initialize the properties of the class, because doing so
        /// will overwrite the values read from the CustomMonitoringObject parameter.
        /// 
        /// </summary>
        public ControllerHardwareEnclosureFans(ManagementGroup managementGroup) : 
                base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fans"))
        {
            this.InitVars(managementGroup);
        }
        /// <summary>
        /// This is a strongly typed constructor that takes in a CustomMonitoringObject and initializes the properties
        /// corresponding to the class ControllerHardwareEnclosureFans.
        /// 
        /// </summary>
        /// <exception cref="InvalidCastException">An exception occured while casting the parameter customMonitoringObject
        /// which corresponds to the MonitoringClass operationsmanager_add_mp_pack:System.Library.MonitoringClass:System.Library.MonitoringClass.</exception>
        public ControllerHardwareEnclosureFans(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : 
                base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fans"))
        {
            if ((customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name) == false))
            {
                throw new System.InvalidCastException(("Cannot create a " 
                                + ("ControllerHardwareEnclosureFans" 
                                + (" object with a CustomMonitoringObject with class type " 
                                + customMonitoringObject.MonitoringClass.Name)))); 
            }
            this.InitVars(managementGroup);
            // The ShelfUID key is read before the display name. Both assignments go through the
            // setters so the key dictionary is filled as well.
            this.MC_ShelfUID = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_ShelfUIDProp)));
            this.MC_DisplayName = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp)));
        }
        /// <summary>
        /// This is a strongly typed constructor that takes in a MonitoringObject and initializes the properties
        /// corresponding to the class ControllerHardwareEnclosureFans.
        /// 
        /// </summary>
        public ControllerHardwareEnclosureFans(MonitoringObject monitoringObject, ManagementGroup managementGroup) : 
                base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fans"))
        {
            this.InitVars(managementGroup);
            // This overload performs no class-name check. An object of another class reads its
            // values using this class's property handles.
            this.MC_ShelfUID = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_ShelfUIDProp)));
            this.MC_DisplayName = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp)));
        }
        /// <summary>
        /// This is a weakly typed constructor that takes in a monitoringClass Object (actually 
        /// a MonitoringClass object) corresponding to the DataONTAP.Controller.Hardware.Enclosure.Fans Monitoring Class in the 
        /// assembly and creates a ControllerHardwareEnclosureFans using this. This is a generic constructor that
        /// is used internally by the SCOM SDK framework.
        /// 
        /// 
        /// Do not call this constructor explicitly.
        /// 
        /// </summary>
        public ControllerHardwareEnclosureFans(ManagementGroup managementGroup, MonitoringClass monitoringClass) : 
                base(monitoringClass)
        {
            this.InitVars(managementGroup);
        }
        /// <summary>
        /// This method initializes the various fields of the ControllerHardwareEnclosureFans class.
        /// 
        /// 
        /// Do not call this method explicitly.
        /// 
        /// </summary>
        private  void InitVars(ManagementGroup managementGroup)
        {
            this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            // shelfUID is defined on the fans class itself, whereas DisplayName comes from
            // System.Entity.
            MonitoringClass classInMp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fans");
            this.mc_ShelfUIDProp = classInMp.GetMonitoringProperty("shelfUID");
            this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");
            this.keyValuePairs = new System.Collections.Generic.Dictionary<MonitoringClassProperty, object>();
            // The key is seeded with the still-null ShelfUID, so CheckKeyValuesSet returns false
            // until a ShelfUID value is assigned.
            this.keyValuePairs.Add(this.mc_ShelfUIDProp, this.mc_ShelfUID);
        }
        #endregion
        /// <summary>
        /// Sets the value of the ShelfUID host key. The value must not be null or empty.
        /// 
        /// </summary>
        public   void SetKeyShelfUID(string value)
        {
            // Both null and "" are rejected here, even though the MC_ShelfUID setter itself
            // accepts either.
            if (((value == null) 
                        || (value.ToString().Equals("") == true)))
            {
                throw new System.ArgumentException(("The argument " 
                                + (value + " is not valid because it is either null or empty")));
            }
            this.MC_ShelfUID = value;
        }
        #region IWrapperClass Methods
        /// <summary>
        /// This method sets the corresponding field value depending on the property Id.
        /// 
        /// </summary>
        public   void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            System.Guid Id = prop.Id;
            string Id_String = Id.ToString();
            string StringCheckVar = Id_String;
            // Both ids are compared as strings in Guid.ToString() format. A match on either one
            // returns early, so the base class never sees that property.
            if ((StringCheckVar != null))
            {
                if ((StringCheckVar == ControllerHardwareEnclosureFans.SHELFUID_GUID))
                {
                    this.MC_ShelfUID = ((string)(value));
                    return;
                }
                if ((StringCheckVar == ControllerHardwareEnclosureFans.DISPLAYNAME_GUID))
                {
                    this.MC_DisplayName = ((string)(value));
                    return;
                }
            }
            // Only properties other than ShelfUID and DisplayName reach the base class.
            base.SetMonitoringPropertyValue(prop, value);
        }
        #endregion

        #region CustomMonitoringObject related methods and properties
        /// <summary>
        /// A static function that allows programmers to find out the instance of the Monitoring
        /// class in the MP. This function can be useful for programmers if they are trying to use
        /// the methods and properties provided herein only.
        /// 
        /// </summary>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Fans");
        }
        #endregion

        #region Host related functions
        /// <summary>
        /// This method is used to set the host keys that is required to uniquely identify the object of this class.
        /// 
        /// </summary>
        public   void SetHostKeys(System.Collections.Generic.Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            foreach (System.Collections.Generic.KeyValuePair<MonitoringClassProperty, object> hostKeyValuePair in hostKeyValuePairs)
            {
                this.SetMonitoringPropertyValue(hostKeyValuePair.Key, hostKeyValuePair.Value);
            }
        }
        /// <summary>
        /// Tells whether all the key-values are set in the properties. If even one instance of
        /// a null value is found, the value false is returned else true is returned.
        /// 
        /// A return value of false is an indication to SCOM not to commit any objects to the database since
        /// saving it to the database will not yield any benefits and may cause unusually behaviors. A 
        /// return value of false may additionally be an indication that the discovery itself is faulty.
        /// 
        /// </summary>
        public bool CheckKeyValuesSet()
        {
            // A key set to null counts as unset. An empty string does count as set here, even
            // though SetKeyShelfUID refuses it.
            return (this.keyValuePairs.ContainsValue(null) == false);
        }
        /// <summary>
        /// This method tells whether all the host keys have been set
        /// 
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            return this.isDisplayNameSet;
        }
        #endregion
        #region Object Generator
        /// <summary>
        /// This method returns a list of all ControllerHardwareEnclosureFans objects present in the OpsMgr DB. 
        /// If none is found, returns an empty list. Never returns null.
        /// 
        /// </summary>
        public static System.Collections.Generic.List<ControllerHardwareEnclosureFans> GetGeneratedObjects(ManagementGroup mg)
        {
            System.Collections.Generic.List<ControllerHardwareEnclosureFans> listOfControllerHardwareEnclosureFans = new System.Collections.Generic.List<ControllerHardwareEnclosureFans> ();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(ControllerHardwareEnclosureFans.GetMonitoringClass(mg)))
            {
                // One wrapper is built per returned object. An empty result yields an empty list.
                listOfControllerHardwareEnclosureFans.Add(new ControllerHardwareEnclosureFans(mo, mg));
            }
            return  listOfControllerHardwareEnclosureFans;
        }
        /// <summary>
        /// This method returns a list of ControllerHardwareEnclosureFans objects present in the OpsMgr DB based on a MO criteria. 
        /// If no criteria is found, returns an empty list. Never returns null.
        /// 
        /// </summary>
        /// <param name="criteria">A criteria for querying for returning the objects.</param>
        public static System.Collections.Generic.List<ControllerHardwareEnclosureFans> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            System.Collections.Generic.List<ControllerHardwareEnclosureFans> listOfControllerHardwareEnclosureFans = new System.Collections.Generic.List<ControllerHardwareEnclosureFans> ();
            // The criteria alone decide which objects are returned. Each result is wrapped as a
            // fans object without checking its class.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                listOfControllerHardwareEnclosureFans.Add(new ControllerHardwareEnclosureFans(mo, mg));
            }
            return  listOfControllerHardwareEnclosureFans;
        }
        #endregion
    }
}
