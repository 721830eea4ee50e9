using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Exception = System.Exception;
using System.Collections.Generic;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    /// <summary>
    /// Typed wrapper for the DataONTAP.Controller.Storage.QTree class. Its single key property is
    /// the int id, which is held as a value type and so is never null.
    /// </summary>
    public class ControllerStorageQTree : CustomMonitoringObject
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
        private const string ID_GUID = "446e2fbd-594c-70b7-5c4a-37205abf9fba";
        private const string QTREE_GUID = "913b90a6-91b3-5dd5-a373-31fe518bda3f";
        private const string VOLUME_GUID = "836d67bb-5a57-20fe-c3bf-35ee80eadf1d";
        private const string OWNINGVFILER_GUID = "afd71cc6-f219-aa3e-25e9-6c8b8d4c60ca";
        private const string QTREEUID_GUID = "adf73890-31bb-c290-5770-1dd51330c5a2";
        private const string SECURITYSTYLE_GUID = "02633a3b-8dc2-5e55-1f1e-e9ecb5520e78";
        private const string CONTROLLER_GUID = "663d2303-b79a-bd13-4c38-2ecee5b593a5";
        /// <summary>
        /// This is the DisplayName property of System.Entity, which is shared with the volume
        /// wrapper.
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        #endregion

        // These are the class definitions that are declared in the backing xml
        private MonitoringClass msEntityClass;
        private bool isDisplayNameSet = false;

        #region Variables containing the monitoring property

        private MonitoringClassProperty mc_IdProp;
        private int mc_Id;

        private MonitoringClassProperty mc_QtreeProp;
        private string mc_Qtree;

        private MonitoringClassProperty mc_VolumeProp;
        private string mc_Volume;

        private MonitoringClassProperty mc_OwningVfilerProp;
        private string mc_OwningVfiler;

        private MonitoringClassProperty mc_QtreeUIDProp;
        private string mc_QtreeUID;

        private MonitoringClassProperty mc_SecurityStyleProp;
        private string mc_SecurityStyle;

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
        /// Monitoring Property for Id
        /// </summary>
        public int MC_Id
        {
            get { return this.mc_Id; }
            set { 
                this.mc_Id = value;
                base.SetMonitoringPropertyValue(this.mc_IdProp, value);
                // Stores the boxed int. Assigning 0 looks the same here as never assigning an id.
                keyValuePairs[this.mc_IdProp] = value;
            }
        }
        /// <summary>
        /// Monitoring Property for Qtree
        /// </summary>
        public string MC_Qtree
        {
            get { return this.mc_Qtree; }
            set { 
                this.mc_Qtree = value;
                base.SetMonitoringPropertyValue(this.mc_QtreeProp, value);
            }
        }
        /// <summary>
        /// Monitoring Property for Volume
        /// </summary>
        public string MC_Volume
        {
            get { return this.mc_Volume; }
            set { 
                this.mc_Volume = value;
                base.SetMonitoringPropertyValue(this.mc_VolumeProp, value);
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
        /// Monitoring Property for QtreeUID
        /// </summary>
        public string MC_QtreeUID
        {
            get { return this.mc_QtreeUID; }
            set { 
                this.mc_QtreeUID = value;
                base.SetMonitoringPropertyValue(this.mc_QtreeUIDProp, value);
            }
        }
        /// <summary>
        /// Monitoring Property for SecurityStyle
        /// </summary>
        public string MC_SecurityStyle
        {
            get { return this.mc_SecurityStyle; }
            set { 
                this.mc_SecurityStyle = value;
                base.SetMonitoringPropertyValue(this.mc_SecurityStyleProp, value);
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

                // The flag only ever turns on. A later null or "" does not clear it.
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
        public ControllerStorageQTree(ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree"))
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Creates an object with the values from the existing object.
        /// </summary>
        /// <param name="customMonitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerStorageQTree(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree"))
        {
            // Compares class names only, and throws before InitVars when they differ.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
            {
                throw new System.InvalidCastException("Cannot create a ControllerStorageQTree object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            InitVars(managementGroup);
            // Unboxing a missing (null) id to int throws NullReferenceException. Catching it
            // leaves MC_Id at 0 and the base id value unset, and the remaining properties are
            // still copied.
            try
            {
                MC_Id = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_IdProp);
            }
            catch (System.NullReferenceException)
            {
            }
            MC_Qtree = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_QtreeProp);
            MC_Volume = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_VolumeProp);
            MC_OwningVfiler = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_OwningVfilerProp);
            MC_QtreeUID = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_QtreeUIDProp);
            MC_SecurityStyle = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_SecurityStyleProp);
            MC_Controller = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ControllerProp);
            MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Creates an object with values from a monitoring object specified by SCOM
        /// </summary>
        /// <param name="monitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerStorageQTree(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree"))
        {
            InitVars(managementGroup);
            // Same handling as in the copy constructor: an object with no id keeps 0 instead of
            // failing the whole read.
            try
            {
                MC_Id = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_IdProp);
            }
            catch (System.NullReferenceException)
            {
            }
            MC_Qtree = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_QtreeProp);
            MC_Volume = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_VolumeProp);
            MC_OwningVfiler = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_OwningVfilerProp);
            MC_QtreeUID = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_QtreeUIDProp);
            MC_SecurityStyle = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_SecurityStyleProp);
            MC_Controller = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_ControllerProp);
            MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Constructor for our backing class. This should not be invoked directly. 
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"></param>
        public ControllerStorageQTree(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }
        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");
            this.mc_IdProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree").GetMonitoringProperty("id");
            this.mc_QtreeProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree").GetMonitoringProperty("qtree");
            this.mc_VolumeProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree").GetMonitoringProperty("volume");
            this.mc_OwningVfilerProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree").GetMonitoringProperty("owningVfiler");
            this.mc_QtreeUIDProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree").GetMonitoringProperty("qtreeUID");
            this.mc_SecurityStyleProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree").GetMonitoringProperty("securityStyle");
            this.mc_ControllerProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree").GetMonitoringProperty("controller");
            this.mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // mc_Id defaults to 0, so the entry holds a boxed 0 rather than null.
            // CheckKeyValuesSet is therefore already true before any id is assigned.
            keyValuePairs.Add(this.mc_IdProp, this.mc_Id);
        }

        #endregion

        /// <summary>
        /// This method takes one key property and sets its value. Can be used to set key properties if you need to set one at a time.
        /// </summary>
        /// <param name="value"></param>
        public void SetKeyId(int value)
        {
            MC_Id = value;
        }

        /// <summary>
        /// Sets the value for a specifed MonitoringClassProperty.
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="value"></param>
        public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // Matches on the lowercase, hyphenated Guid text of the property Id. Ids not listed go
            // to the base setter and skip the typed fields.
            switch (prop.Id.ToString())
            {
                case ID_GUID:
                    // Unboxing null throws NullReferenceException. A boxed value that is not an
                    // int, such as a long, throws InvalidCastException.
                    this.MC_Id = (int) value;
                    break;
                case QTREE_GUID:
                    this.MC_Qtree = (string) value;
                    break;
                case VOLUME_GUID:
                    this.MC_Volume = (string) value;
                    break;
                case OWNINGVFILER_GUID:
                    this.MC_OwningVfiler = (string) value;
                    break;
                case QTREEUID_GUID:
                    this.MC_QtreeUID = (string) value;
                    break;
                case SECURITYSTYLE_GUID:
                    this.MC_SecurityStyle = (string) value;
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
            return Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.QTree");
        }

        /// <summary>
        /// Method allows developers to set all key properties at once. 
        /// </summary>
        /// <param name="hostKeyValuePairs"></param>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            // Routes each pair through the typed setter. An empty dictionary does nothing, and a
            // null one throws.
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
            // The only key stored is a boxed int, which never equals null. This returns true even
            // when the id was never set and is still 0.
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
        public static List<ControllerStorageQTree> GetGeneratedObjects(ManagementGroup mg)
        {
            var objs = new List<ControllerStorageQTree>();
            // Creates a wrapper per object, each repeating the class lookups in InitVars. When
            // nothing is discovered, the result is an empty list.
            foreach (MonitoringObject obj in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                objs.Add(new ControllerStorageQTree(obj, mg));
            }
            return objs;
        }

        /// <summary>
        /// Returns discovered objects of this type based off of the criteria parameter
        /// </summary>
        /// <param name="mg"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public static List<ControllerStorageQTree> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            var objs = new List<ControllerStorageQTree>();
            // Objects matched by the criteria are wrapped as qtrees without any class check.
            foreach (MonitoringObject obj in mg.GetMonitoringObjects(criteria))
            {
                objs.Add(new ControllerStorageQTree(obj, mg));
            }
            return objs;
        }
    }
}
