using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
	/// <summary>
	/// Typed wrapper over DataONTAP.Controller.Hardware. Its only key is controllerId, and the
	/// enclosure and disk counts are optional.
	/// </summary>
	public class ControllerHardware : CustomMonitoringObject
	{
		#region class guids
		/// <summary>
		/// Compared as Guid.ToString() text in SetMonitoringPropertyValue, so the format must stay
		/// lowercase and hyphenated.
		/// </summary>
		private const string ENCLOSURECOUNT_GUID = "960f51ad-e108-fc2a-5631-a7497ad1734f";
		private const string CONTROLLERID_GUID = "6ebdafcf-3d25-de42-9727-8cb735bf32db";
		private const string DISKCOUNT_GUID = "d05f91c2-9943-9ed0-7cf4-6ffa64c6e7ba";
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
		#endregion

		private MonitoringClass msEntityClass; // class for types this class extends
		private bool isDisplayNameSet = false; // check to see if we need to calculate a displayName
		private MonitoringClassProperty mc_EnclosureCountProp;
		private int mc_EnclosureCount;
		private MonitoringClassProperty mc_ControllerIdProp;
		private string mc_ControllerId;
		private MonitoringClassProperty mc_DiskCountProp;
		private int mc_DiskCount;
		private MonitoringClassProperty mc_DisplayNameProp;
		private string mc_DisplayName;

		// added for the method SetHostKeys
		private Dictionary<MonitoringClassProperty, object> keyValuePairs;

		public bool IsDisplayNameSet
		{
			get { return isDisplayNameSet; }
		}

		public int MC_EnclosureCount
		{
			get { return this.mc_EnclosureCount; }
			set 
			{
				this.mc_EnclosureCount = value;
				base.SetMonitoringPropertyValue(this.mc_EnclosureCountProp, value);
			}
		}
		public string MC_ControllerId
		{
			get { return this.mc_ControllerId; }
			set 
			{
				this.mc_ControllerId = value;
				base.SetMonitoringPropertyValue(this.mc_ControllerIdProp, value);
				// Keeps the key dictionary in step with the key value. CheckKeyValuesSet depends
				// on this write.
				keyValuePairs[mc_ControllerIdProp] = (object)value;
			}
		}
		public int MC_DiskCount
		{
			get { return this.mc_DiskCount; }
			set 
			{
				this.mc_DiskCount = value;
				base.SetMonitoringPropertyValue(this.mc_DiskCountProp, value);
			}
		}
		public string MC_DisplayName
		{
			get { return this.mc_DisplayName; }
			set 
			{
				this.mc_DisplayName = value;
				base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
				// added to account for the delayed set of entity properties
				// need to do this to let calculateObjectDisplayName function
				// know to use displayname set by user
				if (value != null && !value.ToString().Equals(""))
				{
					isDisplayNameSet = true;
				}
			}
		}

		public Dictionary<MonitoringClassProperty, object> KeyValuePairs
		{
			get { return this.keyValuePairs; }
		}

		/// <summary>
		/// Creates an instance of the DataONTAP.Controller.Hardware class
		/// </summary>
		/// <param name="managementGroup">the management group to create this DataONTAP.Controller.Hardware in</param>
		public ControllerHardware(ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware"))
		{
			InitVars(managementGroup);
		}

		/// <summary>
		/// Creates an instance of the DataONTAP.Controller.Hardware
		/// based on an already created CustomMonitoringObject
		/// </summary>
		/// <param name="customMonitoringObject">the custom monitoring object that
		/// is of type DataONTAP.Controller.Hardware that we will use to hydrate the
		/// properties in this instance</param>
		/// <param name="managementGroup">the management group that this DataONTAP.Controller.Hardware
		/// exists in</param>
		public ControllerHardware(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware"))
		{
			// make sure that the CustomMonitoringObject passed in is of type DataONTAP.Controller.Hardware by comparing class names
			if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
			{
				throw new InvalidCastException("Cannot create a ControllerHardware object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
			}

			InitVars(managementGroup);
			
			// optional properties:
			try
			{
				// A null stored count makes the unbox throw NullReferenceException, which is
				// swallowed, leaving the count at 0.
				this.MC_EnclosureCount = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_EnclosureCountProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}

			// key:
			this.MC_ControllerId = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ControllerIdProp);

			// optional properties:
			try
			{
				this.MC_DiskCount = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DiskCountProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}

			// Read last so that a non-empty stored display name sets isDisplayNameSet.
			this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
		}

		/// <summary>
		/// Creates an instance of the DataONTAP.Controller.Hardware class
		/// based on an already created MonitoringObject
		/// </summary>
		/// <param name="monitoringObject">the monitoring object of this DataONTAP.Controller.Hardware
		/// instance that we will use to hydrate the properties</param>
		/// <param name="managementGroup">the management group that this instance exists in</param>
		public ControllerHardware(MonitoringObject monitoringObject, ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware"))
		{
			InitVars(managementGroup);
			
			// optional properties:
			try
			{
				this.MC_EnclosureCount = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_EnclosureCountProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}

			// key:
			this.MC_ControllerId = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerIdProp);

			// optional properties:
			try
			{
				this.MC_DiskCount = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_DiskCountProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}

			this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// Creates an instance of the DataONTAP.Controller.Hardware class
		/// based on a MonitoringClass that matches the generated class
		/// </summary>
		/// <param name="managementGroup">the management group to create this DataONTAP.Controller.Hardware in</param>
		/// <param name="monitoringClass">the MonitoringClass that matches the generated DataONTAP.Controller.Hardware</param>
		public ControllerHardware(ManagementGroup managementGroup, MonitoringClass monitoringClass)
			: base(monitoringClass)
		{
			InitVars(managementGroup);
		}

		private void InitVars(ManagementGroup managementGroup)
		{
			this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");

			// The property names here are lower camel case and must match the management pack's
			// names exactly, or GetMonitoringProperty cannot resolve them.
			this.mc_EnclosureCountProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware").GetMonitoringProperty("enclosureCount");
			this.mc_ControllerIdProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware").GetMonitoringProperty("controllerId");
			this.mc_DiskCountProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware").GetMonitoringProperty("diskCount");

			this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");

			this.keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
			// Seeded with the null field, so the key counts as unset until MC_ControllerId is
			// assigned.
			this.keyValuePairs.Add(mc_ControllerIdProp, mc_ControllerId);
		}

		/// <summary>
		/// Sets the object key for this instance of DataONTAP.Controller.Hardware
		/// </summary>
		/// <param name="value">the string value of the obejct key</param>
		public void SetKeyControllerId(string value)
		{
			// Whitespace-only strings pass this check. Only null and "" are rejected.
			if (value == null || value.ToString().Equals(""))
			{
				throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
			}

			this.MC_ControllerId = value;
		}

		/// <summary>
		/// Set the property value of DataONTAP.Controller.Hardware based on a MonitoringClassProperty
		/// </summary>
		/// <param name="prop">the MonitoringClassProperty that we will use to select
		/// the correct case statment based on the class GUID</param>
		/// <param name="value">object value we will use to set the correct property</param>
		public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
		{
			// Any GUID that is not listed is handed to the base setter, which is how host keys
			// from another class reach the object.
			switch (prop.Id.ToString())
			{
				case ENCLOSURECOUNT_GUID:
					this.MC_EnclosureCount = (int)value;
					break;
				case CONTROLLERID_GUID:
					this.MC_ControllerId = (string)value;
					break;
				case DISKCOUNT_GUID:
					this.MC_DiskCount = (int)value;
					break;
				case DISPLAYNAME_GUID:
					this.MC_DisplayName = (string)value;
					break;
				default:
					base.SetMonitoringPropertyValue(prop, value);
					break;
			}
		}

		/// <summary>
		/// Returns the MonitoringClass for a DataONTAP.Controller.Hardware
		/// </summary>
		/// <param name="managementGroup">the management group to find the MonitoringClass</param>
		/// <returns>the MonitoringClass of a DataONTAP.Controller.Hardware</returns>
		public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
		{
			return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware");
		}

		/// <summary>
		/// Applies each host key pair through the GUID switch. Keys that belong to this class
		/// update the local fields, and all others go to the base object. A null dictionary throws
		/// on enumeration.
		/// </summary>
		public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
		{
			foreach (KeyValuePair<MonitoringClassProperty, object> hostKeyValuePair in hostKeyValuePairs)
			{
				this.SetMonitoringPropertyValue(hostKeyValuePair.Key, hostKeyValuePair.Value);
			}
		}

		/// <summary>
		/// Checks to see if the key values are all set and are non-null
		/// </summary>
		/// <returns>true if the key values are set, false if not</returns>
		public bool CheckKeyValuesSet()
		{
			// The dictionary holds only controllerId, so this becomes true once that key is
			// non-null.
			return !this.keyValuePairs.ContainsValue(null);
		}

		/// <summary>
		/// Checks to see if the displayName information was set.
		/// This is used because the scheduled object discovery doesn't
		/// set the entity properties correctly
		/// </summary>
		/// <returns>true if the displayName is set (not empty)</returns>
		public bool CheckDisplayNameSet()
		{
			return this.isDisplayNameSet;
		}

		/// <summary>
		/// Works somewhat like a clone-helper method in that it takes the set of MonitoringObjects
		/// of the DataONTAP.Controller.Hardware class and creates instances of DataONTAP.Controller.Hardware
		/// </summary>
		/// <param name="mg">the ManagementGroup that the DataONTAP.Controller.Hardware exist in</param>
		/// <returns>a list of the created generated objects</returns>
		public static List<ControllerHardware> GetGeneratedObjects(ManagementGroup mg)
		{
			List<ControllerHardware> newControllerHardwareList = new List<ControllerHardware>();
			// One wrapper per controller object found. No matches give an empty list.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
			{
				newControllerHardwareList.Add(new ControllerHardware(mo, mg));
			}
			return newControllerHardwareList;
		}

		/// <summary>
		/// Works somewhat like a clone-helper method in that it takes the set of Monitoring objects returned
		/// from the Object Discovery and creates instances of DataONTAP.Controller.Hardware
		/// </summary>
		/// <param name="mg">the ManagementGroup that the DataONTAP.Controller.Hardware exist in</param>
		/// <param name="criteria">the criteria being used to find the monitoring object</param>
		/// <returns>a list of the created generated objects</returns>
		public static List<ControllerHardware> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
		{
			List<ControllerHardware> newControllerHardwareList = new List<ControllerHardware>();
			// The criteria are not checked against this class, so they must select
			// DataONTAP.Controller.Hardware objects.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
			{
				newControllerHardwareList.Add(new ControllerHardware(mo, mg));
			}
			return newControllerHardwareList;
		}
	}
}
