/*
 * Wraps objects of the DataONTAP.DFMServer monitoring class. It keeps local string copies of
 * IPAddress, Name and the DisplayName inherited from System.Entity in step with the base object's
 * property values. Every constructor calls InitVars before setting any value, because that method
 * resolves the property handles and builds the key dictionary the IPAddress setter writes into.
 * Values arrive through the MC_ setters, the hiding SetMonitoringPropertyValue, or by copying from
 * an existing object. CheckKeyValuesSet and CheckDisplayNameSet then report whether the key and
 * the display name are filled.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Configuration.Design;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.ManagementPacks;
using Microsoft.EnterpriseManagement.ManagementPacks.Design;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
	public class DFMServer : CustomMonitoringObject
	{
		private const string IPADDRESS_GUID = "06dfaf5b-5668-def4-db29-e7120b076807"; 
		private const string NAME_GUID = "498f8b47-186a-92e1-b3b7-21c0df717b78"; 
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97"; 

		MonitoringClass msEntityClass;
		/// <summary>
		/// Becomes true the first time a non-null, non-empty display name is assigned, and nothing
		/// resets it, so a later null or empty value leaves it true.
		/// </summary>
		bool isDisplayNameSet = false;
		MonitoringClassProperty mc_IPAddressProp;
		string mc_IPAddress;
		MonitoringClassProperty mc_NameProp;
		string mc_Name;
		MonitoringClassProperty mc_DisplayNameProp;
		string mc_DisplayName;
		/// <summary>
		/// Holds only the IPAddress handle, seeded with null, so CheckKeyValuesSet stays false
		/// until a non-null address is assigned.
		/// </summary>
		Dictionary<MonitoringClassProperty,object> keyValuePairs;

		public bool IsDisplayNameSet
		{
		get{return isDisplayNameSet;}
		}


		public string MC_IPAddress
		{
		get { return mc_IPAddress; }
		set {
		// Writes to the field, the base object and keyValuePairs, so InitVars must already have
		// run or the dictionary access fails with a null reference.
		mc_IPAddress = (value); base.SetMonitoringPropertyValue( mc_IPAddressProp, value );keyValuePairs[mc_IPAddressProp] = value;}
		}
		public string MC_Name
		{
		get { return mc_Name; }
		set {
		mc_Name = (value); base.SetMonitoringPropertyValue( mc_NameProp, value );}
		}
		public string MC_DisplayName
		{
		get { return mc_DisplayName; }
		set {
		mc_DisplayName = (value); base.SetMonitoringPropertyValue( mc_DisplayNameProp, value ); if(value != null && !value.ToString().Equals("")){ isDisplayNameSet = true; }}
		}
		public Dictionary<MonitoringClassProperty,object> KeyValuePairs
		{
			get { return keyValuePairs; }
		}

		public DFMServer(ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup,  "DataONTAP.DFMServer" )){
		InitVars(managementGroup);
		}

		public DFMServer(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup,  "DataONTAP.DFMServer" )){
			   // The class names are compared before any state is built, so wrapping an object of
			   // another class throws InvalidCastException rather than copying mismatched
			   // properties.
			   if(!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
				  throw new InvalidCastException("Cannot create a DFMServer object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name); 
			InitVars(managementGroup);
			// Each copy goes through a public setter so the base values, keyValuePairs and the
			// display-name flag are updated as well; the (string) cast throws if a stored value is
			// not a string.
			MC_IPAddress = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_IPAddressProp);
			MC_Name = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_NameProp);
			MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		public DFMServer(MonitoringObject monitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup,  "DataONTAP.DFMServer" )){
		InitVars(managementGroup);
			MC_IPAddress = (string)monitoringObject.GetMonitoringPropertyValue(mc_IPAddressProp);
			MC_Name = (string)monitoringObject.GetMonitoringPropertyValue(mc_NameProp);
			MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// The supplied class goes to the base, but InitVars still resolves the property handles
		/// from DataONTAP.DFMServer by name.
		/// </summary>
		public DFMServer(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base( monitoringClass)
		{
			InitVars(managementGroup);
		}

		private void InitVars(ManagementGroup managementGroup){
		msEntityClass =  Utils.GetMonitoringClass(managementGroup,  "System.Entity" );
		mc_IPAddressProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.DFMServer").GetMonitoringProperty("IPAddress");
		mc_NameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.DFMServer").GetMonitoringProperty("Name");
		mc_DisplayNameProp = msEntityClass .GetMonitoringProperty( "DisplayName");
			keyValuePairs = new Dictionary<MonitoringClassProperty,object>();
			// Seeds the key entry with the field's current value, which is still null when called
			// from a constructor.
			keyValuePairs.Add (mc_IPAddressProp, mc_IPAddress);
		}
		public void SetKeyIPAddress(string value){
           if(value == null || value.ToString().Equals("")){
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
           }
           MC_IPAddress = value;
		}

/// <summary>
/// Hides rather than overrides the base method, so only calls made through a DFMServer reference
/// reach this switch. A property whose Id string matches none of the constants goes straight to the
/// base setter without touching the fields.
/// </summary>
public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value){
				switch(prop.Id.ToString()){
case IPADDRESS_GUID:
				MC_IPAddress = (string)value;
				break;
case NAME_GUID:
				MC_Name = (string)value;
				break;
case DISPLAYNAME_GUID:
				MC_DisplayName = (string)value;
				break;
				default:
				base.SetMonitoringPropertyValue(prop, value);
				break;
					}
			}

		public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup){
			return       Utils.GetMonitoringClass(managementGroup,  "DataONTAP.DFMServer" );
		}
		public bool CheckKeyValuesSet(){
		 	return !keyValuePairs.ContainsValue(null);
		}
		public bool CheckDisplayNameSet(){
		return isDisplayNameSet;
		}
		
		
		public static List<DFMServer> GetGeneratedObjects(ManagementGroup mg){
   			List<DFMServer> instanceList = new List<DFMServer>();
    	    // Returns an empty list when the group has no instances. Each object is copied through
    	    // the MonitoringObject constructor, which makes no class check.
    	    foreach(MonitoringObject monObj in mg.GetMonitoringObjects(GetMonitoringClass(mg))){
             	instanceList.Add(new DFMServer(monObj,mg));
    		}
    		return instanceList;
   		}
		public static List<DFMServer> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria){
   			List<DFMServer> instanceList = new List<DFMServer>();
    	    foreach(MonitoringObject monObj in mg.GetMonitoringObjects(criteria)){
             	instanceList.Add(new DFMServer(monObj,mg));
    		}
    		return instanceList;
   		}

		}
}
