using System;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.OperationsManager.Common;
using Microsoft.EnterpriseManagement.OperationsManager;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Configuration.IO;
using GaldaLor.OM.Library.SCOM;

// The VirtualMachine.cs file is auto-generated. Do not make any modifications to it. Any change will be lost!
namespace GaldaLor.OM.Library.Generated.SCVMM
{
    /// <summary>
    /// A base projection of a virtual machine.
    /// </summary>
    public class MicrosoftVirtualization2008BaseVirtualMachine : CustomMonitoringObject
    {
        /// <summary>
        /// Prop.Id.ToString() gives the lowercase, hyphenated Guid form, so these constants must
        /// keep that exact form or the switch below will never match them.
        /// </summary>
        private const String VMCOMPUTERNAME_GUID = "3f7b8a59-bf53-dba6-f5a9-a1638c7888a1";
        private const String VMADDITIONSVERSION_GUID = "31d81dde-88b6-6ea8-a6fe-c80447b1654d";
        private const String DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        private MonitoringClass msEntityClass;
        /// <summary>
        /// This only ever becomes true. Setting DisplayName back to null or empty later does not
        /// clear it.
        /// </summary>
        private bool isDisplayNameSet = false;

        private MonitoringClassProperty mc_VMComputerNameProp;
        private string mc_VMComputerName;
        private MonitoringClassProperty mc_VMAdditionsVersionProp;
        private string mc_VMAdditionsVersion;
        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        public bool IsDisplayNameSet
        {
            get
            {
                return this.isDisplayNameSet;
            }
        }

