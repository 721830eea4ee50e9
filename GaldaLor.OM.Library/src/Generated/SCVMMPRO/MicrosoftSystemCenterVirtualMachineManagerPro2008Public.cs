/*
 * Wraps one SCOM object of the Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Public class
 * on top of its base wrapper type, adding only a typed DisplayName. Each constructor passes the
 * management group and class to the base constructor, runs InitVars to fetch the DisplayName
 * handle from System.Entity, and may then copy the name through the MC_DisplayName setter.
 * SetMonitoringPropertyValue handles the DisplayName id itself and passes every other property to
 * the base class. The static GetGeneratedObjects methods query the management group and wrap each
 * result.
 */
namespace GaldaLor.OM.Library.Generated.SCVMMPRO
{
    using System;
    using System.Collections.Generic;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using GaldaLor.OM.Library.SCOM;

    public class MicrosoftSystemCenterVirtualMachineManagerPro2008Public : MicrosoftSystemCenterVirtualMachineManagerPro2008Base
    {
        private const String DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        private MonitoringClass msEntityClass;   
        /// <summary>
        /// Turns true on the first non-null, non-empty display name and is never reset.
        /// </summary>
        private bool isDisplayNameSet;
        private MonitoringClassProperty mc_DisplayNameProp;
        private String mc_DisplayName;

        #region Public Properties

        public bool IsDisplayNameSet { get { return isDisplayNameSet; } }
        public String MC_DisplayName
        {
            get
            {
                return mc_DisplayName;
            }
            set
            {
                mc_DisplayName = value;
                // Calling through a CustomMonitoringObject-typed reference cannot reach this
                // class's own SetMonitoringPropertyValue, because that method is not an override.
                // Reaching it would send the DisplayName id back into this setter and recurse.
                CustomMonitoringObject customMonitoringObject = this;
                customMonitoringObject.SetMonitoringPropertyValue(mc_DisplayNameProp, value);
                // A null or empty name is still stored, but it does not mark the display name as
                // set.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }

        #endregion

        public MicrosoftSystemCenterVirtualMachineManagerPro2008Public(ManagementGroup managementGroup)
            : base(managementGroup, Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Public"))
        {
            InitVars(managementGroup);
        }

        public MicrosoftSystemCenterVirtualMachineManagerPro2008Public(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(managementGroup, Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Public"))
        {
            // Only the class names are compared. A mismatch throws InvalidCastException before
            // InitVars runs.
            if(!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new System.InvalidCastException("Cannot create a MicrosoftSystemCenterVirtualMachineManagerPro2008Public object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            // InitVars must come first so the setter has the DisplayName handle. The String cast
            // keeps null as null and throws InvalidCastException for a non-string value.
            InitVars(managementGroup);
            MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        public MicrosoftSystemCenterVirtualMachineManagerPro2008Public(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(managementGroup, Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Public"))
        {
            // No class-name check is made before reading the display name from the given object.
            InitVars(managementGroup);
            MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Lets the caller choose the class passed to the base wrapper, while the DisplayName
        /// handle still comes from System.Entity.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManagerPro2008Public(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(managementGroup, monitoringClass)
        {
            InitVars(managementGroup);
        }

        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
        }

        /// <summary>
        /// Only the DisplayName id is handled here, through MC_DisplayName, so the field, the flag
        /// and the store stay together. Any other property is passed to the base class unchanged.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, Object value)
        {
            switch (prop.Id.ToString())
            {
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
            return Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.Pro.2008.Public");
        }

        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Fetches all objects of this class in the management group and wraps each one. No matches
        /// gives an empty list.
        /// </summary>
        public static List<MicrosoftSystemCenterVirtualMachineManagerPro2008Public> GetGeneratedObjects(ManagementGroup mg)
        {
            List<MicrosoftSystemCenterVirtualMachineManagerPro2008Public> genericList = new List<MicrosoftSystemCenterVirtualMachineManagerPro2008Public>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                genericList.Add(new MicrosoftSystemCenterVirtualMachineManagerPro2008Public(mo, mg));
            }
            
            return genericList;
        }

        /// <summary>
        /// The criteria decide which objects are returned. Each result is wrapped without a class
        /// check.
        /// </summary>
        public static List<MicrosoftSystemCenterVirtualMachineManagerPro2008Public> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<MicrosoftSystemCenterVirtualMachineManagerPro2008Public> genericList = new List<MicrosoftSystemCenterVirtualMachineManagerPro2008Public>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                genericList.Add(new MicrosoftSystemCenterVirtualMachineManagerPro2008Public(mo, mg));
            }
            
            return genericList;
        }

    }

}
