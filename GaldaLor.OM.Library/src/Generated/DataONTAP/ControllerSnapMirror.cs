/*
 * Wraps one SCOM object of the DataONTAP.Controller.SnapMirror class as a typed object with string
 * properties for source path, destination path, status, state, lag and the inherited display name.
 * Each constructor first runs InitVars to look up the property handles and build the key
 * dictionary, then may copy values in through the property setters. Every setter writes both the
 * local field and the base object's property store. The two key setters also update keyValuePairs,
 * so CheckKeyValuesSet can tell when both key paths are filled. The static GetGeneratedObjects
 * methods query a management group and wrap each result.
 */
namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    using System;
    using System.Collections.Generic;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using GaldaLor.OM.Library.SCOM;

    public class ControllerSnapMirror : CustomMonitoringObject
    {
        /// <summary>
        /// SetMonitoringPropertyValue matches these lower-case hyphenated strings against
        /// MonitoringClassProperty.Id.ToString(). Guid.ToString() produces this lower-case form, so
        /// a value written in another case or format would never match.
        /// </summary>
        private const String SOURCEPATH_GUID = "53df76da-ee01-952f-d7e6-fb3ad32cba8b";
        private const String DESTINATIONPATH_GUID = "4f4e4936-c2b8-61ec-2347-77e38528bdf8";
        private const String STATUS_GUID = "42678547-71cf-e0d9-31ea-5638e3529837";
        private const String STATE_GUID = "f929489e-27d2-9dc6-79a5-a7f0f7666754";
        private const String LAG_GUID = "cd8db6d9-953f-1cc2-311d-bf11b015cb85";
        private const String DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        /// <summary>
        /// Points to the System.Entity class and is used only to fetch the DisplayName property
        /// handle, because DisplayName is read from that class and not from the SnapMirror class.
        /// </summary>
        private MonitoringClass msEntityClass;   
        /// <summary>
        /// Becomes true the first time MC_DisplayName gets a non-null, non-empty value. Nothing
        /// sets it back to false, even when a later value is null or empty.
        /// </summary>
        private bool isDisplayNameSet;
        private MonitoringClassProperty mc_SourcePathProp;
        private String mc_SourcePath;
        private MonitoringClassProperty mc_DestinationPathProp;
        private String mc_DestinationPath;
        private MonitoringClassProperty mc_StatusProp;
        private String mc_Status;
        private MonitoringClassProperty mc_StateProp;
        private String mc_State;
        private MonitoringClassProperty mc_LagProp;
        private String mc_Lag;
        private MonitoringClassProperty mc_DisplayNameProp;
        private String mc_DisplayName;
        /// <summary>
        /// Holds the current value of each key property (SourcePath and DestinationPath), keyed by
        /// its property handle. InitVars adds both entries as null, and the key setters overwrite
        /// them.
        /// </summary>
        private Dictionary<MonitoringClassProperty, Object> keyValuePairs;

        #region Public Properties

        public bool IsDisplayNameSet { get { return isDisplayNameSet; } }
        public String MC_SourcePath
        {
            get
            {
                return mc_SourcePath;
            }
            set
            {
                mc_SourcePath = value;
                // Calls the base implementation directly, so the value reaches the object's
                // property store without passing through this class's own
                // SetMonitoringPropertyValue, which would route the SourcePath id back into this
                // setter.
                base.SetMonitoringPropertyValue(mc_SourcePathProp, value);
                // The indexer overwrites the entry that InitVars added, so setting the value again
                // never throws a duplicate-key error.
                keyValuePairs[mc_SourcePathProp] = value;
            }
        }
        public String MC_DestinationPath
        {
            get
            {
                return mc_DestinationPath;
            }
            set
            {
                mc_DestinationPath = value;
                base.SetMonitoringPropertyValue(mc_DestinationPathProp, value);
                keyValuePairs[mc_DestinationPathProp] = value;
            }
        }
        public String MC_Status
        {
            get
            {
                return mc_Status;
            }
            set
            {
                mc_Status = value;
                // Status, State and Lag are not keys, so their setters leave keyValuePairs alone
                // and have no effect on CheckKeyValuesSet.
                base.SetMonitoringPropertyValue(mc_StatusProp, value);
            }
        }
        public String MC_State
        {
            get
            {
                return mc_State;
            }
            set
            {
                mc_State = value;
                base.SetMonitoringPropertyValue(mc_StateProp, value);
            }
        }
        public String MC_Lag
        {
            get
            {
                return mc_Lag;
            }
            set
            {
                mc_Lag = value;
                base.SetMonitoringPropertyValue(mc_LagProp, value);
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
                // Only a non-null, non-empty name marks the display name as set. A null or empty
                // name is still written to the field and to the base store.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }
        public Dictionary<MonitoringClassProperty, Object> KeyValuePairs { get { return keyValuePairs; } }

        #endregion

        public ControllerSnapMirror(ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror"))
        {
            InitVars(managementGroup);
        }

        public ControllerSnapMirror(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror"))
        {
            // Compares only the class names. A mismatch throws InvalidCastException before any
            // property is read.
            if(!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new System.InvalidCastException("Cannot create a ControllerSnapMirror object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            // InitVars must run before the setters below, because they use the property handles
            // and the keyValuePairs dictionary it creates. Each value is cast to String, so a null
            // property stays null and a non-string value throws InvalidCastException.
            InitVars(managementGroup);
            MC_SourcePath = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_SourcePathProp);
            MC_DestinationPath = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_DestinationPathProp);
            MC_Status = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_StatusProp);
            MC_State = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_StateProp);
            MC_Lag = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_LagProp);
            MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        public ControllerSnapMirror(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror"))
        {
            // Unlike the CustomMonitoringObject constructor, this one makes no class-name check
            // and reads the values through the SnapMirror property handles.
            InitVars(managementGroup);
            MC_SourcePath = (String)monitoringObject.GetMonitoringPropertyValue(mc_SourcePathProp);
            MC_DestinationPath = (String)monitoringObject.GetMonitoringPropertyValue(mc_DestinationPathProp);
            MC_Status = (String)monitoringObject.GetMonitoringPropertyValue(mc_StatusProp);
            MC_State = (String)monitoringObject.GetMonitoringPropertyValue(mc_StateProp);
            MC_Lag = (String)monitoringObject.GetMonitoringPropertyValue(mc_LagProp);
            MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Passes the given class to the base constructor, while InitVars still takes the property
        /// handles from DataONTAP.Controller.SnapMirror.
        /// </summary>
        public ControllerSnapMirror(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            mc_SourcePathProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror").GetMonitoringProperty("SourcePath");
            mc_DestinationPathProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror").GetMonitoringProperty("DestinationPath");
            mc_StatusProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror").GetMonitoringProperty("Status");
            mc_StateProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror").GetMonitoringProperty("State");
            mc_LagProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror").GetMonitoringProperty("Lag");
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            keyValuePairs = new Dictionary<MonitoringClassProperty,object>();
            // The path fields are still null when InitVars runs, so both key entries start as
            // null. CheckKeyValuesSet therefore returns false until both paths are assigned.
            keyValuePairs.Add(mc_SourcePathProp, mc_SourcePath);
            keyValuePairs.Add(mc_DestinationPathProp, mc_DestinationPath);
        }

        /// <summary>
        /// Rejects null and empty strings with ArgumentException before assigning. A
        /// whitespace-only string such as " " passes the check.
        /// </summary>
        public void SetKeySourcePath(String value)
        {
            if (value == null || value.ToString().Equals(""))
            {
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            
            MC_SourcePath = value;
        }

        public void SetKeyDestinationPath(String value)
        {
            if (value == null || value.ToString().Equals(""))
            {
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            
            MC_DestinationPath = value;
        }

        /// <summary>
        /// Routes a property write by the property's Id. A known id goes through its typed setter,
        /// which updates the field, the base store and, for the two keys, keyValuePairs. Any other
        /// property goes to the base implementation unchanged. For example, a prop whose Id is
        /// STATUS_GUID sets mc_Status and the base store but leaves keyValuePairs as it was. A
        /// non-string value on a known id throws InvalidCastException at the cast.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, Object value)
        {
            switch (prop.Id.ToString())
            {
                case SOURCEPATH_GUID:
                    MC_SourcePath = (String)value;
                    break;
                case DESTINATIONPATH_GUID:
                    MC_DestinationPath = (String)value;
                    break;
                case STATUS_GUID:
                    MC_Status = (String)value;
                    break;
                case STATE_GUID:
                    MC_State = (String)value;
                    break;
                case LAG_GUID:
                    MC_Lag = (String)value;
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
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.SnapMirror");
        }

        /// <summary>
        /// Returns true only when neither key entry is null. An empty string counts as set here,
        /// although SetKeySourcePath and SetKeyDestinationPath would reject one.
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
        /// Fetches every object of the SnapMirror class in the management group and wraps each
        /// through the MonitoringObject constructor. No matches gives an empty list, not null.
        /// </summary>
        public static List<ControllerSnapMirror> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerSnapMirror> genericList = new List<ControllerSnapMirror>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                genericList.Add(new ControllerSnapMirror(mo, mg));
            }
            
            return genericList;
        }

        /// <summary>
        /// The criteria alone decide which objects come back. Each result is wrapped without a
        /// class check and read through the SnapMirror property handles.
        /// </summary>
        public static List<ControllerSnapMirror> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerSnapMirror> genericList = new List<ControllerSnapMirror>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                genericList.Add(new ControllerSnapMirror(mo, mg));
            }
            
            return genericList;
        }

    }

}
