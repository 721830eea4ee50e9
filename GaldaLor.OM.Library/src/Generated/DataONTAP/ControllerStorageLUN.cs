/*
 * Wraps one object of the "DataONTAP.Controller.Storage.LUN" monitoring class as a typed object.
 * Each string property keeps a local copy and also passes every write to the base
 * CustomMonitoringObject. Every constructor runs InitVars first, which looks up the property
 * descriptors from the LUN class and the DisplayName descriptor from System.Entity. Only after
 * that can a setter run, because the setters hand those descriptors on. Values arrive through the
 * typed properties, the copy constructors or the Id-based SetMonitoringPropertyValue dispatcher,
 * and the uuid value is also mirrored into a key dictionary that CheckKeyValuesSet inspects.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Common;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    public class ControllerStorageLUN : CustomMonitoringObject
    {
        /// <summary>
        /// These are compared as exact strings against the text of prop.Id.ToString() in
        /// SetMonitoringPropertyValue. A constant in a different casing or format would never
        /// match, and its property would silently fall through to the base setter.
        /// </summary>
        private const string PATH_GUID = "5261bf64-977d-239b-6f57-41e1e3342ada";
        private const string TOTALSIZE_GUID = "f8ec9a9f-148b-99bd-0258-c77cf4764ec6";
        private const string READONLY_GUID = "84282303-c403-059c-bc86-ed541d3755bd";
        private const string UUID_GUID = "3a65a7dd-cab6-0f04-2742-a5b06d8ed51e";
        private const string SERIALNUMBER_GUID = "45a97259-9fbf-1543-0d67-b0f5bbdcc719";
        private const string DEVICEID_GUID = "2b688f88-0379-0118-df59-044bd52d5beb";
        private const string SPACERESERVATIONENABLED_GUID = "77f2195f-c033-c1bf-2cf2-c3bf9eaad2d8";
        private const string QTREE_GUID = "3a411335-2fee-2a60-841a-5b6d2e0cfe63";
        private const string CONTROLLER_GUID = "419a1396-9964-ee9f-2b20-7b00ef3f57a8";
        private const string TYPE_GUID = "e673b0b6-c1fd-ac51-a850-3712d3458ed9";
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        /// <summary>
        /// Becomes true on the first non-empty DisplayName write and is never cleared, so writing
        /// "lun0" and then null still leaves it true.
        /// </summary>
        private bool isDisplayNameSet;
        /// <summary>
        /// Holds the key properties, which here is only the uuid descriptor. Its value starts as
        /// null from InitVars and is replaced by each MC_Uuid write.
        /// </summary>
        private Dictionary<MonitoringClassProperty, Object> keyValuePairs;
        
        /// <summary>
        /// Used only to fetch the DisplayName descriptor, which comes from System.Entity rather
        /// than from the LUN class.
        /// </summary>
        MonitoringClass msEntityClass;

        /// <summary>
        /// Each descriptor field is filled once in InitVars and stays null before that. Its paired
        /// string field is the cached copy returned by the getter and stays null until assigned.
        /// </summary>
        MonitoringClassProperty mc_PathProp;
        private string mc_Path;
        MonitoringClassProperty mc_TotalSizeProp;
        private string mc_TotalSize;
        MonitoringClassProperty mc_ReadOnlyProp;
        private string mc_ReadOnly;
        MonitoringClassProperty mc_UuidProp;
        private string mc_Uuid;
        MonitoringClassProperty mc_SerialNumberProp;
        private string mc_SerialNumber;
        MonitoringClassProperty mc_DeviceIDProp;
        private string mc_DeviceID;
        MonitoringClassProperty mc_SpaceReservationEnabledProp;
        private string mc_SpaceReservationEnabled;
        MonitoringClassProperty mc_QtreeProp;
        private string mc_Qtree;
        MonitoringClassProperty mc_ControllerProp;
        private string mc_Controller;
        MonitoringClassProperty mc_TypeProp;
        private string mc_Type;
        MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        
        public bool IsDisplayNameSet { get { return this.isDisplayNameSet; } }

        public string MC_Path
        {
            get { return this.mc_Path; }
            set { this.mc_Path = value; base.SetMonitoringPropertyValue(this.mc_PathProp, value); }
        }

        public string MC_TotalSize
        {
            get { return this.mc_TotalSize; }
            set { this.mc_TotalSize = value; base.SetMonitoringPropertyValue(this.mc_TotalSizeProp, value); }
        }

        public string MC_ReadOnly
        {
            get { return this.mc_ReadOnly; }
            set { this.mc_ReadOnly = value; base.SetMonitoringPropertyValue(this.mc_ReadOnlyProp, value); }
        }

        public string MC_Uuid
        {
            get { return this.mc_Uuid; }
            // Besides the base value, this also updates the key dictionary through the indexer, so
            // repeated writes replace the entry instead of throwing. The dictionary must already
            // exist, and every constructor ensures this by running InitVars before assigning any
            // property.
            set { this.mc_Uuid = value; base.SetMonitoringPropertyValue(this.mc_UuidProp, value); this.keyValuePairs[mc_UuidProp] = value; }
        }

        public string MC_SerialNumber
        {
            get { return this.mc_SerialNumber; }
            set { this.mc_SerialNumber = value; base.SetMonitoringPropertyValue(this.mc_SerialNumberProp, value); }
        }

        public string MC_DeviceID
        {
            get { return this.mc_DeviceID; }
            set { this.mc_DeviceID = value; base.SetMonitoringPropertyValue(this.mc_DeviceIDProp, value); }
        }

        public string MC_SpaceReservationEnabled
        {
            get { return this.mc_SpaceReservationEnabled; }
            set { this.mc_SpaceReservationEnabled = value; base.SetMonitoringPropertyValue(this.mc_SpaceReservationEnabledProp, value); }
        }

        public string MC_Qtree
        {
            get { return this.mc_Qtree; }
            set { this.mc_Qtree = value; base.SetMonitoringPropertyValue(this.mc_QtreeProp, value); }
        }

        public string MC_Controller
        {
            get { return this.mc_Controller; }
            set { this.mc_Controller = value; base.SetMonitoringPropertyValue(this.mc_ControllerProp, value); }
        }

        public string MC_Type
        {
            get { return this.mc_Type; }
            set { this.mc_Type = value; base.SetMonitoringPropertyValue(this.mc_TypeProp, value); }
        }

        public string MC_DisplayName
        {
            get { return this.mc_DisplayName; }
            set { 
                this.mc_DisplayName = value; 
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // Null and "" leave the flag unchanged, while any other value, even a single
                // space, sets it.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary rather than a copy, so a caller that changes it also changes
        /// what CheckKeyValuesSet sees.
        /// </summary>
        public Dictionary<MonitoringClassProperty, Object> KeyValuePairs { get { return this.keyValuePairs; } }
              
        /// <summary>
        /// Creates an empty object of the LUN class whose properties are all null, so
        /// CheckKeyValuesSet returns false until MC_Uuid gets a value.
        /// </summary>
        public ControllerStorageLUN(ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN"))
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Copies the eleven property values from another object after checking that it belongs to
        /// the same class. Each value is cast to String, so a stored non-string value throws
        /// InvalidCastException, while a null is copied as null.
        /// </summary>
        public ControllerStorageLUN(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN"))
        {
            // Only the class names are compared. A mismatch throws before any property is read.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerStorageLUN object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }
            // This must run before the reads below, because the descriptors they pass are null
            // until InitVars fills them.
            InitVars(managementGroup);
            MC_Path = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_PathProp);
            MC_TotalSize = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeProp);
            MC_ReadOnly = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_ReadOnlyProp);
            MC_Uuid = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_UuidProp);
            MC_SerialNumber = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_SerialNumberProp);
            MC_DeviceID = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_DeviceIDProp);
            MC_SpaceReservationEnabled = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_SpaceReservationEnabledProp);
            MC_Qtree = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_QtreeProp);
            MC_Controller = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_ControllerProp);
            MC_Type = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_TypeProp);
            MC_DisplayName = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Performs the same copy with no class check, so any MonitoringObject is accepted and read
        /// through the LUN descriptors.
        /// </summary>
        public ControllerStorageLUN(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN"))
        {
            InitVars(managementGroup);
            MC_Path = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_PathProp);
            MC_TotalSize = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeProp);
            MC_ReadOnly = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_ReadOnlyProp);
            MC_Uuid = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_UuidProp);
            MC_SerialNumber = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_SerialNumberProp);
            MC_DeviceID = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_DeviceIDProp);
            MC_SpaceReservationEnabled = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_SpaceReservationEnabledProp);
            MC_Qtree = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_QtreeProp);
            MC_Controller = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_ControllerProp);
            MC_Type = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_TypeProp);
            MC_DisplayName = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }
        
        /// <summary>
        /// Passes the caller's class to the base, but InitVars still reads every descriptor from
        /// the LUN class by name.
        /// </summary>
        public ControllerStorageLUN(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Resolves each descriptor by its property name within the class and builds a fresh key
        /// dictionary. Because the dictionary is new each time, the Add below never meets an
        /// existing key.
        /// </summary>
        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");            mc_PathProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("path");
            mc_TotalSizeProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("totalSize");
            mc_ReadOnlyProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("readOnly");
            mc_UuidProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("uuid");
            mc_SerialNumberProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("serialNumber");
            mc_DeviceIDProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("deviceID");
            mc_SpaceReservationEnabledProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("spaceReservationEnabled");
            mc_QtreeProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("qtree");
            mc_ControllerProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("controller");
            mc_TypeProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN").GetMonitoringProperty("type");
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            keyValuePairs = new Dictionary<MonitoringClassProperty, Object>();
            // At this point mc_Uuid is still null in every constructor, because no setter has run
            // yet.
            keyValuePairs.Add(this.mc_UuidProp, this.mc_Uuid);
        }

        /// <summary>
        /// Throws ArgumentException for null or "", but a whitespace-only string passes. On success
        /// it goes through MC_Uuid, so the base value, the local copy and the key dictionary all
        /// change together.
        /// </summary>
        public void SetKeyUuid(string value)
        {
            if (value == null || value.ToString().Equals(""))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            MC_Uuid = value;
        }

        /// <summary>
        /// Routes a write by the descriptor's Id to the matching typed setter, which keeps the
        /// local copies and key dictionary in step with the base. Ids not listed go straight to the
        /// base and leave every local field unchanged, and a non-string value for a listed Id
        /// throws on the cast.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            switch (prop.Id.ToString())
            {
                case PATH_GUID: 
                    MC_Path = (String) value;
                    break;
                case TOTALSIZE_GUID: 
                    MC_TotalSize = (String) value;
                    break;
                case READONLY_GUID: 
                    MC_ReadOnly = (String) value;
                    break;
                case UUID_GUID: 
                    MC_Uuid = (String) value;
                    break;
                case SERIALNUMBER_GUID: 
                    MC_SerialNumber = (String) value;
                    break;
                case DEVICEID_GUID: 
                    MC_DeviceID = (String) value;
                    break;
                case SPACERESERVATIONENABLED_GUID: 
                    MC_SpaceReservationEnabled = (String) value;
                    break;
                case QTREE_GUID: 
                    MC_Qtree = (String) value;
                    break;
                case CONTROLLER_GUID: 
                    MC_Controller = (String) value;
                    break;
                case TYPE_GUID: 
                    MC_Type = (String) value;
                    break;
                case DISPLAYNAME_GUID: 
                    MC_DisplayName = (String) value;
                    break;
                default: base.SetMonitoringPropertyValue(prop, value); break;
            }
        }

        /// <summary>
        /// Uses the same class-name lookup as the constructors.
        /// </summary>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.LUN");
        }
        
        /// <summary>
        /// Returns true only when no key entry holds null. For example, MC_Uuid = "" makes this
        /// true, even though SetKeyUuid would reject "".
        /// </summary>
        public bool CheckKeyValuesSet()
        {
            return !(this.keyValuePairs.ContainsValue(null));
        }

        /// <summary>
        /// Reports the same flag as IsDisplayNameSet.
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Fetches every object of the LUN class and wraps each one through the MonitoringObject
        /// constructor. It returns an empty list if there are none.
        /// </summary>
        public static List<ControllerStorageLUN> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerStorageLUN> generatedObjects = new List<ControllerStorageLUN>();

            foreach (MonitoringObject mo in mg.GetMonitoringObjects(ControllerStorageLUN.GetMonitoringClass(mg)))
            {
                generatedObjects.Add(new ControllerStorageLUN(mo, mg));
            }
            return generatedObjects;
        }

        /// <summary>
        /// Wraps whatever objects the criteria match. Because that constructor checks no class,
        /// objects of other classes are wrapped too and read through the LUN descriptors.
        /// </summary>
        public static List<ControllerStorageLUN> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
           List<ControllerStorageLUN> generatedObjects = new List<ControllerStorageLUN>();

            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                generatedObjects.Add(new ControllerStorageLUN(mo, mg));
            }
            return generatedObjects;
        }
    }
}
