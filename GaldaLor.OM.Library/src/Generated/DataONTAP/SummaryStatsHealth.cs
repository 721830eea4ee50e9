using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
	/// <summary>
	/// Typed wrapper over the DataONTAP.Summary.Stats.Health class. Every property setter writes
	/// both the local field and the base object's property value, so the two stay in step only if
	/// writes go through the MC_ properties.
	/// </summary>
	public class SummaryStatsHealth : CustomMonitoringObject
	{
		#region class guids
		/// <summary>
		/// These strings are matched against prop.Id.ToString() in SetMonitoringPropertyValue, so
		/// they must keep the lowercase, hyphenated form that Guid.ToString() produces or the
		/// switch falls through to the default case.
		/// </summary>
		private const string OBJECTNAME_GUID = "913a27a6-cf93-a932-038e-2f9a306c136f";
		private const string TOTAL_GUID = "35983535-8a53-60a1-277a-7433b3f99d92";
		private const string CRITICAL_GUID = "4a36660f-1ed0-944c-46ce-8cee3d69a66d";
		private const string WARNING_GUID = "42749538-a3d2-19c3-f384-1d357190a683";
		private const string HEALTHY_GUID = "0c723516-55c7-6f60-ff1f-1f0034500070";
		private const string UNKNOWN_GUID = "2c7f3232-7b3e-2f90-b5fd-113aea68ed98";
		/// <summary>
		/// Same value as the display name GUID in ControllerHardware, because both resolve
		/// DisplayName from System.Entity rather than from their own class.
		/// </summary>
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
		#endregion

		private MonitoringClass msEntityClass; // class for types this class extends
		/// <summary>
		/// Becomes true only after a non-empty display name is assigned, and nothing here ever
		/// resets it to false.
		/// </summary>
		private bool isDisplayNameSet = false; // check to see if we need to calculate a displayName
		private MonitoringClassProperty mc_ObjectNameProp;
		private string mc_ObjectName;
		private MonitoringClassProperty mc_TotalProp;
		private int mc_Total;
		private MonitoringClassProperty mc_CriticalProp;
		private int mc_Critical;
		private MonitoringClassProperty mc_WarningProp;
		private int mc_Warning;
		private MonitoringClassProperty mc_HealthyProp;
		private int mc_Healthy;
		private MonitoringClassProperty mc_UnknownProp;
		private int mc_Unknown;
		private MonitoringClassProperty mc_DisplayNameProp;
		private string mc_DisplayName;

		// added for the method SetHostKeys
		private Dictionary<MonitoringClassProperty, object> keyValuePairs;

		public bool IsDisplayNameSet
		{
			get { return isDisplayNameSet; }
		}

		public string MC_ObjectName
		{
			get { return this.mc_ObjectName; }
			set 
			{
				this.mc_ObjectName = value;
				base.SetMonitoringPropertyValue(this.mc_ObjectNameProp, value);
				// Keeps the key dictionary current. Replacing the seeded entry by indexer means a
				// key that has already been set does not throw on a duplicate.
				keyValuePairs[mc_ObjectNameProp] = (object)value;
			}
		}
		public int MC_Total
		{
			get { return this.mc_Total; }
			set 
			{
				this.mc_Total = value;
				base.SetMonitoringPropertyValue(this.mc_TotalProp, value);
			}
		}
		public int MC_Critical
		{
			get { return this.mc_Critical; }
			set 
			{
				this.mc_Critical = value;
				base.SetMonitoringPropertyValue(this.mc_CriticalProp, value);
			}
		}
		public int MC_Warning
		{
			get { return this.mc_Warning; }
			set 
			{
				this.mc_Warning = value;
				base.SetMonitoringPropertyValue(this.mc_WarningProp, value);
			}
		}
		public int MC_Healthy
		{
			get { return this.mc_Healthy; }
			set 
			{
				this.mc_Healthy = value;
				base.SetMonitoringPropertyValue(this.mc_HealthyProp, value);
			}
		}
		public int MC_Unknown
		{
			get { return this.mc_Unknown; }
			set 
			{
				this.mc_Unknown = value;
				base.SetMonitoringPropertyValue(this.mc_UnknownProp, value);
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
		/// Creates an instance of the DataONTAP.Summary.Stats.Health class
		/// </summary>
		/// <param name="managementGroup">the management group to create this DataONTAP.Summary.Stats.Health in</param>
		public SummaryStatsHealth(ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health"))
		{
			InitVars(managementGroup);
		}

		/// <summary>
		/// Creates an instance of the DataONTAP.Summary.Stats.Health
		/// based on an already created CustomMonitoringObject
		/// </summary>
		/// <param name="customMonitoringObject">the custom monitoring object that
		/// is of type DataONTAP.Summary.Stats.Health that we will use to hydrate the
		/// properties in this instance</param>
		/// <param name="managementGroup">the management group that this DataONTAP.Summary.Stats.Health
		/// exists in</param>
		public SummaryStatsHealth(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health"))
		{
			// make sure that the CustomMonitoringObject passed in is of type DataONTAP.Summary.Stats.Health by comparing class names
			if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
			{
				throw new InvalidCastException("Cannot create a SummaryStatsHealth object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
			}

			InitVars(managementGroup);
			
			// key:
			this.MC_ObjectName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ObjectNameProp);

			// optional properties:
			try
			{
				// Unboxing a null property value to int throws NullReferenceException. Catching it
				// leaves the count at its default of 0, so an absent value cannot be told apart
				// from a real zero.
				this.MC_Total = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_TotalProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Critical = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_CriticalProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Warning = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_WarningProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Healthy = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_HealthyProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Unknown = (int)customMonitoringObject.GetMonitoringPropertyValue(this.mc_UnknownProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}

			// Assigned last so that a non-empty stored display name flips isDisplayNameSet.
			this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
		}

		/// <summary>
		/// Creates an instance of the DataONTAP.Summary.Stats.Health class
		/// based on an already created MonitoringObject
		/// </summary>
		/// <param name="monitoringObject">the monitoring object of this DataONTAP.Summary.Stats.Health
		/// instance that we will use to hydrate the properties</param>
		/// <param name="managementGroup">the management group that this instance exists in</param>
		public SummaryStatsHealth(MonitoringObject monitoringObject, ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health"))
		{
			InitVars(managementGroup);
			
			// key:
			this.MC_ObjectName = (string)monitoringObject.GetMonitoringPropertyValue(mc_ObjectNameProp);

			// optional properties:
			try
			{
				this.MC_Total = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_TotalProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Critical = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_CriticalProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Warning = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_WarningProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Healthy = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_HealthyProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}
			try
			{
				this.MC_Unknown = (int)monitoringObject.GetMonitoringPropertyValue(this.mc_UnknownProp);
			}
			catch (NullReferenceException)
			{
				// do not do anything and just go to the next setting
			}

			this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// Creates an instance of the DataONTAP.Summary.Stats.Health class
		/// based on a MonitoringClass that matches the generated class
		/// </summary>
		/// <param name="managementGroup">the management group to create this DataONTAP.Summary.Stats.Health in</param>
		/// <param name="monitoringClass">the MonitoringClass that matches the generated DataONTAP.Summary.Stats.Health</param>
		public SummaryStatsHealth(ManagementGroup managementGroup, MonitoringClass monitoringClass)
			: base(monitoringClass)
		{
			InitVars(managementGroup);
		}

		/// <summary>
		/// Must run before any MC_ setter is used, because the setters rely on the property handles
		/// and the dictionary created here.
		/// </summary>
		private void InitVars(ManagementGroup managementGroup)
		{
			this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");

			// The class is looked up again for each property, so a different management group
			// yields that group's property handles.
			this.mc_ObjectNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health").GetMonitoringProperty("ObjectName");
			this.mc_TotalProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health").GetMonitoringProperty("Total");
			this.mc_CriticalProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health").GetMonitoringProperty("Critical");
			this.mc_WarningProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health").GetMonitoringProperty("Warning");
			this.mc_HealthyProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health").GetMonitoringProperty("Healthy");
			this.mc_UnknownProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health").GetMonitoringProperty("Unknown");

			// DisplayName belongs to System.Entity, so it is resolved from that class rather than
			// from DataONTAP.Summary.Stats.Health.
			this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");

			this.keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
			// Seeds the key entry with the still-null field, so CheckKeyValuesSet reports false
			// until a key is assigned.
			this.keyValuePairs.Add(mc_ObjectNameProp, mc_ObjectName);
		}

		/// <summary>
		/// Sets the object key for this instance of DataONTAP.Summary.Stats.Health
		/// </summary>
		/// <param name="value">the string value of the obejct key</param>
		public void SetKeyObjectName(string value)
		{
			// Rejects null and "" but accepts whitespace-only keys.
			if (value == null || value.ToString().Equals(""))
			{
				throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
			}

			this.MC_ObjectName = value;
		}

		/// <summary>
		/// Set the property value of DataONTAP.Summary.Stats.Health based on a MonitoringClassProperty
		/// </summary>
		/// <param name="prop">the MonitoringClassProperty that we will use to select
		/// the correct case statment based on the class GUID</param>
		/// <param name="value">object value we will use to set the correct property</param>
		public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
		{
			// Dispatches on the property GUID text. Any GUID not listed goes to the base setter
			// and is not mirrored into a local field.
			switch (prop.Id.ToString())
			{
				case OBJECTNAME_GUID:
					this.MC_ObjectName = (string)value;
					break;
				case TOTAL_GUID:
					// An explicit cast: a value boxed as anything other than int throws
					// InvalidCastException, and a null throws NullReferenceException.
					this.MC_Total = (int)value;
					break;
				case CRITICAL_GUID:
					this.MC_Critical = (int)value;
					break;
				case WARNING_GUID:
					this.MC_Warning = (int)value;
					break;
				case HEALTHY_GUID:
					this.MC_Healthy = (int)value;
					break;
				case UNKNOWN_GUID:
					this.MC_Unknown = (int)value;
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
		/// Returns the MonitoringClass for a DataONTAP.Summary.Stats.Health
		/// </summary>
		/// <param name="managementGroup">the management group to find the MonitoringClass</param>
		/// <returns>the MonitoringClass of a DataONTAP.Summary.Stats.Health</returns>
		public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
		{
			return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Summary.Stats.Health");
		}

		/// <summary>
		/// Checks to see if the key values are all set and are non-null
		/// </summary>
		/// <returns>true if the key values are set, false if not</returns>
		public bool CheckKeyValuesSet()
		{
			// True only when every registered key has a non-null value. With the single ObjectName
			// key, this is true once that key is assigned.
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
		/// of the DataONTAP.Summary.Stats.Health class and creates instances of DataONTAP.Summary.Stats.Health
		/// </summary>
		/// <param name="mg">the ManagementGroup that the DataONTAP.Summary.Stats.Health exist in</param>
		/// <returns>a list of the created generated objects</returns>
		public static List<SummaryStatsHealth> GetGeneratedObjects(ManagementGroup mg)
		{
			List<SummaryStatsHealth> newSummaryStatsHealthList = new List<SummaryStatsHealth>();
			// One wrapper is built per object of this class in the group. An empty result gives an
			// empty list, not null.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
			{
				newSummaryStatsHealthList.Add(new SummaryStatsHealth(mo, mg));
			}
			return newSummaryStatsHealthList;
		}

		/// <summary>
		/// Works somewhat like a clone-helper method in that it takes the set of Monitoring objects returned
		/// from the Object Discovery and creates instances of DataONTAP.Summary.Stats.Health
		/// </summary>
		/// <param name="mg">the ManagementGroup that the DataONTAP.Summary.Stats.Health exist in</param>
		/// <param name="criteria">the criteria being used to find the monitoring object</param>
		/// <returns>a list of the created generated objects</returns>
		public static List<SummaryStatsHealth> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
		{
			List<SummaryStatsHealth> newSummaryStatsHealthList = new List<SummaryStatsHealth>();
			// The criteria are passed through unchanged, so they must select objects of this
			// class. The MonitoringObject constructor does not check the class name.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
			{
				newSummaryStatsHealthList.Add(new SummaryStatsHealth(mo, mg));
			}
			return newSummaryStatsHealthList;
		}
	}
}
