/*
 * Wraps an Operations Manager monitoring object of the class
 * Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine as a typed object whose
 * thirteen class properties, plus DisplayName from System.Entity, appear as plain string
 * properties. InitVars resolves a MonitoringClassProperty handle for each property, and every
 * constructor calls it, because each setter passes its handle to the inherited
 * CustomMonitoringObject store while also caching the value in a local field. An object is either
 * built empty, copied from an existing CustomMonitoringObject or MonitoringObject, or listed in
 * bulk through GetGeneratedObjects. The Guid property is treated as the key: it is mirrored in
 * keyValuePairs so CheckKeyValuesSet can tell whether it has been given, and a separate flag
 * records whether a non-empty display name was ever set.
 */
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Subscriptions;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.SCVMM
{
    
    /// <summary>
    /// Details of host on which the current virtual machine is hosted
    /// </summary>
    public class MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine : MicrosoftVirtualization2008BaseVirtualMachine
    {
        /// <summary>
        /// Unique GUID for Name property
        /// </summary>
        private const string NAME_GUID = "5fa96fbe-ab60-9cd1-a2d7-03cd1b93e99a";

        /// <summary>
        /// Unique GUID for Guid property
        /// </summary>
        private const string GUID_GUID = "1f752f93-bcb1-62ad-e8f1-0160ebcd9c2e";

        /// <summary>
        /// Unique GUID for Owner property
        /// </summary>
        private const string OWNER_GUID = "615b6a28-ee5b-9acd-7ec3-4b5fd10fdb9c";

        /// <summary>
        /// Unique GUID for CreationTime property
        /// </summary>
        private const string CREATIONTIME_GUID = "50dee7fd-a7a7-19c5-95eb-fd3cc0d0732a";

        /// <summary>
        /// Unique GUID for Description property
        /// </summary>
        private const string DESCRIPTION_GUID = "069ab0a4-1ce2-d4f5-4f18-f431215b4808";

        /// <summary>
        /// Unique GUID for TotalRAM property
        /// </summary>
        private const string TOTALRAM_GUID = "5a4da89f-3fdf-69c9-0603-dfcd91d5cdac";

        /// <summary>
        /// Unique GUID for NoOfVirtualDisks property
        /// </summary>
        private const string NOOFVIRTUALDISKS_GUID = "ddd96bac-88a2-485e-3581-dd48950ea355";

        /// <summary>
        /// Unique GUID for NoOfNICs property
        /// </summary>
        private const string NOOFNICS_GUID = "0290a9f3-7239-8886-f7a7-0262785e50da";

        /// <summary>
        /// Unique GUID for TotalSizeOfVirtualDisks property
        /// </summary>
        private const string TOTALSIZEOFVIRTUALDISKS_GUID = "48ebbe2f-88a4-c55b-b5c1-00677cba43a0";

        /// <summary>
        /// Unique GUID for ProcessorCount property
        /// </summary>
        private const string PROCESSORCOUNT_GUID = "529f0734-ba3b-1bca-3d0d-15ad7a099aa0";

        /// <summary>
        /// Unique GUID for DeploymentLocation property
        /// </summary>
        private const string DEPLOYMENTLOCATION_GUID = "1085544c-f4c4-dc52-bec7-a00b5ef95c78";

        /// <summary>
        /// Unique GUID for CostCenter property
        /// </summary>
        private const string COSTCENTER_GUID = "753e65ae-0791-60ed-cef1-ecbb276ace3b";

        /// <summary>
        /// Unique GUID for Host property
        /// </summary>
        private const string HOST_GUID = "ed6709e0-f18a-1604-69cc-9746154cfc69";
        
        /// <summary>
        /// Unique GUID for DisplayName property
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";


        /// <summary>
        /// Class handle for System.Entity, used only to look up the DisplayName property. The
        /// *_GUID constants above must equal each handle's Id as Guid.ToString() prints it,
        /// lowercase with hyphens, or SetMonitoringPropertyValue sends the write to the base class
        /// instead.
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// Becomes true the first time MC_DisplayName receives a non-null, non-empty string and is
        /// never set back to false, so a later null or empty assignment leaves it true.
        /// </summary>
        private bool isDisplayNameSet;

        /// <summary>
        /// Each property below is a pair: the handle resolved in InitVars and the last string
        /// written through its MC_ setter. The string stays null until its setter runs, and the
        /// handle stays null until InitVars runs.
        /// </summary>
        private MonitoringClassProperty mc_NameProp;
        private string mc_Name;

        private MonitoringClassProperty mc_GuidProp;
        private string mc_Guid;

        private MonitoringClassProperty mc_OwnerProp;
        private string mc_Owner;

        private MonitoringClassProperty mc_CreationTimeProp;
        private string mc_CreationTime;

        private MonitoringClassProperty mc_DescriptionProp;
        private string mc_Description;

        private MonitoringClassProperty mc_TotalRAMProp;
        private string mc_TotalRAM;

        private MonitoringClassProperty mc_NoOfVirtualDisksProp;
        private string mc_NoOfVirtualDisks;

        private MonitoringClassProperty mc_NoOfNICsProp;
        private string mc_NoOfNICs;

        private MonitoringClassProperty mc_TotalSizeOfVirtualDisksProp;
        private string mc_TotalSizeOfVirtualDisks;

        private MonitoringClassProperty mc_ProcessorCountProp;
        private string mc_ProcessorCount;

        private MonitoringClassProperty mc_DeploymentLocationProp;
        private string mc_DeploymentLocation;

        private MonitoringClassProperty mc_CostCenterProp;
        private string mc_CostCenter;

        private MonitoringClassProperty mc_HostProp;
        private string mc_Host;
        
        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;
        
        /// <summary>
        /// Key properties and their current values. Only the Guid property is entered, by InitVars,
        /// and the MC_Guid setter replaces its value each time it runs.
        /// </summary>
        private Dictionary<MonitoringClassProperty, object> keyValuePairs;


        /// <summary>
        /// Same flag that CheckDisplayNameSet returns.
        /// </summary>
        public bool IsDisplayNameSet { 
          get { return isDisplayNameSet; }
        }
        
        /// <summary>
        /// Gets or sets the value of the Name property.
        /// </summary>
        public string MC_Name
        {
            get
            {
                // Returns the cached field rather than reading the underlying object, so a value
                // changed there by other means is not seen here.
                return this.mc_Name;
            }        
            set
            {
                // The value is stored twice: the field feeds the getter, and the call made through
                // the CustomMonitoringObject type writes it into the underlying object. That call
                // binds to the base type's method, not to the SetMonitoringPropertyValue declared
                // in this class, whose switch would route straight back into this setter.
                this.mc_Name = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_NameProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the Guid property.
        /// </summary>
        public string MC_Guid
        {
            get
            {
                return this.mc_Guid;
            }        
            set
            {
                this.mc_Guid = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_GuidProp, value);    
                // Besides the two writes every setter makes, the Guid updates its keyValuePairs
                // entry. The indexer replaces the entry InitVars added, where Add would throw on
                // the existing key. Assigning null here makes CheckKeyValuesSet return false
                // again.
                this.keyValuePairs[this.mc_GuidProp] = value;
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the Owner property.
        /// </summary>
        public string MC_Owner
        {
            get
            {
                return this.mc_Owner;
            }        
            set
            {
                this.mc_Owner = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_OwnerProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the CreationTime property.
        /// </summary>
        public string MC_CreationTime
        {
            get
            {
                return this.mc_CreationTime;
            }        
            set
            {
                this.mc_CreationTime = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_CreationTimeProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the Description property.
        /// </summary>
        public string MC_Description
        {
            get
            {
                return this.mc_Description;
            }        
            set
            {
                this.mc_Description = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_DescriptionProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the TotalRAM property.
        /// </summary>
        public string MC_TotalRAM
        {
            get
            {
                return this.mc_TotalRAM;
            }        
            set
            {
                this.mc_TotalRAM = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_TotalRAMProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the NoOfVirtualDisks property.
        /// </summary>
        public string MC_NoOfVirtualDisks
        {
            get
            {
                return this.mc_NoOfVirtualDisks;
            }        
            set
            {
                this.mc_NoOfVirtualDisks = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_NoOfVirtualDisksProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the NoOfNICs property.
        /// </summary>
        public string MC_NoOfNICs
        {
            get
            {
                return this.mc_NoOfNICs;
            }        
            set
            {
                this.mc_NoOfNICs = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_NoOfNICsProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the TotalSizeOfVirtualDisks property.
        /// </summary>
        public string MC_TotalSizeOfVirtualDisks
        {
            get
            {
                return this.mc_TotalSizeOfVirtualDisks;
            }        
            set
            {
                this.mc_TotalSizeOfVirtualDisks = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_TotalSizeOfVirtualDisksProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the ProcessorCount property.
        /// </summary>
        public string MC_ProcessorCount
        {
            get
            {
                return this.mc_ProcessorCount;
            }        
            set
            {
                this.mc_ProcessorCount = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_ProcessorCountProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the DeploymentLocation property.
        /// </summary>
        public string MC_DeploymentLocation
        {
            get
            {
                return this.mc_DeploymentLocation;
            }        
            set
            {
                this.mc_DeploymentLocation = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_DeploymentLocationProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the CostCenter property.
        /// </summary>
        public string MC_CostCenter
        {
            get
            {
                return this.mc_CostCenter;
            }        
            set
            {
                this.mc_CostCenter = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_CostCenterProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the Host property.
        /// </summary>
        public string MC_Host
        {
            get
            {
                return this.mc_Host;
            }        
            set
            {
                this.mc_Host = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_HostProp, value);    
            } 
        }
        
        /// <summary>
        /// Gets or sets the value of the DisplayName property.
        /// </summary>
        public string MC_DisplayName
        {
            get
            {
                return this.mc_DisplayName;
            }        
            set
            {
                // Example: setting "vm01" sets the flag; setting null or "" afterwards still
                // writes through to the object but leaves the flag true.
                this.mc_DisplayName = value;
                ((CustomMonitoringObject)this).SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);    
                // ToString on a string returns the same string, so this is a null-or-empty test; a
                // whitespace-only name such as "  " still counts as set.
                if(value != null && !value.ToString().Equals(""))
                {
                  this.isDisplayNameSet = true;
                }
            } 
        }
        
        /// <summary>
        /// Returns the live dictionary, not a copy, so an entry a caller changes or adds affects
        /// CheckKeyValuesSet.
        /// </summary>
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
          get
          {
            return keyValuePairs;
          }
        }

        
        /// <summary>
        /// Creates an unpopulated object of the virtual machine class. Every MC_ value starts null,
        /// so CheckKeyValuesSet is false until MC_Guid or SetKeyGuid supplies the key.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine(ManagementGroup managementGroup) : 
                base(managementGroup, SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine"))
        {
          this.InitVars(managementGroup);
        }
        
        
        /// <summary>
        /// Copies every property from an existing CustomMonitoringObject whose class is exactly the
        /// virtual machine class.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : 
                base(managementGroup, SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine"))
        {
            // The class names must match exactly, so an object of any other class, including a
            // derived one, is rejected before any property is read. A null argument fails here
            // with NullReferenceException.
            if(!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
            {
              throw (new InvalidCastException("Cannot create a MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name));
            }
            // InitVars must run before the reads below, since each read passes a property handle
            // it resolves; without it every handle would be null.
            this.InitVars(managementGroup);
                        
            // Each value goes through its MC_ setter, so it is cached, written into this object
            // and, for Guid, recorded in keyValuePairs. A null value passes the string cast, while
            // a stored value of another type throws InvalidCastException.
            this.MC_Name = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            this.MC_Guid = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_GuidProp);
            this.MC_Owner = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_OwnerProp);
            this.MC_CreationTime = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_CreationTimeProp);
            this.MC_Description = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DescriptionProp);
            this.MC_TotalRAM = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_TotalRAMProp);
            this.MC_NoOfVirtualDisks = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NoOfVirtualDisksProp);
            this.MC_NoOfNICs = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NoOfNICsProp);
            this.MC_TotalSizeOfVirtualDisks = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeOfVirtualDisksProp);
            this.MC_ProcessorCount = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ProcessorCountProp);
            this.MC_DeploymentLocation = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DeploymentLocationProp);
            this.MC_CostCenter = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_CostCenterProp);
            this.MC_Host = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_HostProp);			
			// DisplayName is copied last; a non-empty value also sets isDisplayNameSet.
			this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);			
        }
        
        /// <summary>
        /// Performs the same copy from a MonitoringObject read from the management group. Unlike
        /// the constructor above, it makes no class-name check, so the source object's class is not
        /// verified here.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine(MonitoringObject monitoringObject, ManagementGroup managementGroup) : 
                base(managementGroup, SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine"))
        {
            // Handles must exist before the reads that follow, as in the constructor above.
            this.InitVars(managementGroup);
            this.MC_Name = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            this.MC_Guid = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_GuidProp);
            this.MC_Owner = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_OwnerProp);
            this.MC_CreationTime = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_CreationTimeProp);
            this.MC_Description = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DescriptionProp);
            this.MC_TotalRAM = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_TotalRAMProp);
            this.MC_NoOfVirtualDisks = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_NoOfVirtualDisksProp);
            this.MC_NoOfNICs = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_NoOfNICsProp);
            this.MC_TotalSizeOfVirtualDisks = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeOfVirtualDisksProp);
            this.MC_ProcessorCount = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_ProcessorCountProp);
            this.MC_DeploymentLocation = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DeploymentLocationProp);
            this.MC_CostCenter = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_CostCenterProp);
            this.MC_Host = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_HostProp);
			this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);			
        }
        
        /// <summary>
        /// Lets a caller pass a different monitoring class to the base. InitVars still resolves the
        /// property handles from the virtual machine class, not from monitoringClass.
        /// </summary>
        public MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine(ManagementGroup managementGroup, MonitoringClass monitoringClass) : 
                base(managementGroup, monitoringClass)
        {
            this.InitVars(managementGroup);
        }


        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");

            // Each handle is looked up by name on the virtual machine class, calling
            // SCOM.Utils.GetMonitoringClass once per property, thirteen calls in all.
            mc_NameProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("Name");
            mc_GuidProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("Guid");
            mc_OwnerProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("Owner");
            mc_CreationTimeProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("CreationTime");
            mc_DescriptionProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("Description");
            mc_TotalRAMProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("TotalRAM");
            mc_NoOfVirtualDisksProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("NoOfVirtualDisks");
            mc_NoOfNICsProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("NoOfNICs");
            mc_TotalSizeOfVirtualDisksProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("TotalSizeOfVirtualDisks");
            mc_ProcessorCountProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("ProcessorCount");
            mc_DeploymentLocationProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("DeploymentLocation");
            mc_CostCenterProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("CostCenter");
            mc_HostProp = SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine").GetMonitoringProperty("Host");

			// DisplayName is taken from System.Entity, not from the virtual machine class, which
			// is why msEntityClass is fetched first.
			mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");

            // mc_Guid has not been assigned by any setter at this point in any constructor, so the
            // key starts out null and CheckKeyValuesSet starts out false.
            keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            keyValuePairs.Add(mc_GuidProp, mc_Guid);
        }



       /// <summary>
       /// Unlike MC_Guid, this entry point refuses a missing key. A valid value goes through
       /// MC_Guid and so also updates keyValuePairs.
       /// </summary>
       public void SetKeyGuid(string value)
       {
          // Null and "" are rejected alike. Because the message embeds the rejected value, it
          // reads "The argument  is not valid ..." with an empty gap.
          if(value == null || value.ToString().Equals(""))
          {
            throw (new ArgumentException("The argument " + value + " is not valid because it is either null or empty"));
          }
          MC_Guid = value;
       }
    
        /// <summary>
        /// Routes a write by property Id to the matching MC_ setter, so the cached field, the
        /// underlying object and keyValuePairs stay in step. This method is declared without
        /// override, so it runs only when the call is made through a reference of this class's
        /// type.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // The switch compares the Id's ToString() text with the *_GUID constants. For example,
            // a handle whose Id prints as the TOTALRAM_GUID string lands in MC_TotalRAM, while an
            // Id matching no constant reaches the default branch. A null prop throws
            // NullReferenceException here.
            switch (prop.Id.ToString())
            {
                case NAME_GUID:
                    // Each (string) cast lets null through but throws InvalidCastException for a
                    // value of another type.
                    MC_Name = (string)value;
                    break;
                
                case GUID_GUID:
                    // Going through MC_Guid keeps keyValuePairs current for a Guid written this
                    // way.
                    MC_Guid = (string)value;
                    break;
                
                case OWNER_GUID:
                    MC_Owner = (string)value;
                    break;
                
                case CREATIONTIME_GUID:
                    MC_CreationTime = (string)value;
                    break;
                
                case DESCRIPTION_GUID:
                    MC_Description = (string)value;
                    break;
                
                case TOTALRAM_GUID:
                    MC_TotalRAM = (string)value;
                    break;
                
                case NOOFVIRTUALDISKS_GUID:
                    MC_NoOfVirtualDisks = (string)value;
                    break;
                
                case NOOFNICS_GUID:
                    MC_NoOfNICs = (string)value;
                    break;
                
                case TOTALSIZEOFVIRTUALDISKS_GUID:
                    MC_TotalSizeOfVirtualDisks = (string)value;
                    break;
                
                case PROCESSORCOUNT_GUID:
                    MC_ProcessorCount = (string)value;
                    break;
                
                case DEPLOYMENTLOCATION_GUID:
                    MC_DeploymentLocation = (string)value;
                    break;
                
                case COSTCENTER_GUID:
                    MC_CostCenter = (string)value;
                    break;
                
                case HOST_GUID:
                    MC_Host = (string)value;
                    break;
                
                case DISPLAYNAME_GUID:
                    // Going through MC_DisplayName means a non-empty value also sets
                    // isDisplayNameSet.
                    MC_DisplayName = (string)value;
                    break;
                
                default:
                    // Any property not declared on this class, such as one from a parent class, is
                    // handled by the base class's method.
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }
        
        /// <summary>
        /// Resolves the class by its fixed name through SCOM.Utils; the first GetGeneratedObjects
        /// overload uses it to query instances.
        /// </summary>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.VirtualMachineManager.2008.Base.VirtualMachine");
        }
        
        /// <summary>
        /// Checks whether key values are set
        /// </summary>
        public bool CheckKeyValuesSet()
        {
          // True only when no key value is null. With just the Guid entry, this means MC_Guid
          // holds a non-null value; an empty string counts as set here, unlike in SetKeyGuid.
          return (!keyValuePairs.ContainsValue(null));
        }
        
        /// <summary>
        /// Checks whether display name is set
        /// </summary>
        public bool CheckDisplayNameSet()
        {
          // Reads the same one-way flag described at isDisplayNameSet.
          return (this.isDisplayNameSet);
        }
        
        
        /// <summary>
        /// Wraps every monitoring object of the virtual machine class in the management group. An
        /// empty result gives an empty list, not null.
        /// </summary>
        public static List<MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine> GetGeneratedObjects(ManagementGroup mg)   
        { 
            List<MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine> generatedObjects = new List<MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine>(); 
             
            foreach (MonitoringObject monitoringObject in mg.GetMonitoringObjects(MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine.GetMonitoringClass(mg)))           
            {     
                    // Each wrapper uses the MonitoringObject constructor, so it resolves its own
                    // property handles and copies all fourteen values.
                    generatedObjects.Add(new MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine(monitoringObject, mg)); 
            }     
     
            return generatedObjects; 
        } 
         
        /// <summary>
        /// The criteria alone decide which objects are listed.
        /// </summary>
        public static List<MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)   
        { 
            List<MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine> generatedObjects = new List<MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine>(); 
             
            foreach (MonitoringObject monitoringObject in mg.GetMonitoringObjects(criteria))           
            {     
                    // Each result is wrapped as a virtual machine object with no check of its
                    // class.
                    generatedObjects.Add(new MicrosoftSystemCenterVirtualMachineManager2008BaseVirtualMachine(monitoringObject, mg)); 
            }     
     
            return generatedObjects; 
        } 
    }
}
