/*
 * Wraps a CustomMonitoringObject of the class that GetMonitoringClass looks up by name. Its seven
 * properties are exposed as strings that keep a local copy and write through to the base object.
 * InitVars resolves each MonitoringClassProperty and seeds keyValuePairs with the shelfUID key, so
 * every constructor runs it before any property setter. The copying constructors then read each
 * value from an existing object, while SetMonitoringPropertyValue and SetHostKeys route values by
 * property Id to the matching setter. CheckKeyValuesSet and CheckDisplayNameSet report whether the
 * key and the display name have been given, and GetGeneratedObjects wraps objects queried from a
 * management group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.ManagementPacks;
using Microsoft.EnterpriseManagement.ManagementGroups;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Discovery;
using System.ComponentModel;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    public class ControllerHardwareEnclosure : CustomMonitoringObject
    {

        #region Private Stuff

        /// <summary>
        /// SetMonitoringPropertyValue compares these with the default string form of a property's
        /// Id, so each must stay in that lowercase, hyphenated form to match.
        /// </summary>
        private const string SHELFUID_GUID = "33d98588-8b31-9907-e204-dd9bd42e6597";
        private const string SHELFTYPE_GUID = "ffc40012-9188-e99f-fa57-281e1d1adce2";
        private const string SHELFNAME_GUID = "fc251596-f3de-2095-c310-f49482273e15";
        private const string SHELFID_GUID = "8d8fc186-843b-489b-f49c-ba3bb0908bb9";
        private const string CHANNELNAME_GUID = "6cc10eb2-cb59-e7d1-8a9f-dcbb25a2a641";
        private const string BAYCOUNT_GUID = "55c064c4-541d-1b70-0a2f-ecb98b8afb10";
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        /// <summary>
        /// Class that supplies the DisplayName property; every other property comes from the class
        /// named in GetMonitoringClass.
        /// </summary>
        private Microsoft.EnterpriseManagement.Configuration.MonitoringClass msEntityClass;
        /// <summary>
        /// Becomes true with the first non-empty display name and is never reset, so a later null
        /// or empty value leaves it true.
        /// </summary>
        private bool isDisplayNameSet = false;

        private MonitoringClassProperty mc_ShelfUIDProp;
        private String mc_ShelfUID;

        private MonitoringClassProperty mc_ShelfTypeProp;
        private String mc_ShelfType;

        private MonitoringClassProperty mc_ShelfNameProp;
        private String mc_ShelfName;

        private MonitoringClassProperty mc_ShelfIDProp;
        private String mc_ShelfID;

        private MonitoringClassProperty mc_ChannelNameProp;
        private String mc_ChannelName;

        private MonitoringClassProperty mc_BayCountProp;
        private String mc_BayCount;

        private MonitoringClassProperty mc_DisplayNameProp;
        private String mc_DisplayName;

        /// <summary>
        /// Holds only the shelfUID property as a key, with a value that mirrors MC_ShelfUID, so
        /// CheckKeyValuesSet can tell whether the key is still null.
        /// </summary>
        private System.Collections.Generic.Dictionary<MonitoringClassProperty, object> keyValuePairs;

        public bool IsDisplayNameSet
        {
            get { return isDisplayNameSet; }
        }

        public String MC_ShelfUID
        {
            get
            {
                return mc_ShelfUID;
            }
            set
            {
                // Writes to the underlying monitoring object as well as to the field so the getter
                // and the base value agree; of all the setters, only this one also updates
                // keyValuePairs.
                mc_ShelfUID = value;
                base.SetMonitoringPropertyValue(mc_ShelfUIDProp, value);
                keyValuePairs[mc_ShelfUIDProp] = value;
            }
        }

        public String MC_ShelfType
        {
            get
            {
                return mc_ShelfType;
            }
            set
            {
                mc_ShelfType = value;
                base.SetMonitoringPropertyValue(mc_ShelfTypeProp, value);
            }
        }

        public String MC_ShelfName
        {
            get
            {
                return mc_ShelfName;
            }
            set
            {
                mc_ShelfName = value;
                base.SetMonitoringPropertyValue(mc_ShelfNameProp, value);
            }
        }

        public String MC_ShelfID
        {
            get
            {
                return mc_ShelfID;
            }
            set
            {
                mc_ShelfID = value;
                base.SetMonitoringPropertyValue(mc_ShelfIDProp, value);
            }
        }

        public String MC_ChannelName
        {
            get
            {
                return mc_ChannelName;
            }
            set
            {
                mc_ChannelName = value;
                base.SetMonitoringPropertyValue(mc_ChannelNameProp, value);
            }
        }

        /// <summary>
        /// The bay count is held as a string like every other property here; values copied from
        /// other objects are cast to String.
        /// </summary>
        public String MC_BayCount
        {
            get
            {
                return mc_BayCount;
            }
            set
            {
                mc_BayCount = value;
                base.SetMonitoringPropertyValue(mc_BayCountProp, value);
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
                // Unlike the flag, the base value is written even for null or empty input.
                base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);

                // Example: "shelf 1" sets the flag, while "" or null writes the value but leaves
                // the flag as it was.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }

            }
        }

        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get { return keyValuePairs; }
        }

        #endregion

        #region Constructors
        public ControllerHardwareEnclosure(ManagementGroup managementGroup)
            : base(GetMonitoringClass(managementGroup))
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Copies from an existing custom object after checking that its class Name matches; a
        /// mismatch throws InvalidCastException before anything is initialised.
        /// </summary>
        public ControllerHardwareEnclosure(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(GetMonitoringClass(managementGroup))
        {
            if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerHardwareEnclosure object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            InitVars(managementGroup);

            // Each value is cast to String, so a value of another type throws InvalidCastException
            // while null passes through; going through the setters also writes each value to the
            // base object and fills keyValuePairs.
            MC_ShelfUID = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_ShelfUIDProp);
            MC_ShelfType = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_ShelfTypeProp);
            MC_ShelfName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_ShelfNameProp);
            MC_ShelfID = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_ShelfIDProp);
            MC_ChannelName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_ChannelNameProp);
            MC_BayCount = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_BayCountProp);
            MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Same copy as the constructor above but without a class check, so the caller decides
        /// which object is read.
        /// </summary>
        public ControllerHardwareEnclosure(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(GetMonitoringClass(managementGroup))
        {
            InitVars(managementGroup);

            MC_ShelfUID = (String)monitoringObject.GetMonitoringPropertyValue(mc_ShelfUIDProp);
            MC_ShelfType = (String)monitoringObject.GetMonitoringPropertyValue(mc_ShelfTypeProp);
            MC_ShelfName = (String)monitoringObject.GetMonitoringPropertyValue(mc_ShelfNameProp);
            MC_ShelfID = (String)monitoringObject.GetMonitoringPropertyValue(mc_ShelfIDProp);
            MC_ChannelName = (String)monitoringObject.GetMonitoringPropertyValue(mc_ChannelNameProp);
            MC_BayCount = (String)monitoringObject.GetMonitoringPropertyValue(mc_BayCountProp);
            MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// The base object uses the given class, but InitVars still resolves the properties from
        /// the fixed class names.
        /// </summary>
        public ControllerHardwareEnclosure(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }


        private void InitVars(ManagementGroup managementGroup)
        {
            // Each lookup goes through Utils by class name, and the six class-specific properties
            // are then fetched from that class by property name.
            msEntityClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");

            mc_ShelfUIDProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure").GetMonitoringProperty("shelfUID");
            mc_ShelfTypeProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure").GetMonitoringProperty("shelfType");
            mc_ShelfNameProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure").GetMonitoringProperty("shelfName");
            mc_ShelfIDProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure").GetMonitoringProperty("shelfID");
            mc_ChannelNameProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure").GetMonitoringProperty("channelName");
            mc_BayCountProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure").GetMonitoringProperty("bayCount");
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");

            this.keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // mc_ShelfUID is still null here in every constructor, so CheckKeyValuesSet stays
            // false until a shelfUID is assigned.
            this.keyValuePairs.Add(mc_ShelfUIDProp, mc_ShelfUID);


        }
        #endregion

        #region overridden methods

        public void SetKeyShelfUID(String value)
        {
            // Rejects null and "" with ArgumentException; any other string, even whitespace, is
            // accepted.
            if (value == null || value.ToString().Equals(""))
            {
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }

            MC_ShelfUID = value;
        }
        #endregion

        #region Public Static Methods

        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {

            // The Id checks run in order, and the first match sets the typed property and returns.
            // An Id matching none of the constants goes only to the base object, so no getter
            // reflects it.
            if (prop.Id.ToString().Equals(SHELFUID_GUID))
            {
                MC_ShelfUID = (String)value;
                return;
            }

            if (prop.Id.ToString().Equals(SHELFTYPE_GUID))
            {
                MC_ShelfType = (String)value;
                return;
            }

            if (prop.Id.ToString().Equals(SHELFNAME_GUID))
            {
                MC_ShelfName = (String)value;
                return;
            }

            if (prop.Id.ToString().Equals(SHELFID_GUID))
            {
                MC_ShelfID = (String)value;
                return;
            }

            if (prop.Id.ToString().Equals(CHANNELNAME_GUID))
            {
                MC_ChannelName = (String)value;
                return;
            }

            if (prop.Id.ToString().Equals(BAYCOUNT_GUID))
            {
                MC_BayCount = (String)value;
                return;
            }

            if (prop.Id.ToString().Equals(DISPLAYNAME_GUID))
            {
                MC_DisplayName = (String)value;
                return;
            }


            base.SetMonitoringPropertyValue(prop, value);
        }

        /// <summary>
        /// Resolves the class by name on every call; each constructor's base initializer and
        /// GetGeneratedObjects use it.
        /// </summary>
        public static Microsoft.EnterpriseManagement.Configuration.MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            MonitoringClass monitoringClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure");
            return monitoringClass;
        }

        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            // Each pair goes through SetMonitoringPropertyValue, so recognised Ids fill the typed
            // fields and all others are written to the base object only.
            foreach (KeyValuePair<MonitoringClassProperty, object> pair in hostKeyValuePairs)
            {
                SetMonitoringPropertyValue(pair.Key, pair.Value);

            }
        }

        public bool CheckKeyValuesSet()
        {
            // Example: a new object built from a management group holds {shelfUID: null}, which
            // gives false; after SetKeyShelfUID("a") it gives true.
            return !keyValuePairs.ContainsValue(null);
        }

        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }


        public static List<ControllerHardwareEnclosure> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerHardwareEnclosure> tempGeneratedObjects = new List<ControllerHardwareEnclosure>();
            MonitoringClass mc = GaldaLor.OM.Library.Generated.DataONTAP.ControllerHardwareEnclosure.GetMonitoringClass(mg);

            // Every instance of the class in the management group is fetched and wrapped; an empty
            // result gives an empty list.
            IList<MonitoringObject> objs = mg.GetMonitoringObjects(mc);
            foreach (MonitoringObject mp in objs)
            {
                tempGeneratedObjects.Add(new ControllerHardwareEnclosure(mp, mg));
            }
            return tempGeneratedObjects;
        }

        public static List<ControllerHardwareEnclosure> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {    
            List<ControllerHardwareEnclosure> tempGeneratedObjects = new List<ControllerHardwareEnclosure>();
            // The criteria alone decide which objects are fetched, and each is wrapped through the
            // constructor that performs no class check.
            IList<MonitoringObject> objs = mg.GetMonitoringObjects(criteria);
            foreach (MonitoringObject mp in objs)
            {
                tempGeneratedObjects.Add(new ControllerHardwareEnclosure(mp, mg));
            }
            return tempGeneratedObjects;
        }

        #endregion
    }

}
