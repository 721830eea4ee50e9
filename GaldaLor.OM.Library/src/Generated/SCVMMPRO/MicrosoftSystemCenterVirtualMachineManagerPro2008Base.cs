/*
 * Wraps one object of the "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base" monitoring
 * class as a typed object with six class properties plus the DisplayName from System.Entity. Each
 * property keeps a local string copy and also passes every write to the base
 * CustomMonitoringObject. Every constructor runs InitVars first to fetch the descriptors, which
 * the setters and copy reads then depend on. Values arrive through the typed properties, the copy
 * constructors or the Id-based SetMonitoringPropertyValue dispatcher, while the static
 * GetGeneratedObjects methods wrap query results. No key dictionary is kept, and the only state
 * recorded beyond the values is whether DisplayName was ever set non-empty.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Common;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.SCVMMPRO
{
    public class MicrosoftSystemCenterVirtualMachineManagerPro2008Base : CustomMonitoringObject
    {
        /// <summary>
        /// These are matched as exact strings against the text of prop.Id.ToString(), so their
        /// casing and format must match that text exactly. DISPLAYNAME_GUID has the same text as in
        /// the LUN wrapper, because both dispatchers route the System.Entity DisplayName through
        /// it.
        /// </summary>
        private const string GUID_GUID = "4378620c-802c-a0f7-5607-ed79b5e9e13c";
        private const string TYPE_GUID = "b1d74884-21a3-df24-00ac-335322e16241";
        private const string PRORECOVERY_GUID = "88b99f2e-7e23-137e-718d-dd024ad7f262";
        private const string PROENABLELEVEL_GUID = "83750cc0-4743-6a50-20fc-45b492ab48d4";
        private const string VMMSERVER_GUID = "f10b8dd4-6c29-d395-0248-51bc7de1a864";
        private const string NAME_GUID = "085b2856-8c0a-cd19-69ca-1bbec0d55c4b";
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        /// <summary>
        /// Set by the first non-empty DisplayName write and never cleared afterwards.
        /// </summary>
        private bool isDisplayNameSet;
        
        MonitoringClass msEntityClass;

        /// <summary>
        /// Each descriptor field is filled once in InitVars and stays null before that. Its paired
        /// string field is the cached copy the getter returns.
        /// </summary>
        MonitoringClassProperty mc_GuidProp;
        private string mc_Guid;
        MonitoringClassProperty mc_TypeProp;
        private string mc_Type;
        MonitoringClassProperty mc_ProRecoveryProp;
        private string mc_ProRecovery;
        MonitoringClassProperty mc_ProEnableLevelProp;
        private string mc_ProEnableLevel;
        MonitoringClassProperty mc_VMMServerProp;
        private string mc_VMMServer;
        MonitoringClassProperty mc_NameProp;
        private string mc_Name;
        MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        
        public bool IsDisplayNameSet { get { return this.isDisplayNameSet; } }

        public string MC_Guid
        {
            get { return this.mc_Guid; }
            set { this.mc_Guid = value; base.SetMonitoringPropertyValue(this.mc_GuidProp, value); }
        }

        public string MC_Type
        {
            get { return this.mc_Type; }
            set { this.mc_Type = value; base.SetMonitoringPropertyValue(this.mc_TypeProp, value); }
        }

        public string MC_ProRecovery
        {
            get { return this.mc_ProRecovery; }
            set { this.mc_ProRecovery = value; base.SetMonitoringPropertyValue(this.mc_ProRecoveryProp, value); }
        }

        public string MC_ProEnableLevel
        {
            get { return this.mc_ProEnableLevel; }
            set { this.mc_ProEnableLevel = value; base.SetMonitoringPropertyValue(this.mc_ProEnableLevelProp, value); }
        }

        public string MC_VMMServer
        {
            get { return this.mc_VMMServer; }
            set { this.mc_VMMServer = value; base.SetMonitoringPropertyValue(this.mc_VMMServerProp, value); }
        }

        public string MC_Name
        {
            get { return this.mc_Name; }
            set { this.mc_Name = value; base.SetMonitoringPropertyValue(this.mc_NameProp, value); }
        }

        public string MC_DisplayName
        {
            get { return this.mc_DisplayName; }
            set { 
                this.mc_DisplayName = value; 
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // Null and "" leave the flag unchanged. Once it is true it stays true, so writing
                // "VMM01" and then "" still reports it as set.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }


              
        /// <summary>
        /// Creates an empty object whose properties are all null, so CheckDisplayNameSet returns
        /// false until a non-empty DisplayName is written.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManagerPro2008Base(ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base"))
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Copies the seven values from another object only when its class name matches, and
        /// otherwise throws InvalidCastException. Each value is cast to String, so a non-string
        /// value throws, while a null is copied as null.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManagerPro2008Base(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base"))
        {
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a MicrosoftSystemCenterVirtualMachineManagerPro2008Base object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }
            // This must precede the reads below, because until it runs the descriptors they pass
            // are null.
            InitVars(managementGroup);
            MC_Guid = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_GuidProp);
            MC_Type = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_TypeProp);
            MC_ProRecovery = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_ProRecoveryProp);
            MC_ProEnableLevel = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_ProEnableLevelProp);
            MC_VMMServer = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_VMMServerProp);
            MC_Name = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            MC_DisplayName = (String) customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Performs the same copy with no class check, so any MonitoringObject is read through this
        /// class's descriptors.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManagerPro2008Base(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base"))
        {
            InitVars(managementGroup);
            MC_Guid = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_GuidProp);
            MC_Type = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_TypeProp);
            MC_ProRecovery = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_ProRecoveryProp);
            MC_ProEnableLevel = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_ProEnableLevelProp);
            MC_VMMServer = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_VMMServerProp);
            MC_Name = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            MC_DisplayName = (String) monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }
        
        /// <summary>
        /// Passes the caller's class to the base, but the descriptors still come from the
        /// Pro.2008.Base class by name.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManagerPro2008Base(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Resolves the six class descriptors by their property names, and takes DisplayName from
        /// System.Entity instead. It runs once per constructor, before any property is assigned.
        /// </summary>
        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");            mc_GuidProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base").GetMonitoringProperty("Guid");
            mc_TypeProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base").GetMonitoringProperty("Type");
            mc_ProRecoveryProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base").GetMonitoringProperty("ProRecovery");
            mc_ProEnableLevelProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base").GetMonitoringProperty("ProEnableLevel");
            mc_VMMServerProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base").GetMonitoringProperty("VMMServer");
            mc_NameProp = Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base").GetMonitoringProperty("Name");
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
        }

        /// <summary>
        /// Routes a write by the descriptor's Id to the matching typed setter, which keeps the
        /// local copy in step with the base. Unlisted Ids go straight to the base, and a non-string
        /// value for a listed Id throws on the cast.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            switch (prop.Id.ToString())
            {
                case GUID_GUID: 
                    MC_Guid = (String) value;
                    break;
                case TYPE_GUID: 
                    MC_Type = (String) value;
                    break;
                case PRORECOVERY_GUID: 
                    MC_ProRecovery = (String) value;
                    break;
                case PROENABLELEVEL_GUID: 
                    MC_ProEnableLevel = (String) value;
                    break;
                case VMMSERVER_GUID: 
                    MC_VMMServer = (String) value;
                    break;
                case NAME_GUID: 
                    MC_Name = (String) value;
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
            return Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Base");
        }
        
        /// <summary>
        /// Reports the same flag as IsDisplayNameSet.
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Wraps every object of this class through the MonitoringObject constructor. It returns an
        /// empty list if there are none.
        /// </summary>
        public static List<MicrosoftSystemCenterVirtualMachineManagerPro2008Base> GetGeneratedObjects(ManagementGroup mg)
        {
            List<MicrosoftSystemCenterVirtualMachineManagerPro2008Base> generatedObjects = new List<MicrosoftSystemCenterVirtualMachineManagerPro2008Base>();

            foreach (MonitoringObject mo in mg.GetMonitoringObjects(MicrosoftSystemCenterVirtualMachineManagerPro2008Base.GetMonitoringClass(mg)))
            {
                generatedObjects.Add(new MicrosoftSystemCenterVirtualMachineManagerPro2008Base(mo, mg));
            }
            return generatedObjects;
        }

        /// <summary>
        /// Wraps every object the criteria match, whatever its class, because the wrapping
        /// constructor performs no class check.
        /// </summary>
        public static List<MicrosoftSystemCenterVirtualMachineManagerPro2008Base> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
           List<MicrosoftSystemCenterVirtualMachineManagerPro2008Base> generatedObjects = new List<MicrosoftSystemCenterVirtualMachineManagerPro2008Base>();

            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                generatedObjects.Add(new MicrosoftSystemCenterVirtualMachineManagerPro2008Base(mo, mg));
            }
            return generatedObjects;
        }
    }
}