        /// <summary>
        /// Defines the getters and setters for MC_VMComputerName
        /// </summary>
        public string MC_VMComputerName
        {
            get
            {
                return this.mc_VMComputerName;
            }
            set 
            {
                this.mc_VMComputerName = value;
                // This calls base explicitly because this class's own SetMonitoringPropertyValue
                // routes back into this setter and would recurse without end.
                base.SetMonitoringPropertyValue(this.mc_VMComputerNameProp, value);
            }

        }
        /// <summary>
        /// Defines the getters and setters for MC_VMAdditionsVersion
        /// </summary>
        public string MC_VMAdditionsVersion
        {
            get
            {
                return this.mc_VMAdditionsVersion;
            }
            set 
            {
                this.mc_VMAdditionsVersion = value;
                base.SetMonitoringPropertyValue(this.mc_VMAdditionsVersionProp, value);
            }

        }
        /// <summary>
        /// Defines the getters and setters for MC_DisplayName
        /// </summary>
        public string MC_DisplayName
        {
            get
            {
                return this.mc_DisplayName;
            }
            set 
            {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // Only a non-null, non-empty name marks the display name as set. Null or "" is
                // still written to the object but leaves the flag alone.
                if (value != null && !value.ToString().Equals(""))
                {
                    this.isDisplayNameSet = true;
                }
            }

        }
        /// <summary>
        /// Inits the variables.
        /// </summary>
        /// <param name="managementGroup">The management group.</param>
        public MicrosoftVirtualization2008BaseVirtualMachine(ManagementGroup managementGroup) : 
                base(Utils.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine"))
        {
            this.InitVars(managementGroup);
        }

        /// <summary>
        /// Initializes a new module with a CustomMonitoringObject 
        /// </summary>
        /// <param name="customMonitoringObject">customMonitoringObject - cannot be null.</param>
        /// <param name="managementGroup">managementGroup - cannot be null.</param>
        /// <exception cref="InvalidCastException">Thrown when the CustomMonitoringObject object's , class type does not match the type for this class.</exception>
        public MicrosoftVirtualization2008BaseVirtualMachine(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : 
                base(Utils.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine")) 
        {
            // The classes are matched by name, not Id. A null customMonitoringObject throws
            // NullReferenceException here rather than the documented InvalidCastException.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
            {
               throw new InvalidCastException("Cannot create a MicrosoftVirtualization2008BaseVirtualMachine object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }
            // InitVars must run before the reads below, because the property handles are null
            // until it fills them.
            this.InitVars(managementGroup);

            // Going through the setters copies each value into this object's own property store as
            // well as the field. A value that is not a string throws InvalidCastException; null
            // passes through.
            MC_VMComputerName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_VMComputerNameProp);
            MC_VMAdditionsVersion = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_VMAdditionsVersionProp);
            MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

                /// <summary>
        /// Initializes a new module with a MonitoringObject       
        /// </summary>
        /// <param name="monitoringObject">monitoringObject - cannot be null.</param>
        /// <param name="managementGroup">managementGroup - cannot be null.</param>
        public MicrosoftVirtualization2008BaseVirtualMachine(MonitoringObject monitoringObject, ManagementGroup managementGroup) : 
                base(Utils.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine")) 
        {
            // Unlike the CustomMonitoringObject overload, this one makes no class-name check, so
            // any MonitoringObject is wrapped.
            this.InitVars(managementGroup);

            MC_VMComputerName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_VMComputerNameProp);
            MC_VMAdditionsVersion = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_VMAdditionsVersionProp);
            MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }
        
        /// <summary>
        /// Initializes a new module with a MonitoringClass 
        /// This is used for SCOM 2007 R2
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"></param>
        public MicrosoftVirtualization2008BaseVirtualMachine(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            // The property handles still come from the VirtualMachine and System.Entity classes,
            // whatever monitoringClass was passed in.
            this.InitVars(managementGroup);
        }

        /// <summary>
        /// Initializes all SCOM class, property defintions needed for this class to work.
        /// </summary>
        /// <param name="managementGroup"></param>
        private void InitVars(ManagementGroup managementGroup)
        {
            this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            this.mc_VMComputerNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine").GetMonitoringProperty("VMComputerName");
            this.mc_VMAdditionsVersionProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine").GetMonitoringProperty("VMAdditionsVersion");
            // DisplayName is defined on System.Entity, not on the VirtualMachine class, so it is
            // looked up there.
            this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");
        }
        /// <summary>
        /// Generic function to set values to the enumerations
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="value"></param>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
          // The three known properties go through their setters so the cached fields stay in step.
          // Any other property reaches only the base store and has no field.
          switch (prop.Id.ToString())
          {
              case VMCOMPUTERNAME_GUID:
                  MC_VMComputerName = (string)value;
                  break;
              case VMADDITIONSVERSION_GUID:
                  MC_VMAdditionsVersion = (string)value;
                  break;
              case DISPLAYNAME_GUID:
                  MC_DisplayName = (string)value;
                  break;
              default:
                  base.SetMonitoringPropertyValue(prop, value);
                  break;
          }

        }
        /// <summary>
        /// Used to get the class definition from quick access tables
        /// </summary>
        /// <param name="managementGroup"></param>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "Microsoft.Virtualization.2008.Base.VirtualMachine");
        }

        /// <summary>
        /// Check to see if this object has all the properties necessary to 
        /// describe this class.  If it has all the properties, it CAN but not 
        /// will not necessarily be this class if only a subset of the properties
        /// are set such as just Id being set for a token instance
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            // Despite the summary, this reports only whether a non-empty DisplayName was assigned.
            return this.isDisplayNameSet;
        }

        /// <summary>
        /// This method will get all the SCOM object instances for this class
        /// </summary>
        /// <param name="mg"></param>
        public static List<MicrosoftVirtualization2008BaseVirtualMachine> GetGeneratedObjects(ManagementGroup mg)
        {
            List<MicrosoftVirtualization2008BaseVirtualMachine> generatedObjectsList = new List<MicrosoftVirtualization2008BaseVirtualMachine>();
            foreach (MonitoringObject monObj in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                generatedObjectsList.Add(new MicrosoftVirtualization2008BaseVirtualMachine(monObj, mg));
            }
            return generatedObjectsList;
        }

        /// <summary>
        /// This method will get all the SCOM object instances for this class
        /// </summary>
        /// <param name="mg"></param>
        public static List<MicrosoftVirtualization2008BaseVirtualMachine> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<MicrosoftVirtualization2008BaseVirtualMachine> generatedObjectsList = new List<MicrosoftVirtualization2008BaseVirtualMachine>();
            // The results are not narrowed to this class. Every object matching criteria is
            // wrapped, and that constructor does no class check.
            foreach (MonitoringObject monObj in mg.GetMonitoringObjects(criteria))
            {
                generatedObjectsList.Add(new MicrosoftVirtualization2008BaseVirtualMachine(monObj, mg));
            }
            return generatedObjectsList;
        }
    }
}
