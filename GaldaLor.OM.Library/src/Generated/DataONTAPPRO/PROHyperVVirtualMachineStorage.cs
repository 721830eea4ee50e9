/*
 * Wraps an instance of the management-pack class DataONTAP.PRO.HyperV.VirtualMachine.Storage as a
 * CustomMonitoringObject with one typed string property per class property. Every constructor
 * first runs InitVars to resolve the MonitoringClassProperty handles, and only then may the
 * setters run, because each setter writes both a local field and the base object's property
 * through its handle. VmDiskResourceName is the sole key and is mirrored into keyValuePairs, which
 * CheckKeyValuesSet checks for nulls. SetMonitoringPropertyValue and SetHostKeys route generic
 * writes by property Id onto the typed setters. The static GetGeneratedObjects methods query a
 * management group and wrap each result through the MonitoringObject constructor.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAPPRO
{
        /// <summary>
        /// Class for: DataONTAP.PRO.HyperV.VirtualMachine.Storage
        /// Created On: May 10, 2011 3:35:58 PM
        /// Creation mechanism: Classes generator for MPWriter Project
        /// <Date>May 10, 2011</Date>
        /// <Time>3:35:58 PM</Time>
        /// </summary>
    public class PROHyperVVirtualMachineStorage : CustomMonitoringObject
    {
        /// <summary>
        /// These strings are compared with prop.Id.ToString() in SetMonitoringPropertyValue, so
        /// they must stay in the lowercase, hyphenated form that Guid.ToString() produces; any
        /// other spelling never matches and the write falls to the default branch.
        /// </summary>
        private const string WINDRIVEPATH_GUID = "6d8e6121-ed66-e1d2-da4f-464bc4597b82";
        private const string CONTROLLERNAME_GUID = "f89e0d5e-181a-12a5-0a1d-4967d75c497d";
        private const string WINDISKNAME_GUID = "d7d3bd7a-f0a0-ab01-0da1-e76456719d77";
        private const string IGROUP_GUID = "7c1c43f8-02fa-fed0-23ae-3cfec6245546";
        private const string CONTROLLERADDRESS_GUID = "30017495-0ed5-9ab3-9f6a-c451c9915ea8";
        private const string CONTROLLERLUNPATH_GUID = "12172f97-c88a-f9ef-7d08-be1b5338f2bb";
        private const string CONTROLLERVOLUMENAME_GUID = "69269651-4d14-90bd-0176-5ffbf7a5ace9";
        private const string WINVOLUME_GUID = "4f930c75-e42f-d401-7383-ac09d9dcb6cd";
        private const string VMDISKRESOURCENAME_GUID = "b6dcf8b8-d95b-7a6a-6fd1-08a1b32e7f20";
        private const string VMGUID_GUID = "e2b1c58f-5f2c-d9d9-9b16-abb581638b52";
        /// <summary>
        /// DisplayName belongs to System.Entity rather than to this class, so its Id matches the
        /// DISPLAYNAME_GUID in PROHyperVHost.
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        /// <summary>
        /// Used only inside InitVars to look up the DisplayName property handle.
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// Latches to true on the first non-empty display name; later assigning null or "" does not
        /// clear it.
        /// </summary>
        private bool isDisplayNameSet;
        /// <summary>
        /// Each handle stays null until InitVars runs, and every setter passes its handle to the
        /// base, so setters must not run before InitVars.
        /// </summary>
        private MonitoringClassProperty mc_WinDrivePathProp;
        private System.String mc_WinDrivePath;
        private MonitoringClassProperty mc_ControllerNameProp;
        private System.String mc_ControllerName;
        private MonitoringClassProperty mc_WinDiskNameProp;
        private System.String mc_WinDiskName;
        private MonitoringClassProperty mc_IgroupProp;
        private System.String mc_Igroup;
        private MonitoringClassProperty mc_ControllerAddressProp;
        private System.String mc_ControllerAddress;
        private MonitoringClassProperty mc_ControllerLunPathProp;
        private System.String mc_ControllerLunPath;
        private MonitoringClassProperty mc_ControllerVolumeNameProp;
        private System.String mc_ControllerVolumeName;
        private MonitoringClassProperty mc_WinVolumeProp;
        private System.String mc_WinVolume;
        private MonitoringClassProperty mc_VmDiskResourceNameProp;
        private System.String mc_VmDiskResourceName;
        private MonitoringClassProperty mc_VmGuidProp;
        private System.String mc_VmGuid;
        private MonitoringClassProperty mc_DisplayNameProp;
        private System.String mc_DisplayName;
        /// <summary>
        /// Maps each key property handle to its current value; here it holds one entry, for
        /// VmDiskResourceName, and a null value means that key is still unset.
        /// </summary>
        private Dictionary<MonitoringClassProperty, object> keyValuePairs;

        /// <summary>
        /// Reports the same flag as CheckDisplayNameSet.
        /// </summary>
        public bool IsDisplayNameSet
        {
            get {
                return isDisplayNameSet;
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/WinDrivePath type string
        /// </summary>
        public System.String MC_WinDrivePath
        {

            get
            {
                // Getters return the cached field, not the base's stored value, so they only
                // reflect writes made through these setters or this class's
                // SetMonitoringPropertyValue.
                return this.mc_WinDrivePath;
            }

            // No validation in the non-key setters: null and empty strings are cached and written
            // to the base as given.
            set
            {
                this.mc_WinDrivePath = value;
                // The explicit base call is required: an unqualified SetMonitoringPropertyValue
                // would bind to this class's version, whose switch routes back into this setter
                // and recurses without end.
                base.SetMonitoringPropertyValue(mc_WinDrivePathProp, value);
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/ControllerName type string
        /// </summary>
        public System.String MC_ControllerName
        {

            get
            {
                return this.mc_ControllerName;
            }

            set
            {
                this.mc_ControllerName = value;
                base.SetMonitoringPropertyValue(mc_ControllerNameProp, value);
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/WinDiskName type string
        /// </summary>
        public System.String MC_WinDiskName
        {

            get
            {
                return this.mc_WinDiskName;
            }

            set
            {
                this.mc_WinDiskName = value;
                base.SetMonitoringPropertyValue(mc_WinDiskNameProp, value);
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/Igroup type string
        /// </summary>
        public System.String MC_Igroup
        {

            get
            {
                return this.mc_Igroup;
            }

            set
            {
                this.mc_Igroup = value;
                base.SetMonitoringPropertyValue(mc_IgroupProp, value);
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/ControllerAddress type string
        /// </summary>
        public System.String MC_ControllerAddress
        {

            get
            {
                return this.mc_ControllerAddress;
            }

            set
            {
                this.mc_ControllerAddress = value;
                base.SetMonitoringPropertyValue(mc_ControllerAddressProp, value);
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/ControllerLunPath type string
        /// </summary>
        public System.String MC_ControllerLunPath
        {

            get
            {
                return this.mc_ControllerLunPath;
            }

            set
            {
                this.mc_ControllerLunPath = value;
                base.SetMonitoringPropertyValue(mc_ControllerLunPathProp, value);
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/ControllerVolumeName type string
        /// </summary>
        public System.String MC_ControllerVolumeName
        {

            get
            {
                return this.mc_ControllerVolumeName;
            }

            set
            {
                this.mc_ControllerVolumeName = value;
                base.SetMonitoringPropertyValue(mc_ControllerVolumeNameProp, value);
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/WinVolume type string
        /// </summary>
        public System.String MC_WinVolume
        {

            get
            {
                return this.mc_WinVolume;
            }

            set
            {
                this.mc_WinVolume = value;
                base.SetMonitoringPropertyValue(mc_WinVolumeProp, value);
            }
        }

        /// <summary>
        /// Monitored class KEY property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/VmDiskResourceName type string
        /// </summary>
        public System.String MC_VmDiskResourceName
        {

            get
            {
                return this.mc_VmDiskResourceName;
            }

            set
            {
                this.mc_VmDiskResourceName = value;
                base.SetMonitoringPropertyValue(mc_VmDiskResourceNameProp, value);
                // The indexer replaces the entry seeded by InitVars rather than adding a second
                // one; assigning null here makes CheckKeyValuesSet return false again.
                keyValuePairs[mc_VmDiskResourceNameProp] = value;
            }
        }

        /// <summary>
        /// Monitored class property: DataONTAP.PRO.HyperV.VirtualMachine.Storage/VmGuid type string
        /// </summary>
        public System.String MC_VmGuid
        {

            get
            {
                return this.mc_VmGuid;
            }

            set
            {
                // VmGuid is stored without any format check and, not being a key, is not tracked
                // in keyValuePairs.
                this.mc_VmGuid = value;
                base.SetMonitoringPropertyValue(mc_VmGuidProp, value);
            }
        }

        /// <summary>
        /// Custom class property: System.Entity/DisplayName type string
        /// </summary>
        public System.String MC_DisplayName
        {

            get
            {
                return this.mc_DisplayName;
            }

            set
            {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);

                // For a string, ToString() returns the string itself, so this is a null-or-empty
                // test; whitespace such as " " still counts as set and flips the flag.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }
        /// <summary>
        /// Returns the live dictionary, not a copy, so a caller that edits it changes what
        /// CheckKeyValuesSet reports.
        /// </summary>
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get { return this.keyValuePairs; }
        }

        /// <summary>
        /// Constructor for a new class object.
        /// </summary>
        /// <param name="managementGroup">Management group to load the class from</param>
        public PROHyperVVirtualMachineStorage(ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage"))
        {
            // Builds an empty object: every field is null, so CheckKeyValuesSet is false until the
            // key is assigned.
            InitVars(managementGroup);
        }

        /// <summary>
        /// Copy constructor for a new CustomMonitoringObject object.
        /// </summary>
        /// <param name="customMonitoringObject">Object to populate from. Must be of type PROHyperVVirtualMachineStorage</param>
        /// <param name="managementGroup">Management group to load the class from. The class must already be loaded in the object</param>
        public PROHyperVVirtualMachineStorage(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage"))
        {
            // Compares class names before any state is set up, so a mismatched source fails fast;
            // the message carries the source's class name.
            if (!((ManagementPackElement)customMonitoringObject.MonitoringClass).Name.Equals(((ManagementPackElement)base.MonitoringClass).Name))
                throw new InvalidCastException("Cannot create a PROHyperVVirtualMachineStorage object with a CustomMonitoringObject with class type " + ((ManagementPackElement)customMonitoringObject.MonitoringClass).Name);
            // Must precede the copies below, which read from the source through handles that
            // InitVars resolves from this management group.
            InitVars(managementGroup);
            // The (string) cast passes null through unchanged but throws InvalidCastException if
            // the source holds a non-string value for the property.
            MC_WinDrivePath = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_WinDrivePathProp);
            MC_ControllerName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerNameProp);
            MC_WinDiskName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_WinDiskNameProp);
            MC_Igroup = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_IgroupProp);
            MC_ControllerAddress = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerAddressProp);
            MC_ControllerLunPath = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerLunPathProp);
            MC_ControllerVolumeName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerVolumeNameProp);
            MC_WinVolume = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_WinVolumeProp);
            // Goes through the property setter rather than SetKeyVmDiskResourceName, so a missing
            // or empty key is copied without an exception and only shows up later in
            // CheckKeyValuesSet.
            MC_VmDiskResourceName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmDiskResourceNameProp);
            MC_VmGuid = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmGuidProp);
            // DisplayName is copied last; the flag is set only if the source's value is non-empty.
            MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Copy constructor for a new MonitoringObject object.
        /// </summary>
        /// <param name="monitoringObject">Object to populate from. Must be of type PROHyperVVirtualMachineStorage</param>
        /// <param name="managementGroup">Management group to load the class from. The class must already be loaded in the object</param>
        public PROHyperVVirtualMachineStorage(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage"))
        {
            // Both GetGeneratedObjects overloads use this constructor to wrap each query result.
            InitVars(managementGroup);
            MC_WinDrivePath = (string)monitoringObject.GetMonitoringPropertyValue(mc_WinDrivePathProp);
            MC_ControllerName = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerNameProp);
            MC_WinDiskName = (string)monitoringObject.GetMonitoringPropertyValue(mc_WinDiskNameProp);
            MC_Igroup = (string)monitoringObject.GetMonitoringPropertyValue(mc_IgroupProp);
            MC_ControllerAddress = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerAddressProp);
            MC_ControllerLunPath = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerLunPathProp);
            MC_ControllerVolumeName = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerVolumeNameProp);
            MC_WinVolume = (string)monitoringObject.GetMonitoringPropertyValue(mc_WinVolumeProp);
            MC_VmDiskResourceName = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmDiskResourceNameProp);
            MC_VmGuid = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmGuidProp);
            MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// The base is built on the class passed in, while InitVars still resolves every handle
        /// from DataONTAP.PRO.HyperV.VirtualMachine.Storage and System.Entity, whatever class is
        /// given.
        /// </summary>
        public PROHyperVVirtualMachineStorage(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Called first by every constructor; it looks up the storage class through
        /// Utils.GetMonitoringClass once per property, ten lookups here, plus one for
        /// System.Entity.
        /// </summary>
        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            mc_WinDrivePathProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("WinDrivePath");
            mc_ControllerNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("ControllerName");
            mc_WinDiskNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("WinDiskName");
            mc_IgroupProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("Igroup");
            mc_ControllerAddressProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("ControllerAddress");
            mc_ControllerLunPathProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("ControllerLunPath");
            mc_ControllerVolumeNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("ControllerVolumeName");
            mc_WinVolumeProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("WinVolume");
            mc_VmDiskResourceNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("VmDiskResourceName");
            mc_VmGuidProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage").GetMonitoringProperty("VmGuid");
            // DisplayName is declared on System.Entity, so its handle comes from that class rather
            // than from the storage class.
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            // A fresh dictionary per call; it is seeded with the key handle and the key field,
            // which is still null at this point in every constructor, so CheckKeyValuesSet starts
            // out false.
            keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            keyValuePairs.Add(mc_VmDiskResourceNameProp, mc_VmDiskResourceName);
        }

        /// <summary>
        /// Sets the key VmDiskResourceName value.
        /// </summary>
        /// <param name="value">System.String value to set</param>
        public void SetKeyVmDiskResourceName(System.String value)
        {
            // Rejects null and "" but accepts whitespace; for null the concatenation leaves a
            // blank, giving "The argument  is not valid because...".
            if(value == null || value.ToString().Equals(""))
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            // Routing through the property setter updates the cached field, the base property and
            // keyValuePairs together.
            MC_VmDiskResourceName = value;
        }

        /// <summary>
        /// Declared without override, so it hides the base method: a call through a
        /// CustomMonitoringObject-typed reference reaches the base version directly and leaves the
        /// cached fields and getters stale.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // A null prop throws NullReferenceException here; otherwise, for example, a handle
            // whose Id equals VMGUID_GUID is routed to MC_VmGuid.
            switch (prop.Id.ToString())
            { 
                case WINDRIVEPATH_GUID:
                    // The cast accepts null but throws InvalidCastException for a non-string
                    // value, before anything is stored.
                    MC_WinDrivePath = (System.String) value;
                    break;
                case CONTROLLERNAME_GUID:
                    MC_ControllerName = (System.String) value;
                    break;
                case WINDISKNAME_GUID:
                    MC_WinDiskName = (System.String) value;
                    break;
                case IGROUP_GUID:
                    MC_Igroup = (System.String) value;
                    break;
                case CONTROLLERADDRESS_GUID:
                    MC_ControllerAddress = (System.String) value;
                    break;
                case CONTROLLERLUNPATH_GUID:
                    MC_ControllerLunPath = (System.String) value;
                    break;
                case CONTROLLERVOLUMENAME_GUID:
                    MC_ControllerVolumeName = (System.String) value;
                    break;
                case WINVOLUME_GUID:
                    MC_WinVolume = (System.String) value;
                    break;
                // Setting the key this way updates keyValuePairs but skips the null-or-empty check
                // in SetKeyVmDiskResourceName.
                case VMDISKRESOURCENAME_GUID:
                    MC_VmDiskResourceName = (System.String) value;
                    break;
                case VMGUID_GUID:
                    MC_VmGuid = (System.String) value;
                    break;
                case DISPLAYNAME_GUID:
                    MC_DisplayName = (System.String) value;
                    break;
                // Any other property, such as other System.Entity properties, goes straight to the
                // base with no cached field or typed getter.
                default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }

        /// <summary>
        /// Performs the same lookup that the constructors and GetGeneratedObjects use.
        /// </summary>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage");
        }

        /// <summary>
        /// Each entry is applied through SetMonitoringPropertyValue; a PROHyperVHost's
        /// KeyValuePairs, for example, holds a HostFqdn handle whose Id matches none of the cases
        /// here, so it lands in the default base branch. An empty dictionary does nothing, and a
        /// null one throws when enumerated.
        /// </summary>
        public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
        {
            foreach (KeyValuePair<MonitoringClassProperty, object> kvp in hostKeyValuePairs)
                SetMonitoringPropertyValue(kvp.Key, kvp.Value);
        }

        /// <summary>
        /// True if all key properties of the class have been set. False otherwise.
        /// </summary>
        public bool CheckKeyValuesSet()
        {
            // True only when no tracked key is null: after the single-argument constructor this is
            // false, and after SetKeyVmDiskResourceName("x") it is true. An empty key set through
            // the property setter also counts as set.
            return !keyValuePairs.ContainsValue(null);
        }

        /// <summary>
        /// Test to see if a human readable string has been set for the display name.
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Returns all MonitoringObjects of this MonitoringClass.
        /// </summary>
        public static List<PROHyperVVirtualMachineStorage> GetGeneratedObjects(ManagementGroup mg)
        {
            // Always returns a list, empty when the query finds no objects, never null.
            List<PROHyperVVirtualMachineStorage> customObjects = new List<PROHyperVVirtualMachineStorage>();
            // Resolves the class afresh on each call and asks the management group for every
            // object of it.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(PROHyperVVirtualMachineStorage.GetMonitoringClass(mg)))
            {
                customObjects.Add(new PROHyperVVirtualMachineStorage(mo, mg));
            }
            return customObjects;
        }

        /// <summary>
        /// Returns all the objects matching the criteria which this class can represent
        /// </summary>
        public static List<PROHyperVVirtualMachineStorage> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            // Every object the criteria return is wrapped as this type, because the
            // MonitoringObject constructor does not compare class names.
            List<PROHyperVVirtualMachineStorage> rules = new List<PROHyperVVirtualMachineStorage>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                rules.Add(new PROHyperVVirtualMachineStorage(mo, mg));
            }
            return rules;
        }
    }
}
