/*
 * Wraps an instance of the virtual-machine monitoring class as a CustomMonitoringObject with typed
 * string properties VmGuid, VmFqdn, VmName and HostFqdn, plus the inherited display name. VmGuid
 * is the only key: initVars places it in keyValuePairs, its setter keeps that entry current, and
 * CheckKeyValuesSet reports whether it is non-null. Every constructor calls initVars before any
 * setter, because the setters pass the resolved property handles to the base and the VmGuid setter
 * indexes keyValuePairs. SetMonitoringPropertyValue and SetHostKeys route incoming values by
 * property id to those same setters, and GetGeneratedObjects wraps matching MonitoringObjects from
 * a management group.
 */
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Internal;
using Microsoft.EnterpriseManagement.Internal.SystemCenter;
using Microsoft.EnterpriseManagement.Internal.OperationsManager;
using Microsoft.EnterpriseManagement.Subscriptions;
using GaldaLor.OM.Library.SCOM;



namespace GaldaLor.OM.Library.Generated.DataONTAPPRO
{
	public class PROHyperVVirtualMachine : CustomMonitoringObject
	{
		#region Members
		/// <summary>
		/// These must match Guid.ToString() in its default lower-case hyphenated form, which is
		/// what the switch in SetMonitoringPropertyValue compares against.
		/// </summary>
		private const string VMGUID_GUID = "e0b8d218-d559-7e35-ea18-405d07e40d7f";
		private const string VMFQDN_GUID = "541bc7f8-134c-90c4-c4b8-cd84b3b9e9d4";
		private const string VMNAME_GUID = "ba17e7f7-abd6-6c83-27e9-691f572c6bc6";
		private const string HOSTFQDN_GUID = "74c69a6b-077e-2437-21ec-504909a7bc79";
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

		private MonitoringClass msEntityClass;

		/// <summary>
		/// Flips to true on the first non-empty display name and stays true, even if the name is
		/// later set to null or empty.
		/// </summary>
		private bool isDisplayNameSet = false;

		private MonitoringClassProperty mc_VmGuidProp;
		private string mc_VmGuid;
		private MonitoringClassProperty mc_VmFqdnProp;
		private string mc_VmFqdn;
		private MonitoringClassProperty mc_VmNameProp;
		private string mc_VmName;
		private MonitoringClassProperty mc_HostFqdnProp;
		private string mc_HostFqdn;
		private MonitoringClassProperty mc_DisplayNameProp;
		private string mc_DisplayName;
		/// <summary>
		/// Key map whose single entry is the VmGuid property; KeyValuePairs returns it by
		/// reference.
		/// </summary>
		private Dictionary<MonitoringClassProperty, object> keyValuePairs;
		#endregion

		#region Properities
		public bool IsDisplayNameSet
		{
			get {return isDisplayNameSet;}

		}

		public string MC_VmGuid
		{
		  get { return mc_VmGuid; }
		  // Writes the field, the base object's property and the key map in one step; calling
		  // base.SetMonitoringPropertyValue avoids this class's own hiding method, which would
		  // route the VmGuid id back into this setter.
		  set
		  { 
		  	mc_VmGuid = value;
		  	base.SetMonitoringPropertyValue(mc_VmGuidProp, value);
		  keyValuePairs[mc_VmGuidProp] = value;
		  	}
		}
		public string MC_VmFqdn
		{
		  get { return mc_VmFqdn; }
		  // The VmFqdn, VmName and HostFqdn setters skip keyValuePairs, so they have no effect on
		  // CheckKeyValuesSet.
		  set
		  { 
		  		mc_VmFqdn = value;
		  base.SetMonitoringPropertyValue(mc_VmFqdnProp, value);
		  	}
		}
		public string MC_VmName
		{
		  get { return mc_VmName; }
		  set
		  { 
		  		mc_VmName = value;
		  base.SetMonitoringPropertyValue(mc_VmNameProp, value);
		  	}
		}
		public string MC_HostFqdn
		{
		  get { return mc_HostFqdn; }
		  set
		  { 
		  		mc_HostFqdn = value;
		  base.SetMonitoringPropertyValue(mc_HostFqdnProp, value);
		  	}
		}
		public string MC_DisplayName
		{
		  get { return mc_DisplayName; }
		  set
		  { 
		  	mc_DisplayName = value;
		  	base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);
		  	// Only a non-null, non-empty name sets the flag; e.g. assigning "" after "vm01" keeps
		  	// IsDisplayNameSet true.
		  	if ((value != null) && !(value.ToString().Equals("")))
		  	{
		  		isDisplayNameSet = true;
		  	}
		  }
		}

