/*
 * Wraps one instance of the DataONTAP.Controller.Storage.Aggregate monitoring class as a typed
 * object. Each MC_ property keeps its value in a field and also writes it into the base
 * CustomMonitoringObject. Every constructor runs InitVars first, which looks up the class
 * properties and seeds the key dictionary, and only then copies values in, because the setters
 * need those lookups. Values can arrive through the typed setters, through
 * SetMonitoringPropertyValue matched by property id, or in bulk through SetHostKeys. The static
 * GetGeneratedObjects methods read existing instances from a management group and wrap each one.
 */
using System;
using System.Collections.Generic;
using GaldaLor.OM.Library.SCOM;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.EntityChanges;
using Microsoft.EnterpriseManagement.Monitoring;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    /// <summary>
    /// Only the uuid property is treated as a key; CheckKeyValuesSet and CheckDisplayNameSet report
    /// whether the uuid and a display name have been given.
    /// </summary>
    public class ControllerStorageAggregate : CustomMonitoringObject

    {

        /// <summary>
        /// Property ids are in the lowercase, hyphenated form that Guid.ToString() produces, so
        /// SetMonitoringPropertyValue can match prop.Id.ToString() against them with a plain string
        /// switch.
        /// </summary>
        private const string UUID_GUID = "7331f27d-44c6-3e47-9984-8cb0b5b7bbd4";
        private const string NAME_GUID = "ba505337-7467-c65d-e4a2-366a20ffced7";
        private const string TOTALSIZE_GUID = "fa04e600-2fb1-bda0-a8d1-369346821ea9";
        private const string RAIDTYPE_GUID = "ff76021a-dd3e-5bef-a7b3-4acf4deea263";
        private const string DISKCOUNT_GUID = "1f5538f8-1073-1c90-864f-92a1b5184cbb";
        private const string BLOCKTYPE_GUID = "b5835173-cdc4-3fb3-0337-f8d587bac875";
        private const string CONTROLLER_GUID = "e44dc01c-8502-daa0-7734-a0e0ed99ecb9";

        /// <summary>
        /// DisplayName belongs to System.Entity rather than to the aggregate class, which is why
        /// InitVars fetches its property from msEntityClass.
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        private MonitoringClass msEntityClass;

        private Boolean isDisplayNameSet;

        private MonitoringClassProperty mc_UuidProp;
        private string mc_Uuid;

        private MonitoringClassProperty mc_NameProp;
        private string mc_Name;

        private MonitoringClassProperty mc_TotalSizeProp;
        private string mc_TotalSize;

        private MonitoringClassProperty mc_RaidTypeProp;
        private string mc_RaidType;

        private MonitoringClassProperty mc_DiskCountProp;
        private int mc_DiskCount;

        private MonitoringClassProperty mc_BlockTypeProp;
        private string mc_BlockType;

        private MonitoringClassProperty mc_ControllerProp;
        private string mc_Controller;

        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;
        
        /// <summary>
        /// Holds only the uuid property; the MC_Uuid setter updates its value, so a null entry
        /// means the key has not been given yet.
        /// </summary>
        private Dictionary<MonitoringClassProperty, Object> keyValuePairs;

        public Boolean IsDisplayNameSet
        {
            get { return isDisplayNameSet; }
        }

        public string MC_Uuid
        {
            get { return mc_Uuid; }
            // Keeps three copies in step: the field, the base object's property value, and the key
            // dictionary that CheckKeyValuesSet reads. InitVars must have run first, since the
            // dictionary and mc_UuidProp are null before that.
            set
            {
                mc_Uuid = (string)value;
                base.SetMonitoringPropertyValue(mc_UuidProp, value);
                keyValuePairs[mc_UuidProp] = value;
            }
        }

        public string MC_Name
        {
            get { return mc_Name; }
            set
            {
                mc_Name = (string)value;
                base.SetMonitoringPropertyValue(mc_NameProp, value);
            }
        }

        public string MC_TotalSize
        {
            get { return mc_TotalSize; }
            set
            {
                mc_TotalSize = (string)value;
                base.SetMonitoringPropertyValue(mc_TotalSizeProp, value);
            }
        }

        public string MC_RaidType
        {
            get { return mc_RaidType; }
            set
            {
                mc_RaidType = (string)value;
                base.SetMonitoringPropertyValue(mc_RaidTypeProp, value);
            }
        }

        public int MC_DiskCount
        {
            get { return mc_DiskCount; }
            // The field stays 0 until a value is set, and the copying constructors leave it at 0
            // when the source has no disk count.
            set
            {
                mc_DiskCount = (int)value;
                base.SetMonitoringPropertyValue(mc_DiskCountProp, value);
            }
        }

        public string MC_BlockType
        {
            get { return mc_BlockType; }
            set
            {
                mc_BlockType = (string)value;
                base.SetMonitoringPropertyValue(mc_BlockTypeProp, value);
            }
        }

        public string MC_Controller
        {
            get { return mc_Controller; }
            set
            {
                mc_Controller = (string)value;
                base.SetMonitoringPropertyValue(mc_ControllerProp, value);
            }
        }

        public string MC_DisplayName
        {
            get { return mc_DisplayName; }
            set
            {
                mc_DisplayName = (string)value;
                base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);
                // Only a non-null, non-empty name marks the display name as set; setting null or
                // an empty string later does not clear the flag.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }

        public Dictionary<MonitoringClassProperty, Object> KeyValuePairs
        {
            get { return keyValuePairs;  }
        }
        
        /// <summary>
        /// Creates an empty instance whose uuid entry in KeyValuePairs is null, so
        /// CheckKeyValuesSet returns false until SetKeyUuid or MC_Uuid supplies a value.
        /// </summary>
        public ControllerStorageAggregate(ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate"))
        {
            InitVars(managementGroup);
        }
        public ControllerStorageAggregate(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate"))
        {
            // Compares class names only, and rejects a source of another class before any value is
            // read.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw (new InvalidCastException("Cannot create a ControllerStorageAggregate object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name));
            }
            // InitVars must come before the copies below because they read the property handles it
            // fills in.
            InitVars(managementGroup);
            this.MC_Uuid = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_UuidProp);
            this.MC_Name = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_NameProp);
            this.MC_TotalSize = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_TotalSizeProp);
            this.MC_RaidType = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_RaidTypeProp);
            // Unboxing a null property value to int throws NullReferenceException; catching it
            // leaves MC_DiskCount at 0 and the base value unset instead of failing the whole copy.
            try
            {
                this.MC_DiskCount = (int)customMonitoringObject.GetMonitoringPropertyValue(mc_DiskCountProp);
            }
            catch (System.NullReferenceException)
            {
                
            }
            this.MC_BlockType = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_BlockTypeProp);
            this.MC_Controller = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerProp);
            this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Copies from a plain MonitoringObject in the same order as the constructor above, without
        /// comparing class names first.
        /// </summary>
        public ControllerStorageAggregate(MonitoringObject monitoringObject, ManagementGroup managementGroup)  : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate"))
        {
            InitVars(managementGroup);
            this.MC_Uuid = (String)monitoringObject.GetMonitoringPropertyValue(mc_UuidProp);
            this.MC_Name = (String)monitoringObject.GetMonitoringPropertyValue(mc_NameProp);
            this.MC_TotalSize = (String)monitoringObject.GetMonitoringPropertyValue(mc_TotalSizeProp);
            this.MC_RaidType = (String)monitoringObject.GetMonitoringPropertyValue(mc_RaidTypeProp);
            try
            {
                this.MC_DiskCount = (int)monitoringObject.GetMonitoringPropertyValue(mc_DiskCountProp);
            }
            catch (System.NullReferenceException)
            {

            }
            this.MC_BlockType = (String)monitoringObject.GetMonitoringPropertyValue(mc_BlockTypeProp);
            this.MC_Controller = (String)monitoringObject.GetMonitoringPropertyValue(mc_ControllerProp);
            this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Lets the caller pass the base class, but InitVars still takes the property handles from
        /// the aggregate class, so the MC_ setters write those properties whatever class was
        /// passed.
        /// </summary>
        public ControllerStorageAggregate(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        private void InitVars(ManagementGroup managementGroup)
        {
            this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");

            // Each line looks the class up again through Utils.GetMonitoringClass and then takes
            // one property by its schema name.
            this.mc_UuidProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate").GetMonitoringProperty("uuid");
            this.mc_NameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate").GetMonitoringProperty("name");
            this.mc_TotalSizeProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate").GetMonitoringProperty("totalSize");
            this.mc_RaidTypeProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate").GetMonitoringProperty("raidType");
            this.mc_DiskCountProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate").GetMonitoringProperty("diskCount");
            this.mc_BlockTypeProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate").GetMonitoringProperty("blockType");
            this.mc_ControllerProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate").GetMonitoringProperty("controller");
            this.mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");

            this.keyValuePairs = new Dictionary<MonitoringClassProperty, Object>();
            // The mc_Uuid field is still null here because InitVars runs before any copy, so the
            // key entry starts out null.
            this.keyValuePairs.Add(this.mc_UuidProp, this.mc_Uuid);
        }

        public void SetKeyUuid(string value)
        {
            // Guards the key: for example, SetKeyUuid("") throws ArgumentException and leaves the
            // current uuid unchanged.
            if (value == null || value.ToString().Equals(""))
            {
                throw (new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty"));
            }
            this.MC_Uuid = value;
        }

        /// <summary>
        /// Hides rather than overrides the base method, so the switch runs only when the call is
        /// made through a ControllerStorageAggregate reference. A call through a
        /// CustomMonitoringObject reference goes straight to the base and leaves the cached fields
        /// and KeyValuePairs untouched.
        /// </summary>
        public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            switch (prop.Id.ToString())
            {
                case UUID_GUID:
                    this.MC_Uuid = (String)value;
                    break;
                
                case NAME_GUID:
                    this.MC_Name = (String)value;
                    break;
                
                case TOTALSIZE_GUID:
                    this.MC_TotalSize = (String)value;
                    break;
                
                case RAIDTYPE_GUID:
                    this.MC_RaidType = (String)value;
                    break;
                
                case DISKCOUNT_GUID:
                    // A null value here throws NullReferenceException from the unboxing, unlike in
                    // the copying constructors, where it is caught.
                    this.MC_DiskCount = (int)value;
                    break;
                
                case BLOCKTYPE_GUID:
                    this.MC_BlockType = (String)value;
                    break;
                
                case CONTROLLER_GUID:
                    this.MC_Controller = (String)value;
                    break;
                
                case DISPLAYNAME_GUID:
                    this.MC_DisplayName = (String)value;
                    break;
                
                default:
                    // Properties outside this class's list are still stored on the base object but
                    // get no typed field.
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }

        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Aggregate");
        }

        /// <summary>
        /// Routes every entry through the id switch, so a uuid entry also updates KeyValuePairs,
        /// while entries for other properties fall through to the base object.
        /// </summary>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, Object> hostKeyValuePairs)
        {
            foreach (KeyValuePair<MonitoringClassProperty, Object> entry in hostKeyValuePairs)
            {
                SetMonitoringPropertyValue(entry.Key, entry.Value);
            }
        }

        public Boolean CheckKeyValuesSet()
        {
            // With only the uuid stored, this is true exactly when the uuid value is non-null; an
            // empty string still counts as set here, unlike in SetKeyUuid.
            return !keyValuePairs.ContainsValue(null);
        }

        public Boolean CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        public static List<ControllerStorageAggregate> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerStorageAggregate> objects = new List<ControllerStorageAggregate>();
            // Each instance is wrapped through the MonitoringObject constructor, which copies all
            // seven aggregate properties plus DisplayName.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(ControllerStorageAggregate.GetMonitoringClass(mg)))
            {
                objects.Add(new ControllerStorageAggregate(mo, mg));
            }
            return objects;
        }

        public static List<ControllerStorageAggregate> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerStorageAggregate> objects = new List<ControllerStorageAggregate>();
            // The criteria alone decide which objects come back, and each one is wrapped as an
            // aggregate without comparing its class.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                objects.Add(new ControllerStorageAggregate(mo, mg));
            }
            return objects;
        }
    }
}
