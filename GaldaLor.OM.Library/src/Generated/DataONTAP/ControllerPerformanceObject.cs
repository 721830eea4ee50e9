/*
 * Wraps a CustomMonitoringObject of the class named in GetMonitoringClass. It exposes an instance
 * UUID, an integer index, a process name and a display name, each keeping a local copy and writing
 * through to the base object. InitializeMe resolves the property handles, fetching the
 * display-name class by a fixed Id, and registers InstanceUUID with a null value in
 * _KeyCollection, so it must run before any setter. SetMonitoringPropertyValue and SetHostKeys
 * route values by property Id to the typed setters. The check methods report whether the key and
 * display name are set, and GetGeneratedObjects wraps queried objects.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.ManagementPacks;
using Microsoft.EnterpriseManagement.ManagementGroups;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Discovery;
using System.Collections;
using System.ComponentModel;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    public class ControllerPerformanceObject : CustomMonitoringObject
    {
        private ManagementGroup _MP_ManagementGroup;
        private Guid _MP_MGId;
        private MonitoringClass _MP_Me;
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClass _MP_System_EntityClass;
        private MonitoringClassProperty _Prop_InstanceUUID;
        private String _Prop_InstanceUUID_Value;
        private MonitoringClassProperty _Prop_InstanceIndex;
        private Int32 _Prop_InstanceIndex_Value;
        private MonitoringClassProperty _Prop_ProcessName;
        private String _Prop_ProcessName_Value;
        private MonitoringClassProperty _Prop_DisplayName;
        private String _Prop_DisplayName_Value;
        private bool _m_IsTransient = false;
        private bool _m_IsBrandNew = false;
        private bool _m_IsKeyChanged = false;
        /// <summary>
        /// Holds InstanceUUID as its only key; the value stays null until MC_InstanceUUID is
        /// assigned, which is what CheckKeyValuesSet tests.
        /// </summary>
        private System.Collections.Generic.Dictionary<MonitoringClassProperty, object> _KeyCollection = new System.Collections.Generic.Dictionary<MonitoringClassProperty, object>();

        /// <summary>
        /// Matched in SetMonitoringPropertyValue against the default lowercase, hyphenated string
        /// form of a property's Id.
        /// </summary>
        private const String _GUID_InstanceUUID = "3ef66f65-3595-e99a-76f1-b9c6aea85feb";
        private const String _GUID_InstanceIndex = "1c8ec236-2cc3-0250-7d9e-03ae1d7a583b";
        private const String _GUID_ProcessName = "c9818053-0437-9a87-0cf2-c35c5871e08a";
        private const String _GUID_DisplayName = "683e3527-212f-90f9-0e63-4930ba91ebb1";
        /// <summary>
        /// Becomes true with the first non-empty display name and is never reset.
        /// </summary>
        private bool _m_IsDisplayNameSet = false;
        private void InitializeMe(ManagementGroup managementGroup)
        {

            _MP_ManagementGroup = managementGroup;
            _MP_MGId = _MP_ManagementGroup.Id;
            // This class's own properties are looked up by name on the class resolved here; the
            // display name comes from a separately fetched class.
            _MP_Me = GetMonitoringClass(managementGroup);


            // Get all classes properties
            _Prop_InstanceUUID = _MP_Me.GetMonitoringProperty("InstanceUUID");
            _Prop_InstanceIndex = _MP_Me.GetMonitoringProperty("InstanceIndex");
            _Prop_ProcessName = _MP_Me.GetMonitoringProperty("ProcessName");

            /// Define all external classes
            _MP_System_EntityClass = _MP_ManagementGroup.GetMonitoringClass(new Guid("e2ee7c67-3f09-3589-934d-a1f3f0be294c"));

            _Prop_DisplayName = _MP_System_EntityClass.GetMonitoringProperty("DisplayName");

            // Register all properties as keys and pass a null value because it will be built on save.
            _KeyCollection.Add(_Prop_InstanceUUID, null);
        }

        #region Constructors
        public ControllerPerformanceObject(ManagementGroup managementGroup)
            : base(GetMonitoringClass(managementGroup))
        {
            InitializeMe(managementGroup);
        }

        /// <summary>
        /// Throws InvalidCastException when the source object's class Name differs from this
        /// class's, before any initialisation.
        /// </summary>
        public ControllerPerformanceObject(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(GetMonitoringClass(managementGroup))
        {
            if(!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerPerformanceObject object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            InitializeMe(managementGroup);

            MC_InstanceUUID = (String)customMonitoringObject.GetMonitoringPropertyValue(_Prop_InstanceUUID);
            // The value is unboxed to Int32, so a null stored value throws NullReferenceException,
            // a non-integer one throws InvalidCastException, and no object is built.
            MC_InstanceIndex = (Int32)customMonitoringObject.GetMonitoringPropertyValue(_Prop_InstanceIndex);
            MC_ProcessName = (String)customMonitoringObject.GetMonitoringPropertyValue(_Prop_ProcessName);
            MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(_Prop_DisplayName);
        }

        /// <summary>
        /// No class check here; the caller decides which object is copied.
        /// </summary>
        public ControllerPerformanceObject(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(GetMonitoringClass(managementGroup))
        {
            InitializeMe(managementGroup);

            MC_InstanceUUID = (String)monitoringObject.GetMonitoringPropertyValue(_Prop_InstanceUUID);
            MC_InstanceIndex = (Int32)monitoringObject.GetMonitoringPropertyValue(_Prop_InstanceIndex);
            MC_ProcessName = (String)monitoringObject.GetMonitoringPropertyValue(_Prop_ProcessName);
            MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(_Prop_DisplayName);
        }

        /// <summary>
        /// The base object uses the given class, while the properties still come from the class
        /// resolved by name.
        /// </summary>
        public ControllerPerformanceObject(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitializeMe(managementGroup);
        }
        #endregion


        #region Public Properties

        public bool IsDisplayNameSet
        {
            get { return _m_IsDisplayNameSet; }
        }

        public String MC_InstanceUUID
        {
            get
            {
                return _Prop_InstanceUUID_Value;
            }
            set
            {
                _Prop_InstanceUUID_Value = value;
                base.SetMonitoringPropertyValue(_Prop_InstanceUUID, value);
                // Keeps the key entry in step with the value, so assigning null makes
                // CheckKeyValuesSet false again.
                _KeyCollection[_Prop_InstanceUUID] = value;
            }
        }

        public Int32 MC_InstanceIndex
        {
            get
            {
                return _Prop_InstanceIndex_Value;
            }
            set
            {
                _Prop_InstanceIndex_Value = value;
                base.SetMonitoringPropertyValue(_Prop_InstanceIndex, value);
            }
        }

        public String MC_ProcessName
        {
            get
            {
                return _Prop_ProcessName_Value;
            }
            set
            {
                _Prop_ProcessName_Value = value;
                base.SetMonitoringPropertyValue(_Prop_ProcessName, value);
            }
        }

        public String MC_DisplayName
        {
            get
            {
                return _Prop_DisplayName_Value;
            }
            set
            {
                
                _Prop_DisplayName_Value = value;
                
                // Null or empty values are kept in the field only: they are not written to the
                // base object and leave the flag unchanged. For example, "cpu0" is written and
                // sets the flag, while "" is stored locally only.
                if (value != null && !value.ToString().Equals(""))
                {
                    base.SetMonitoringPropertyValue(_Prop_DisplayName, value);
                    _m_IsDisplayNameSet = true;
                }
               
            }
        }

        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get { return _KeyCollection; }
        }
        #endregion

        public void SetKeyInstanceUUID(string value)
        {
            // Rejects null and "" with ArgumentException before the key is assigned.
            if (value == null || value.ToString().Equals(""))
            {
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }

            MC_InstanceUUID = value;
        }

        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {

            // The checks run in order and the first match wins; a matched Id goes through its
            // typed setter so the local fields and key tracking stay current, and any other Id is
            // written only to the base object.
            if (prop.Id.ToString().Equals(_GUID_InstanceUUID))
            {
                MC_InstanceUUID = (String)value;
                return;
            }
            if (prop.Id.ToString().Equals(_GUID_InstanceIndex))
            {
                // A null value here throws when it is unboxed to Int32.
                MC_InstanceIndex = (Int32)value;
                return;
            }
            if (prop.Id.ToString().Equals(_GUID_ProcessName))
            {
                MC_ProcessName = (String)value;
                return;
            }
            if (prop.Id.ToString().Equals(_GUID_DisplayName))
            {
                MC_DisplayName = (String)value;
                return;
            }


            base.SetMonitoringPropertyValue(prop, value);
        }

        /// <summary>
        /// Looks the class up by name on every call; the base initializers and GetGeneratedObjects
        /// use it.
        /// </summary>
        public static Microsoft.EnterpriseManagement.Configuration.MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            MonitoringClass monitoringClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Performance.Object");
            return monitoringClass;
        }

        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            // Routes every pair through SetMonitoringPropertyValue, so recognised Ids update the
            // typed fields.
            foreach (KeyValuePair<MonitoringClassProperty, object> pair in hostKeyValuePairs)
            {
                SetMonitoringPropertyValue(pair.Key, pair.Value);

            }
        }

        public bool CheckKeyValuesSet()
        {
            // Example: right after construction from a management group the key value is null,
            // which gives false; after SetKeyInstanceUUID("x") it gives true.
            return !_KeyCollection.ContainsValue(null);
        }

        public bool CheckDisplayNameSet()
        {
            return _m_IsDisplayNameSet;
        }

        public static List<ControllerPerformanceObject> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerPerformanceObject> tempGeneratedObjects = new List<ControllerPerformanceObject>();
            MonitoringClass mc = GaldaLor.OM.Library.Generated.DataONTAP.ControllerPerformanceObject.GetMonitoringClass(mg);
            // All instances of the class are wrapped through the constructor without a class
            // check; an empty result gives an empty list.
            IList<MonitoringObject> objs = mg.GetMonitoringObjects(mc);
            foreach (MonitoringObject mp in objs)
            {
                tempGeneratedObjects.Add(new ControllerPerformanceObject(mp, mg));
            }
            return tempGeneratedObjects;
        }

        public static List<ControllerPerformanceObject> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerPerformanceObject> tempGeneratedObjects = new List<ControllerPerformanceObject>();
            // The criteria alone decide which objects are fetched, and each is wrapped without a
            // class check.
            IList<MonitoringObject> objs = mg.GetMonitoringObjects(criteria);
            foreach (MonitoringObject mp in objs)
            {
                tempGeneratedObjects.Add(new ControllerPerformanceObject(mp, mg));
            }
            return tempGeneratedObjects;
        }
    }
}
