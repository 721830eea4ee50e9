/*
 * Wraps an instance of the volume LUN monitoring class, extending ControllerStorageLUN and adding
 * only the inherited DisplayName property and its set flag. Each constructor passes the management
 * group and a monitoring class to the base, then calls initVars so that the DisplayName property
 * is resolved before the setter runs. SetMonitoringPropertyValue routes the DisplayName id to
 * MC_DisplayName and hands every other property to the base class, and SetHostKeys feeds a
 * dictionary of values through that same routing. The static GetGeneratedObjects methods wrap
 * matching MonitoringObjects from a management group.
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



namespace GaldaLor.OM.Library.Generated.DataONTAP
{
	public class ControllerStorageVolumeLUN : ControllerStorageLUN
	{
		#region Members
		/// <summary>
		/// Compared with prop.Id.ToString() in SetMonitoringPropertyValue; it has the same value as
		/// the DisplayName id in the other generated classes, since all of them read that property
		/// from System.Entity.
		/// </summary>
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
		private MonitoringClass msEntityClass;

		/// <summary>
		/// Set once a non-empty display name arrives and not cleared afterwards.
		/// </summary>
		private bool isDisplayNameSet = false;
		private MonitoringClassProperty mc_DisplayNameProp;
		private string mc_DisplayName;
		#endregion

		#region Properities
		public bool IsDisplayNameSet
		{
			get {return isDisplayNameSet;}

		}

		public string MC_DisplayName
		{
		  get { return mc_DisplayName; }
		  // The cast on the base call binds it to the CustomMonitoringObject method instead of
		  // this class's hiding SetMonitoringPropertyValue, whose DisplayName case would call this
		  // setter again and recurse without end.
		  set
		  { 
		  	mc_DisplayName = value;
		  	((CustomMonitoringObject)this).SetMonitoringPropertyValue(mc_DisplayNameProp, value);
		  	if ((value != null) && !(value.ToString().Equals("")))
		  	{
		  		isDisplayNameSet = true;
		  	}
		  }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Passes this class's own monitoring class to the ControllerStorageLUN constructor that
		/// takes an explicit class.
		/// </summary>
		public ControllerStorageVolumeLUN(ManagementGroup managementGroup) : base(managementGroup, Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume.LUN"))
		{
			initVars(managementGroup);
		}
		public ControllerStorageVolumeLUN(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(managementGroup, Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume.LUN"))
		{
			// Validate that the underlying MonitoringObject is of the same class
			if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
			{
				// Raised when the source's class name differs. Only the display name is copied
				// afterwards, so no base-class property values are read from the source here.
				throw new InvalidCastException("Cannot create a ControllerStorageVolumeLUN object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
			}

			initVars(managementGroup);

			MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// Reads only the display name from monitoringObject; no class-name check is made.
		/// </summary>
		public ControllerStorageVolumeLUN(MonitoringObject monitoringObject, ManagementGroup managementGroup) : base(managementGroup, Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume.LUN"))
		{
			initVars(managementGroup);
			MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// Forwards the supplied class unchanged to ControllerStorageLUN.
		/// </summary>
		public ControllerStorageVolumeLUN(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(managementGroup, monitoringClass)
		{
			initVars(managementGroup);
		}
		#endregion

		#region Helper Methods

		/// <summary>
		/// Resolves only DisplayName and leaves other properties to ControllerStorageLUN; it must
		/// run before MC_DisplayName is set, because the setter passes mc_DisplayNameProp to the
		/// base object.
		/// </summary>
		private void initVars(ManagementGroup managementGroup)
		{
			msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
			mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
		}
		///<summary>
		///<para>Sets the property that corresponds to the <paramref name="prop"/> argument with the given value.</para>
		///<para>This method delegates to the inherited <see cref="Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject.SetMonitoringPropertyValue(Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object)"/></para>
		///</summary>
		public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
		{
			switch (prop.Id.ToString()) {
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
			return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Storage.Volume.LUN");
		}

		/// <summary>
		/// Applies each pair through this class's SetMonitoringPropertyValue, so a DisplayName
		/// entry updates the cached field and the flag while every other entry goes to the base.
		/// Pairs are applied in the dictionary's enumeration order; an empty dictionary changes
		/// nothing, and a null one throws when enumerated.
		/// </summary>
		public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
		{
			foreach (KeyValuePair<MonitoringClassProperty, object> kvp in hostKeyValuePairs)
			{
				SetMonitoringPropertyValue(kvp.Key, kvp.Value);
			}
		}

		public bool CheckDisplayNameSet()
		{
			return isDisplayNameSet;
		}
		#endregion

		#region Static GetGeneratedObjects Methods
		/// <summary>
		/// <para>Returns a <see cref="System.Generic.List` of <see cref="GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN"/ contianing each object that is an instance of the DataONTAP.Controller.Storage.Volume.LUN monitoring class that exists in the collection of monitoring objects.</para>
		/// </summary>
		public static System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN> GetGeneratedObjects(ManagementGroup mg)
		{
			System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN> l = new System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN>();
			// Each object of the volume LUN class becomes a new wrapper holding its display name;
			// an empty result yields an empty list.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
			{
				l.Add(new GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN(mo, mg));
			}
		return l;
		}
		
		/// <summary>
		/// <para>Returns a <see cref="System.Collections.Generic.List`1"/> of <see cref="GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN"/ contianing each object that is an instance of the DataONTAP.Controller.Storage.Volume.LUN monitoring class that matches the criteria in the given <see cref="Microsoft.EnterpriseManagement.Monitoring.MonitoringObjectCriteria"/></para>
		/// </summary>
		public static System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
		{
			System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN> l = new System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN>();
			// Objects are wrapped as the criteria return them, without a class check.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
			{
				l.Add(new GaldaLor.OM.Library.Generated.DataONTAP.ControllerStorageVolumeLUN(mo, mg));
			}
			return l;
		}
		#endregion

	}
}
