/*
 * Wraps one instance of the controller credentials monitoring class as a CustomMonitoringObject
 * with typed string properties for IP address, credentials, version and display name. Every
 * constructor calls initVars before any MC_ setter runs, because each setter hands its resolved
 * property to the base object and the IP setter also writes into keyValuePairs. Values arrive
 * through the setters, through SetKeyIPAddress, or through SetMonitoringPropertyValue, which
 * routes by property id to those same setters. CheckKeyValuesSet and CheckDisplayNameSet then
 * report whether the key and the display name have been filled, and the static GetGeneratedObjects
 * methods wrap matching MonitoringObjects from a management group.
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
	public class ControllerCredentials : CustomMonitoringObject
	{
		#region Members
		/// <summary>
		/// Compared with prop.Id.ToString() in SetMonitoringPropertyValue, whose default Guid
		/// format is lower-case hex with hyphens, so these strings must keep that exact form.
		/// </summary>
		private const string IPADDRESS_GUID = "5ce0774e-4eb0-c8e0-7c84-785371bce108";
		private const string CREDENTIALS_GUID = "da2b7405-b338-cc66-5c8e-dae3ec41b8fa";
		private const string VERSION_GUID = "5fc9455f-d05e-5ba5-18bc-16196fff2f92";
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

		/// <summary>
		/// System.Entity class, used only to reach the inherited DisplayName property.
		/// </summary>
		private MonitoringClass msEntityClass;

		/// <summary>
		/// Becomes true on the first non-empty display name and is never reset, so a later null or
		/// empty value leaves it true.
		/// </summary>
		private bool isDisplayNameSet = false;

		private MonitoringClassProperty mc_IPAddressProp;
		private string mc_IPAddress;
		private MonitoringClassProperty mc_CredentialsProp;
		private string mc_Credentials;
		private MonitoringClassProperty mc_VersionProp;
		private string mc_Version;
		private MonitoringClassProperty mc_DisplayNameProp;
		private string mc_DisplayName;
		/// <summary>
		/// Maps the single key property, the IP address, to its current value; CheckKeyValuesSet
		/// reports false while that value is null.
		/// </summary>
		private Dictionary<MonitoringClassProperty, object> keyValuePairs;
		#endregion

		#region Properities
		public bool IsDisplayNameSet
		{
			get {return isDisplayNameSet;}

		}

		public string MC_IPAddress
		{
		  get { return mc_IPAddress; }
		  // Updates the cached field, the base object's property and the key map together; calling
		  // base directly binds to the inherited method rather than this class's own
		  // SetMonitoringPropertyValue, whose IP case would call this setter again.
		  set
		  { 
		  	mc_IPAddress = value;
		  	base.SetMonitoringPropertyValue(mc_IPAddressProp, value);
		  keyValuePairs[mc_IPAddressProp] = value;
		  	}
		}
		public string MC_Credentials
		{
		  get { return mc_Credentials; }
		  // Credentials and version are not in keyValuePairs, so their setters leave it unchanged
		  // and do not affect CheckKeyValuesSet.
		  set
		  { 
		  		mc_Credentials = value;
		  base.SetMonitoringPropertyValue(mc_CredentialsProp, value);
		  	}
		}
		public string MC_Version
		{
		  get { return mc_Version; }
		  set
		  { 
		  		mc_Version = value;
		  base.SetMonitoringPropertyValue(mc_VersionProp, value);
		  	}
		}
		public string MC_DisplayName
		{
		  get { return mc_DisplayName; }
		  set
		  { 
		  	mc_DisplayName = value;
		  	base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);
		  	// Null and "" leave the flag as it was; any other value sets it, e.g. "ctrl1" makes
		  	// CheckDisplayNameSet return true.
		  	if ((value != null) && !(value.ToString().Equals("")))
		  	{
		  		isDisplayNameSet = true;
		  	}
		  }
		}

		/// <summary>
		/// Returns the dictionary instance itself, so callers see later IP changes and can alter
		/// its contents.
		/// </summary>
		public Dictionary<MonitoringClassProperty, object> KeyValuePairs
		{
			get { return keyValuePairs; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Creates an empty instance whose IP key is null, so CheckKeyValuesSet returns false until
		/// the IP is set.
		/// </summary>
		public ControllerCredentials(ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Credentials"))
		{
			initVars(managementGroup);
		}
		public ControllerCredentials(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Credentials"))
		{
			// Validate that the underlying MonitoringObject is of the same class
			if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
			{
				// Raised when the source's class name differs; nothing has been resolved or copied
				// at this point.
				throw new InvalidCastException("Cannot create a ControllerCredentials object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
			}

			initVars(managementGroup);

			// Copies the four values through the setters, so keyValuePairs and the display-name
			// flag update as if each value were set by hand; a null IP in the source keeps the key
			// check false.
			MC_IPAddress = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_IPAddressProp);
			MC_Credentials = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_CredentialsProp);
			MC_Version = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VersionProp);
			MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// Unlike the constructor above, no class-name comparison is made before reading from
		/// monitoringObject.
		/// </summary>
		public ControllerCredentials(MonitoringObject monitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Credentials"))
		{
			initVars(managementGroup);
			MC_IPAddress = (string)monitoringObject.GetMonitoringPropertyValue(mc_IPAddressProp);
			MC_Credentials = (string)monitoringObject.GetMonitoringPropertyValue(mc_CredentialsProp);
			MC_Version = (string)monitoringObject.GetMonitoringPropertyValue(mc_VersionProp);
			MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// The base object uses the supplied class, but initVars still resolves the properties from
		/// the fixed credentials class name and System.Entity.
		/// </summary>
		public ControllerCredentials(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(monitoringClass)
		{
			initVars(managementGroup);
		}
		#endregion

		#region Helper Methods

		/// <summary>
		/// Must run before any MC_ setter: it fills the property handles and creates keyValuePairs,
		/// whose single entry maps the IP property to mc_IPAddress, still null here.
		/// </summary>
		private void initVars(ManagementGroup managementGroup)
		{
			msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
			mc_IPAddressProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Credentials").GetMonitoringProperty("IPAddress");
			mc_CredentialsProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Credentials").GetMonitoringProperty("Credentials");
			mc_VersionProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Credentials").GetMonitoringProperty("Version");
			mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");

			keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
			keyValuePairs.Add(mc_IPAddressProp, mc_IPAddress);
		}
		///<summary>
		///<para>Sets the key property IPAddress on the underlying CustomMonitoringObject.</para>
		///</summary>
		///<param name="value">A <see cref="System.String"/> value to set as key IPAddress.</param>
		///<exception cref="System.ArgumentException">When <paramref name="value"/> is null or empty.</exception>
		public void SetKeyIPAddress(string value)
		{
			// Only null and "" are rejected; a whitespace-only string such as " " passes and
			// becomes the key.
			if ((value == null) || value.ToString().Equals(""))
			{
				throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
			}

			MC_IPAddress = value;
		}
	
		///<summary>
		///<para>Sets the property that corresponds to the <paramref name="prop"/> argument with the given value.</para>
		///<para>This method delegates to the inherited <see cref="Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject.SetMonitoringPropertyValue(Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object)"/></para>
		///</summary>
		public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
		{
			// The four known ids go through the MC_ setters, keeping the cached fields, the key
			// map and the display-name flag in step; any other property goes straight to the base.
			// A non-string value for a known id throws InvalidCastException, while null passes the
			// cast. Because the method is declared new, calls made through a
			// CustomMonitoringObject reference bypass this switch.
			switch (prop.Id.ToString()) {
			case IPADDRESS_GUID:
				MC_IPAddress = (string)value;
				break;
			case CREDENTIALS_GUID:
				MC_Credentials = (string)value;
				break;
			case VERSION_GUID:
				MC_Version = (string)value;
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
			return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Credentials");
		}

		/// <summary>
		/// True once the IP value is non-null; an empty string assigned through MC_IPAddress
		/// directly counts as set here, unlike in SetKeyIPAddress.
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
		/// <para>Returns a <see cref="System.Generic.List` of <see cref="GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials"/ contianing each object that is an instance of the DataONTAP.Controller.Credentials monitoring class that exists in the collection of monitoring objects.</para>
		/// </summary>
		public static System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials> GetGeneratedObjects(ManagementGroup mg)
		{
			System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials> l = new System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials>();
			// Each object is copied into a new wrapper through the MonitoringObject constructor;
			// with no instances the list comes back empty.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
			{
				l.Add(new GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials(mo, mg));
			}
		return l;
		}
		
		/// <summary>
		/// <para>Returns a <see cref="System.Collections.Generic.List`1"/> of <see cref="GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials"/ contianing each object that is an instance of the DataONTAP.Controller.Credentials monitoring class that matches the criteria in the given <see cref="Microsoft.EnterpriseManagement.Monitoring.MonitoringObjectCriteria"/></para>
		/// </summary>
		public static System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
		{
			System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials> l = new System.Collections.Generic.List<GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials>();
			// The criteria alone decide which objects are wrapped; no class check is made on them.
			foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
			{
				l.Add(new GaldaLor.OM.Library.Generated.DataONTAP.ControllerCredentials(mo, mg));
			}
			return l;
		}
		#endregion

	}
}
