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
    public class ControllerStorageQTreeLUN : ControllerStorageLUN
    {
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
                // The setter routes through the CustomMonitoringObject view of this object, so the
                // value lands in the SDK's property bag as well as in the local field.
                CustomMonitoringObject monitoringObject = this;
                monitoringObject.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // Only a non-null, non-empty name raises the flag. Setting null or "" later never
                // clears it, so once true it stays true for the life of the object.
                if (((value != null) 
                            && (!value.ToString().Equals("") == true)))
                {
                    this.isDisplayNameSet = true;
                }
            }
        }
        #region constructors
        /// <summary>
        /// This constructor generates a new ControllerStorageQTreeLUN object. This is a 
        /// constructor required for enabling SCOM SDK.
        /// 
        /// Note: This constuctor does not initialize the properties of the class, because doing so
        /// will overwrite the values read from the CustomMonitoringObject parameter.
        /// 
        /// </summary>
        public ControllerStorageQTreeLUN(ManagementGroup managementGroup) : 
                base(managementGroup, Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree.LUN"))
        {
            // Property handles are looked up here and not in field initializers because they need
            // the management group passed to the constructor.
            this.InitVars(managementGroup);
        }
        /// <summary>
        /// This is a strongly typed constructor that takes in a CustomMonitoringObject and initializes the properties
        /// corresponding to the class ControllerStorageQTreeLUN.
        /// 
        /// </summary>
        /// <exception cref="InvalidCastException">An exception occured while casting the parameter customMonitoringObject
        /// which corresponds to the MonitoringClass operationsmanager_add_mp_pack:System.Library.MonitoringClass:System.Library.MonitoringClass.</exception>
        public ControllerStorageQTreeLUN(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : 
                base(managementGroup, Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree.LUN"))
        {
            // Only the class name is compared. An object of any other class is rejected before any
            // property is read from it.
            if ((customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name) == false))
            {
                throw new System.InvalidCastException(("Cannot create a " 
                                + ("ControllerStorageQTreeLUN" 
                                + (" object with a CustomMonitoringObject with class type " 
                                + customMonitoringObject.MonitoringClass.Name)))); 
            }
            // InitVars must run before reading the display name, because mc_DisplayNameProp is
            // null until it does.
            this.InitVars(managementGroup);
            // Assigning through MC_DisplayName rather than the field also pushes the value into
            // the property bag and updates isDisplayNameSet.
            this.MC_DisplayName = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp)));
        }
        /// <summary>
        /// This is a strongly typed constructor that takes in a MonitoringObject and initializes the properties
        /// corresponding to the class ControllerStorageQTreeLUN.
        /// 
        /// </summary>
        public ControllerStorageQTreeLUN(MonitoringObject monitoringObject, ManagementGroup managementGroup) : 
                base(managementGroup, Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree.LUN"))
        {
            this.InitVars(managementGroup);
            // Unlike the CustomMonitoringObject overload, this constructor does not check the
            // class name of the incoming object.
            this.MC_DisplayName = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp)));
        }
        /// <summary>
        /// This is a weakly typed constructor that takes in a monitoringClass Object (actually 
        /// a MonitoringClass object) corresponding to the DataONTAP.Controller.Storage.QTree.LUN Monitoring Class in the 
        /// assembly and creates a ControllerStorageQTreeLUN using this. This is a generic constructor that
        /// is used internally by the SCOM SDK framework.
        /// 
        /// 
        /// Do not call this constructor explicitly.
        /// 
        /// </summary>
        public ControllerStorageQTreeLUN(ManagementGroup managementGroup, MonitoringClass monitoringClass) : 
                base(managementGroup, monitoringClass)
        {
            this.InitVars(managementGroup);
        }
        /// <summary>
        /// This method initializes the various fields of the ControllerStorageQTreeLUN class.
        /// 
        /// 
        /// Do not call this method explicitly.
        /// 
        /// </summary>
        private  void InitVars(ManagementGroup managementGroup)
        {
            // DisplayName is defined on System.Entity, so its property handle comes from that
            // class and not from the LUN class.
            this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");
        }
        #endregion

        #region IWrapperClass Methods
        /// <summary>
        /// This method sets the corresponding field value depending on the property Id.
        /// 
        /// 
        /// This method is internally called by SCOM when it is trying to push objects into the OpsMgr Database.
        /// Do not call this method explicitly. 
        /// In fact, you may get unexpected results if if you call this method even though you may be able to do it.
        /// 
        /// </summary>
        public   void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // Property ids are matched by their string form, so the constant must use the
            // lowercase, hyphenated layout produced by Guid.ToString().
            System.Guid Id = prop.Id;
            string Id_String = Id.ToString();
            string StringCheckVar = Id_String;
            if (((StringCheckVar != null) 
                        && (StringCheckVar == ControllerStorageQTreeLUN.DISPLAYNAME_GUID)))
            {
                this.MC_DisplayName = ((string)(value));
                // Return here so the base class does not set the same property a second time.
                return;
            }
            // Any property other than DisplayName is handed to the base class unchanged.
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
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree.LUN");
        }
        #endregion

        #region Host related functions
        /// <summary>
        /// This method is used to set the host keys that is required to uniquely identify the object of this class.
        /// 
        /// </summary>
        public   void SetHostKeys(System.Collections.Generic.Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            // Each pair is routed through SetMonitoringPropertyValue, so a DisplayName key updates
            // the typed field and any other key goes to the base class.
            foreach (System.Collections.Generic.KeyValuePair<MonitoringClassProperty, object> hostKeyValuePair in hostKeyValuePairs)
            {
                this.SetMonitoringPropertyValue(hostKeyValuePair.Key, hostKeyValuePair.Value);
            }
        }
        /// <summary>
        /// This method tells whether all the host keys have been set
        /// 
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            // This class tracks no host keys of its own, so the only readiness check is whether
            // the display name is set.
            return this.isDisplayNameSet;
        }
        #endregion
        #region Object Generator
        /// <summary>
        /// This method returns a list of all ControllerStorageQTreeLUN objects present in the OpsMgr DB. 
        /// If none is found, returns an empty list. Never returns null.
        /// 
        /// </summary>
        public static System.Collections.Generic.List<ControllerStorageQTreeLUN> GetGeneratedObjects(ManagementGroup mg)
        {
            System.Collections.Generic.List<ControllerStorageQTreeLUN> listOfControllerStorageQTreeLUN = new System.Collections.Generic.List<ControllerStorageQTreeLUN> ();
            // Each object fetched from the management group is wrapped through the
            // MonitoringObject constructor, one wrapper per object.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(ControllerStorageQTreeLUN.GetMonitoringClass(mg)))
            {
                listOfControllerStorageQTreeLUN.Add(new ControllerStorageQTreeLUN(mo, mg));
            }
            return  listOfControllerStorageQTreeLUN;
        }
        /// <summary>
        /// This method returns a list of ControllerStorageQTreeLUN objects present in the OpsMgr DB based on a MO criteria. 
        /// If no criteria is found, returns an empty list. Never returns null.
        /// 
        /// </summary>
        /// <param name="criteria">A criteria for querying for returning the objects.</param>
        public static System.Collections.Generic.List<ControllerStorageQTreeLUN> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            System.Collections.Generic.List<ControllerStorageQTreeLUN> listOfControllerStorageQTreeLUN = new System.Collections.Generic.List<ControllerStorageQTreeLUN> ();
            // The criteria decide which objects come back. Every result is wrapped as this type
            // without checking its class.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                listOfControllerStorageQTreeLUN.Add(new ControllerStorageQTreeLUN(mo, mg));
            }
            return  listOfControllerStorageQTreeLUN;
        }
        #endregion
    }
}
