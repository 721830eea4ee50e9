/*
 * Wraps one SCOM object of the DataONTAP.Summary.Stats.StorageUtilization class as a typed object
 * whose values (object name, totals, used and saved percentages, display name) are all kept as
 * strings, with no numeric parsing. Each constructor runs InitVars to fetch the property handles
 * and seed a dictionary holding the single key, ObjectName, then may copy values in through the
 * setters. Each setter writes both its field and the base object's property store. The ObjectName
 * setter also refreshes the key dictionary that CheckKeyValuesSet inspects. The static
 * GetGeneratedObjects methods turn query results into wrapped instances.
 */
namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    using System;
    using System.Collections.Generic;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using GaldaLor.OM.Library.SCOM;

    public class SummaryStatsStorageUtilization : CustomMonitoringObject
    {
        /// <summary>
        /// Compared with MonitoringClassProperty.Id.ToString(), which yields lower-case hyphenated
        /// text. A constant written in any other case or layout would fall through to the default
        /// branch.
        /// </summary>
        private const String OBJECTNAME_GUID = "1cae4a44-d87b-781c-faab-9e487b6d810d";
        private const String TOTAL_GUID = "c8c7e446-5f15-d88a-01c4-9f40b77a9453";
        private const String TOTALSPACE_GUID = "02d2ec02-95ec-5e6f-315c-a399ce93a3cd";
        private const String USEDSPACE_GUID = "65022199-b24b-e2dc-ac60-aa9fe258c466";
        private const String USEDPERCENTAGE_GUID = "fe2adb89-1557-a46a-d3ee-78a997c0005d";
        private const String SAVEDPERCENTAGE_GUID = "2daf6fc2-9597-6f6c-451c-b37ebded0bcb";
        private const String DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        /// <summary>
        /// Holds the System.Entity class, from which InitVars takes the DisplayName handle. That
        /// property is looked up there, not on the StorageUtilization class.
        /// </summary>
        private MonitoringClass msEntityClass;   
        /// <summary>
        /// Set to true by the first non-null, non-empty display name and never cleared afterwards.
        /// </summary>
        private bool isDisplayNameSet;
        private MonitoringClassProperty mc_ObjectNameProp;
        private String mc_ObjectName;
        private MonitoringClassProperty mc_TotalProp;
        private String mc_Total;
        private MonitoringClassProperty mc_TotalSpaceProp;
        private String mc_TotalSpace;
        private MonitoringClassProperty mc_UsedSpaceProp;
        private String mc_UsedSpace;
        private MonitoringClassProperty mc_UsedPercentageProp;
        private String mc_UsedPercentage;
        private MonitoringClassProperty mc_SavedPercentageProp;
        private String mc_SavedPercentage;
        private MonitoringClassProperty mc_DisplayNameProp;
        private String mc_DisplayName;
        /// <summary>
        /// Maps the ObjectName handle to its current value and has exactly one entry after
        /// InitVars. It starts as null until ObjectName is assigned.
        /// </summary>
        private Dictionary<MonitoringClassProperty, Object> keyValuePairs;

        #region Public Properties

        public bool IsDisplayNameSet { get { return isDisplayNameSet; } }
        public String MC_ObjectName
        {
            get
            {
                return mc_ObjectName;
            }
            set
            {
                mc_ObjectName = value;
                // Goes straight to the base implementation, so this class's own
                // SetMonitoringPropertyValue, which would send the ObjectName id back to this
                // setter, is bypassed.
                base.SetMonitoringPropertyValue(mc_ObjectNameProp, value);
                // Overwrites the entry InitVars added, so repeated assignments replace the value
                // rather than adding a duplicate.
                keyValuePairs[mc_ObjectNameProp] = value;
            }
        }
        public String MC_Total
        {
            get
            {
                return mc_Total;
            }
            set
            {
                mc_Total = value;
                // Non-key properties such as Total only update the field and the base store, so
                // they never change the outcome of CheckKeyValuesSet.
                base.SetMonitoringPropertyValue(mc_TotalProp, value);
            }
        }
        public String MC_TotalSpace
        {
            get
            {
                return mc_TotalSpace;
            }
            set
            {
                mc_TotalSpace = value;
                base.SetMonitoringPropertyValue(mc_TotalSpaceProp, value);
            }
        }
        public String MC_UsedSpace
        {
            get
            {
                return mc_UsedSpace;
            }
            set
            {
                mc_UsedSpace = value;
                base.SetMonitoringPropertyValue(mc_UsedSpaceProp, value);
            }
        }
        public String MC_UsedPercentage
        {
            get
            {
                return mc_UsedPercentage;
            }
            set
            {
                mc_UsedPercentage = value;
                // The value stays a string. For example, "75" is stored as the text "75", and no
                // range check limits it to 0 to 100.
                base.SetMonitoringPropertyValue(mc_UsedPercentageProp, value);
            }
        }
        public String MC_SavedPercentage
        {
            get
            {
                return mc_SavedPercentage;
            }
            set
            {
                mc_SavedPercentage = value;
                base.SetMonitoringPropertyValue(mc_SavedPercentageProp, value);
            }
        }
        public String MC_DisplayName
        {
            get
            {
                return mc_DisplayName;
            }
            set
            {
                mc_DisplayName = value;
                base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);
                // Only a non-null, non-empty name flips the flag. A null or empty name is still
                // stored in the field and the base store.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }
        public Dictionary<MonitoringClassProperty, Object> KeyValuePairs { get { return keyValuePairs; } }

        #endregion

        public SummaryStatsStorageUtilization(ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization"))
        {
            InitVars(managementGroup);
        }

        public SummaryStatsStorageUtilization(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization"))
        {
            // A name mismatch with the StorageUtilization class throws InvalidCastException before
            // InitVars runs or any value is copied.
            if(!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new System.InvalidCastException("Cannot create a SummaryStatsStorageUtilization object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            // The setters below depend on the handles and the dictionary that InitVars creates, so
            // it must come first. The String casts keep null as null and throw
            // InvalidCastException for non-string values.
            InitVars(managementGroup);
            MC_ObjectName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_ObjectNameProp);
            MC_Total = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_TotalProp);
            MC_TotalSpace = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_TotalSpaceProp);
            MC_UsedSpace = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_UsedSpaceProp);
            MC_UsedPercentage = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_UsedPercentageProp);
            MC_SavedPercentage = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_SavedPercentageProp);
            MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        public SummaryStatsStorageUtilization(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization"))
        {
            // No class-name check is done here. Values are read with the StorageUtilization
            // property handles, whatever the class of the given object.
            InitVars(managementGroup);
            MC_ObjectName = (String)monitoringObject.GetMonitoringPropertyValue(mc_ObjectNameProp);
            MC_Total = (String)monitoringObject.GetMonitoringPropertyValue(mc_TotalProp);
            MC_TotalSpace = (String)monitoringObject.GetMonitoringPropertyValue(mc_TotalSpaceProp);
            MC_UsedSpace = (String)monitoringObject.GetMonitoringPropertyValue(mc_UsedSpaceProp);
            MC_UsedPercentage = (String)monitoringObject.GetMonitoringPropertyValue(mc_UsedPercentageProp);
            MC_SavedPercentage = (String)monitoringObject.GetMonitoringPropertyValue(mc_SavedPercentageProp);
            MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// The supplied class goes to the base constructor. The property handles still come from
        /// DataONTAP.Summary.Stats.StorageUtilization.
        /// </summary>
        public SummaryStatsStorageUtilization(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            mc_ObjectNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization").GetMonitoringProperty("ObjectName");
            mc_TotalProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization").GetMonitoringProperty("Total");
            mc_TotalSpaceProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization").GetMonitoringProperty("TotalSpace");
            mc_UsedSpaceProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization").GetMonitoringProperty("UsedSpace");
            mc_UsedPercentageProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization").GetMonitoringProperty("UsedPercentage");
            mc_SavedPercentageProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization").GetMonitoringProperty("SavedPercentage");
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            keyValuePairs = new Dictionary<MonitoringClassProperty,object>();
            // mc_ObjectName is still null here, so the key starts unset and CheckKeyValuesSet
            // returns false until ObjectName is assigned.
            keyValuePairs.Add(mc_ObjectNameProp, mc_ObjectName);
        }

        /// <summary>
        /// Throws ArgumentException for null or "" and otherwise assigns through MC_ObjectName.
        /// Direct assignment to MC_ObjectName skips this check.
        /// </summary>
        public void SetKeyObjectName(String value)
        {
            if (value == null || value.ToString().Equals(""))
            {
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            
            MC_ObjectName = value;
        }

        /// <summary>
        /// Dispatches on the property Id. A matching id is handled by its typed setter, keeping the
        /// field, the base store and, for ObjectName, keyValuePairs in step. An unmatched id goes
        /// to the base implementation. For example, a prop with Id TOTALSPACE_GUID updates
        /// mc_TotalSpace and the base store only. A non-string value on a matched id throws
        /// InvalidCastException.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, Object value)
        {
            switch (prop.Id.ToString())
            {
                case OBJECTNAME_GUID:
                    MC_ObjectName = (String)value;
                    break;
                case TOTAL_GUID:
                    MC_Total = (String)value;
                    break;
                case TOTALSPACE_GUID:
                    MC_TotalSpace = (String)value;
                    break;
                case USEDSPACE_GUID:
                    MC_UsedSpace = (String)value;
                    break;
                case USEDPERCENTAGE_GUID:
                    MC_UsedPercentage = (String)value;
                    break;
                case SAVEDPERCENTAGE_GUID:
                    MC_SavedPercentage = (String)value;
                    break;
                case DISPLAYNAME_GUID:
                    MC_DisplayName = (String)value;
                    break;
                default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }

        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.StorageUtilization");
        }

        /// <summary>
        /// Returns true when the ObjectName entry is non-null. An empty string passes here, though
        /// SetKeyObjectName would reject it.
        /// </summary>
        public bool CheckKeyValuesSet()
        {
            return !keyValuePairs.ContainsValue(null);
        }

        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Queries all objects of the StorageUtilization class and wraps each one through the
        /// MonitoringObject constructor. No matches yields an empty list.
        /// </summary>
        public static List<SummaryStatsStorageUtilization> GetGeneratedObjects(ManagementGroup mg)
        {
            List<SummaryStatsStorageUtilization> genericList = new List<SummaryStatsStorageUtilization>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                genericList.Add(new SummaryStatsStorageUtilization(mo, mg));
            }
            
            return genericList;
        }

        /// <summary>
        /// Whatever the criteria match is wrapped, with no class check, and read through the
        /// StorageUtilization property handles.
        /// </summary>
        public static List<SummaryStatsStorageUtilization> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<SummaryStatsStorageUtilization> genericList = new List<SummaryStatsStorageUtilization>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                genericList.Add(new SummaryStatsStorageUtilization(mo, mg));
            }
            
            return genericList;
        }

    }

}