		/// <summary>
		/// Callers get the same dictionary instance the setter updates, so a later change to
		/// MC_VmGuid shows through a dictionary obtained earlier.
		/// </summary>
		public Dictionary<MonitoringClassProperty, object> KeyValuePairs
		{
			get { return keyValuePairs; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Starts with every property null, so CheckKeyValuesSet returns false until a VmGuid is
		/// set.
		/// </summary>
		public PROHyperVVirtualMachine(ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine"))
		{
			initVars(managementGroup);
		}
		public PROHyperVVirtualMachine(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine"))
		{
			// Validate that the underlying MonitoringObject is of the same class
			if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
			{
				// Thrown when the class names differ; no properties have been resolved or copied
				// at that point.
				throw new InvalidCastException("Cannot create a PROHyperVVirtualMachine object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
			}

			initVars(managementGroup);

			// Values are copied in the order VmGuid, VmFqdn, VmName, HostFqdn, display name; each
			// goes through its setter, so the key map and the display-name flag reflect the copied
			// values.
			MC_VmGuid = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmGuidProp);
			MC_VmFqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmFqdnProp);
			MC_VmName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmNameProp);
			MC_HostFqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_HostFqdnProp);
			MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// Same copying as the constructor above, but without the class-name comparison.
		/// </summary>
		public PROHyperVVirtualMachine(MonitoringObject monitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine"))
		{
			initVars(managementGroup);
			MC_VmGuid = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmGuidProp);
			MC_VmFqdn = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmFqdnProp);
			MC_VmName = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmNameProp);
			MC_HostFqdn = (string)monitoringObject.GetMonitoringPropertyValue(mc_HostFqdnProp);
			MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// The base object is built from the supplied class, while initVars still looks up the five
		/// properties by the fixed class name and System.Entity.
		/// </summary>
		public PROHyperVVirtualMachine(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(monitoringClass)
		{
			initVars(managementGroup);
		}
		#endregion

		#region Helper Methods

		/// <summary>
		/// Looks the virtual-machine class up once for each of its four properties, and uses
		/// System.Entity for DisplayName.
		/// </summary>
		private void initVars(ManagementGroup managementGroup)
		{
			msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
			mc_VmGuidProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine").GetMonitoringProperty("VmGuid");
			mc_VmFqdnProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine").GetMonitoringProperty("VmFqdn");
			mc_VmNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine").GetMonitoringProperty("VmName");
			mc_HostFqdnProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine").GetMonitoringProperty("HostFqdn");
			mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");

			keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
			// mc_VmGuid is still null here, so the key entry stays null until a VmGuid is
			// assigned.
			keyValuePairs.Add(mc_VmGuidProp, mc_VmGuid);
		}
		///<summary>
		///<para>Sets the key property VmGuid on the underlying CustomMonitoringObject.</para>
		///</summary>
		///<param name="value">A <see cref="System.String"/> value to set as key VmGuid.</param>
		///<exception cref="System.ArgumentException">When <paramref name="value"/> is null or empty.</exception>
		public void SetKeyVmGuid(string value)
		{
			// Rejects only null and ""; a value such as " " is accepted as the key.
			if ((value == null) || value.ToString().Equals(""))
			{
				throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
			}

			MC_VmGuid = value;
		}
	
		///<summary>
		///<para>Sets the property that corresponds to the <paramref name="prop"/> argument with the given value.</para>
		///<para>This method delegates to the inherited <see cref="Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject.SetMonitoringPropertyValue(Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object)"/></para>
		///</summary>
		public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
		{
			// Matches the id string against the five known ids and forwards any other property to
			// the base. Known ids need a string or null value, because anything else fails the
			// cast with InvalidCastException. The method hides rather than overrides the inherited
			// one, so only calls through a reference of this class's type reach this switch.
			switch (prop.Id.ToString()) {
			case VMGUID_GUID:
				MC_VmGuid = (string)value;
				break;
			case VMFQDN_GUID:
				MC_VmFqdn = (string)value;
				break;
			case VMNAME_GUID:
				MC_VmName = (string)value;
				break;
			case HOSTFQDN_GUID:
				MC_HostFqdn = (string)value;
				break;
			case DISPLAYNAME_GUID:
				MC_DisplayName = (string)value;
				break;
			default:
				base.SetMonitoringPropertyValue(prop, value);
				break;
			}
		}
		
		public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
		{
			return Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine");
		}

		/// <summary>
		/// Feeds each pair into SetMonitoringPropertyValue, so a pair keyed by the VmGuid property
		/// also updates keyValuePairs; an empty dictionary changes nothing, and a null one throws
		/// when enumerated.
		/// </summary>
		public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
		{
			foreach (KeyValuePair<MonitoringClassProperty, object> kvp in hostKeyValuePairs)
			{
				SetMonitoringPropertyValue(kvp.Key, kvp.Value);
			}
		}

		/// <summary>
		/// True once VmGuid holds any non-null value, including an empty string assigned through
		/// MC_VmGuid directly.
		/// </summary>
		public bool CheckKeyValuesSet()
		{
			return !keyValuePairs.ContainsValue(null);
		}

		public bool CheckDisplayNameSet()
		{
			return isDisplayNameSet;
		}
		#endregion

		#region Static GetGeneratedObjects Methods
		/// <summary>
		/// <para>Returns a <see cref="System.Generic.List` of <see cref="GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine"/ contianing each object that is an instance of the DataONTAP.PRO.HyperV.VirtualMachine monitoring class that exists in the collection of monitoring objects.</para>
		/// </summary>
		public static System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine> GetGeneratedObjects(ManagementGroup mg)
		{
			System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine> l = new System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine>();
			// One wrapper is built for each returned object through the MonitoringObject
			// constructor; no objects gives an empty list.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
			{
				l.Add(new GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine(mo, mg));
			}
		return l;
		}
		
		/// <summary>
		/// <para>Returns a <see cref="System.Collections.Generic.List`1"/> of <see cref="GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine"/ contianing each object that is an instance of the DataONTAP.PRO.HyperV.VirtualMachine monitoring class that matches the criteria in the given <see cref="Microsoft.EnterpriseManagement.Monitoring.MonitoringObjectCriteria"/></para>
		/// </summary>
		public static System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
		{
			System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine> l = new System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine>();
			// Whatever the criteria return is wrapped, with no class-name check.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
			{
				l.Add(new GaldaLor.OM.Library.Generated.DataONTAPPRO.PROHyperVVirtualMachine(mo, mg));
			}
			return l;
		}
		#endregion

	}
}
