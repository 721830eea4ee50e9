/*
 * Wraps objects of the DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping monitoring class. It
 * mirrors the class's twelve string properties, plus the DisplayName inherited from System.Entity,
 * into local fields kept in step with the base object's values. InitVars must run before any
 * setter, since it resolves the property handles and builds the dictionary the VmDiskResourceName
 * setter writes into. Values enter through the MC_ setters, the hiding SetMonitoringPropertyValue
 * (also used by SetHostKeys), or by copying from an existing object. CheckKeyValuesSet and
 * CheckDisplayNameSet report whether the key and the display name are filled, and
 * GetGeneratedObjects wraps every instance found in a management group.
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

namespace GaldaLor.OM.Library.Generated.DataONTAPPRO
{
	public class PROHyperVVirtualMachineStorageMapping : CustomMonitoringObject
	{
		/// <summary>
		/// These constants are compared in SetMonitoringPropertyValue with the incoming property's
		/// Id.ToString(). Guid.ToString() yields lowercase hyphenated text in the same form, and
		/// the match is exact, so any difference in a constant sends that property to the default
		/// branch.
		/// </summary>
		private const string VMNAME_GUID = "f964e8a8-e785-c223-27cd-b126420cd6c6"; 
		private const string VMDISKRESOURCENAME_GUID = "cfd90a32-77f8-67ab-f5e1-5e64ea953dbe"; 
		private const string WINDISKNAME_GUID = "c5e93bbd-c04b-4d5c-c5e7-eb3bff2cab82"; 
		private const string HOSTFQDN_GUID = "410d6d89-3276-c7e9-6087-befa7dbf63b9"; 
		private const string WINDRIVEPATH_GUID = "d837bc96-f6f9-dd3f-238f-420a6f40781c"; 
		private const string CONTROLLERNAME_GUID = "279bb55e-c6d6-1564-037d-35dee15749cb"; 
		private const string CONTROLLERADDRESS_GUID = "922eb9b8-b541-36f4-b441-dc0120b81dbd"; 
		private const string CONTROLLERLUNPATH_GUID = "643e9cd8-4e34-0901-46d2-fe700a4619d4"; 
		private const string IGROUP_GUID = "bf2b8637-2cda-440c-d589-520e54b9e214"; 
		private const string VMGUID_GUID = "fe115c21-fdfc-9396-52ba-55afe03d040f"; 
		private const string VMFQDN_GUID = "47b167ce-2d62-ce72-d8be-2d55f868dd9c"; 
		private const string CONTROLLERVOLUMENAME_GUID = "a9800a46-c2a3-e55c-2a4c-85d1467d9f47"; 
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97"; 

		MonitoringClass msEntityClass;
		/// <summary>
		/// Becomes true the first time a non-null, non-empty display name is assigned and is never
		/// cleared afterwards.
		/// </summary>
		bool isDisplayNameSet = false;
		MonitoringClassProperty mc_VmNameProp;
		string mc_VmName;
		MonitoringClassProperty mc_VmDiskResourceNameProp;
		string mc_VmDiskResourceName;
		MonitoringClassProperty mc_WinDiskNameProp;
		string mc_WinDiskName;
		MonitoringClassProperty mc_HostFqdnProp;
		string mc_HostFqdn;
		MonitoringClassProperty mc_WinDrivePathProp;
		string mc_WinDrivePath;
		MonitoringClassProperty mc_ControllerNameProp;
		string mc_ControllerName;
		MonitoringClassProperty mc_ControllerAddressProp;
		string mc_ControllerAddress;
		MonitoringClassProperty mc_ControllerLunPathProp;
		string mc_ControllerLunPath;
		MonitoringClassProperty mc_IgroupProp;
		string mc_Igroup;
		MonitoringClassProperty mc_VmGuidProp;
		string mc_VmGuid;
		MonitoringClassProperty mc_VmFqdnProp;
		string mc_VmFqdn;
		MonitoringClassProperty mc_ControllerVolumeNameProp;
		string mc_ControllerVolumeName;
		MonitoringClassProperty mc_DisplayNameProp;
		string mc_DisplayName;
		/// <summary>
		/// Holds only the VmDiskResourceName handle, and no other setter writes into it, so
		/// CheckKeyValuesSet reflects that one property alone.
		/// </summary>
		Dictionary<MonitoringClassProperty,object> keyValuePairs;

		public bool IsDisplayNameSet
		{
		get{return isDisplayNameSet;}
		}


		public string MC_VmName
		{
		get { return mc_VmName; }
		set {
		// Ordinary properties like this one update the field and the base object only, leaving
		// keyValuePairs untouched.
		mc_VmName = (value); base.SetMonitoringPropertyValue( mc_VmNameProp, value );}
		}
		public string MC_VmDiskResourceName
		{
		get { return mc_VmDiskResourceName; }
		set {
		// This is the only setter that also writes keyValuePairs. Assigning null here turns
		// CheckKeyValuesSet false again.
		mc_VmDiskResourceName = (value); base.SetMonitoringPropertyValue( mc_VmDiskResourceNameProp, value );keyValuePairs[mc_VmDiskResourceNameProp] = value;}
		}
		public string MC_WinDiskName
		{
		get { return mc_WinDiskName; }
		set {
		mc_WinDiskName = (value); base.SetMonitoringPropertyValue( mc_WinDiskNameProp, value );}
		}
		public string MC_HostFqdn
		{
		get { return mc_HostFqdn; }
		set {
		mc_HostFqdn = (value); base.SetMonitoringPropertyValue( mc_HostFqdnProp, value );}
		}
		public string MC_WinDrivePath
		{
		get { return mc_WinDrivePath; }
		set {
		mc_WinDrivePath = (value); base.SetMonitoringPropertyValue( mc_WinDrivePathProp, value );}
		}
		public string MC_ControllerName
		{
		get { return mc_ControllerName; }
		set {
		mc_ControllerName = (value); base.SetMonitoringPropertyValue( mc_ControllerNameProp, value );}
		}
		public string MC_ControllerAddress
		{
		get { return mc_ControllerAddress; }
		set {
		mc_ControllerAddress = (value); base.SetMonitoringPropertyValue( mc_ControllerAddressProp, value );}
		}
		public string MC_ControllerLunPath
		{
		get { return mc_ControllerLunPath; }
		set {
		mc_ControllerLunPath = (value); base.SetMonitoringPropertyValue( mc_ControllerLunPathProp, value );}
		}
		public string MC_Igroup
		{
		get { return mc_Igroup; }
		set {
		mc_Igroup = (value); base.SetMonitoringPropertyValue( mc_IgroupProp, value );}
		}
		public string MC_VmGuid
		{
		get { return mc_VmGuid; }
		set {
		mc_VmGuid = (value); base.SetMonitoringPropertyValue( mc_VmGuidProp, value );}
		}
		public string MC_VmFqdn
		{
		get { return mc_VmFqdn; }
		set {
		mc_VmFqdn = (value); base.SetMonitoringPropertyValue( mc_VmFqdnProp, value );}
		}
		public string MC_ControllerVolumeName
		{
		get { return mc_ControllerVolumeName; }
		set {
		mc_ControllerVolumeName = (value); base.SetMonitoringPropertyValue( mc_ControllerVolumeNameProp, value );}
		}
		public string MC_DisplayName
		{
		get { return mc_DisplayName; }
		set {
		// An empty string is stored and sent to the base object but does not mark the display name
		// as set.
		mc_DisplayName = (value); base.SetMonitoringPropertyValue( mc_DisplayNameProp, value ); if(value != null && !value.ToString().Equals("")){ isDisplayNameSet = true; }}
		}
		public Dictionary<MonitoringClassProperty,object> KeyValuePairs
		{
			get { return keyValuePairs; }
		}

		public PROHyperVVirtualMachineStorageMapping(ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup,  "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping" )){
		InitVars(managementGroup);
		}

		public PROHyperVVirtualMachineStorageMapping(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup,  "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping" )){
			   // Compares class names before InitVars, so a wrapper of another class throws
			   // InvalidCastException before any property is read.
			   if(!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
				  throw new InvalidCastException("Cannot create a PROHyperVVirtualMachineStorageMapping object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name); 
			InitVars(managementGroup);
			// The assignments have no dependency on one another, since each touches its own field
			// and base value. Only the VmDiskResourceName one also writes keyValuePairs, and a
			// non-string stored value makes its cast throw.
			MC_VmName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmNameProp);
			MC_VmDiskResourceName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmDiskResourceNameProp);
			MC_WinDiskName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_WinDiskNameProp);
			MC_HostFqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_HostFqdnProp);
			MC_WinDrivePath = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_WinDrivePathProp);
			MC_ControllerName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerNameProp);
			MC_ControllerAddress = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerAddressProp);
			MC_ControllerLunPath = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerLunPathProp);
			MC_Igroup = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_IgroupProp);
			MC_VmGuid = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmGuidProp);
			MC_VmFqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_VmFqdnProp);
			MC_ControllerVolumeName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_ControllerVolumeNameProp);
			MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// Unlike the CustomMonitoringObject overload, this one makes no class check, so an object
		/// of another class is read with this class's property handles.
		/// </summary>
		public PROHyperVVirtualMachineStorageMapping(MonitoringObject monitoringObject, ManagementGroup managementGroup) : base(Utils.GetMonitoringClass(managementGroup,  "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping" )){
		InitVars(managementGroup);
			MC_VmName = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmNameProp);
			MC_VmDiskResourceName = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmDiskResourceNameProp);
			MC_WinDiskName = (string)monitoringObject.GetMonitoringPropertyValue(mc_WinDiskNameProp);
			MC_HostFqdn = (string)monitoringObject.GetMonitoringPropertyValue(mc_HostFqdnProp);
			MC_WinDrivePath = (string)monitoringObject.GetMonitoringPropertyValue(mc_WinDrivePathProp);
			MC_ControllerName = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerNameProp);
			MC_ControllerAddress = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerAddressProp);
			MC_ControllerLunPath = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerLunPathProp);
			MC_Igroup = (string)monitoringObject.GetMonitoringPropertyValue(mc_IgroupProp);
			MC_VmGuid = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmGuidProp);
			MC_VmFqdn = (string)monitoringObject.GetMonitoringPropertyValue(mc_VmFqdnProp);
			MC_ControllerVolumeName = (string)monitoringObject.GetMonitoringPropertyValue(mc_ControllerVolumeNameProp);
			MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
		}

		/// <summary>
		/// The given class goes to the base, while InitVars still takes the property handles from
		/// the mapping class looked up by name.
		/// </summary>
		public PROHyperVVirtualMachineStorageMapping(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base( monitoringClass)
		{
			InitVars(managementGroup);
		}

		private void InitVars(ManagementGroup managementGroup){
		msEntityClass =  Utils.GetMonitoringClass(managementGroup,  "System.Entity" );
		// Each handle comes from its own Utils.GetMonitoringClass lookup of the same class name.
		// These handles must exist before the dictionary below keys on mc_VmDiskResourceNameProp.
		mc_VmNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("VmName");
		mc_VmDiskResourceNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("VmDiskResourceName");
		mc_WinDiskNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("WinDiskName");
		mc_HostFqdnProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("HostFqdn");
		mc_WinDrivePathProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("WinDrivePath");
		mc_ControllerNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("ControllerName");
		mc_ControllerAddressProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("ControllerAddress");
		mc_ControllerLunPathProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("ControllerLunPath");
		mc_IgroupProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("Igroup");
		mc_VmGuidProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("VmGuid");
		mc_VmFqdnProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("VmFqdn");
		mc_ControllerVolumeNameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping").GetMonitoringProperty("ControllerVolumeName");
		// DisplayName is taken from System.Entity rather than from the mapping class, because it
		// is an inherited property.
		mc_DisplayNameProp = msEntityClass .GetMonitoringProperty( "DisplayName");
			keyValuePairs = new Dictionary<MonitoringClassProperty,object>();
			// Seeds the key with the field's current value, which is null during construction, so
			// a new instance reports its key as unset.
			keyValuePairs.Add (mc_VmDiskResourceNameProp, mc_VmDiskResourceName);
		}
		/// <summary>
		/// Rejects only null and "" with ArgumentException. For example, " " passes, is stored, and
		/// makes CheckKeyValuesSet true.
		/// </summary>
		public void SetKeyVmDiskResourceName(string value){
           if(value == null || value.ToString().Equals("")){
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
           }
           MC_VmDiskResourceName = value;
		}

/// <summary>
/// Declared with new, so it hides the base method: a call through a CustomMonitoringObject
/// reference bypasses this switch and leaves the local fields and keyValuePairs stale.
/// </summary>
public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value){
				switch(prop.Id.ToString()){
case VMNAME_GUID:
				MC_VmName = (string)value;
				break;
case VMDISKRESOURCENAME_GUID:
				MC_VmDiskResourceName = (string)value;
				break;
case WINDISKNAME_GUID:
				MC_WinDiskName = (string)value;
				break;
case HOSTFQDN_GUID:
				MC_HostFqdn = (string)value;
				break;
case WINDRIVEPATH_GUID:
				MC_WinDrivePath = (string)value;
				break;
case CONTROLLERNAME_GUID:
				MC_ControllerName = (string)value;
				break;
case CONTROLLERADDRESS_GUID:
				MC_ControllerAddress = (string)value;
				break;
case CONTROLLERLUNPATH_GUID:
				MC_ControllerLunPath = (string)value;
				break;
case IGROUP_GUID:
				MC_Igroup = (string)value;
				break;
case VMGUID_GUID:
				MC_VmGuid = (string)value;
				break;
case VMFQDN_GUID:
				MC_VmFqdn = (string)value;
				break;
case CONTROLLERVOLUMENAME_GUID:
				MC_ControllerVolumeName = (string)value;
				break;
case DISPLAYNAME_GUID:
				MC_DisplayName = (string)value;
				break;
				// An unrecognised property is stored on the base object only, with no local field
				// or key tracking.
				default:
				base.SetMonitoringPropertyValue(prop, value);
				break;
					}
			}

		public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup){
			return       Utils.GetMonitoringClass(managementGroup,  "DataONTAP.PRO.HyperV.VirtualMachine.Storage.Mapping" );
		}
		/// <summary>
		/// Feeds every pair through this class's own SetMonitoringPropertyValue, so recognised ids
		/// update the matching field (and keyValuePairs for the key) while others reach only the
		/// base object. An empty dictionary changes nothing, and a null one throws when enumerated.
		/// </summary>
		public void SetHostKeys(Dictionary<MonitoringClassProperty,object> hostKeyValuePairs){
		    foreach(KeyValuePair<MonitoringClassProperty, object> keyValuePair in hostKeyValuePairs){
                SetMonitoringPropertyValue(keyValuePair.Key,keyValuePair.Value);
            }
		}
		/// <summary>
		/// Only null counts as missing. Right after construction from a ManagementGroup alone this
		/// returns false, while an empty string key would return true.
		/// </summary>
		public bool CheckKeyValuesSet(){
		 	return !keyValuePairs.ContainsValue(null);
		}
		public bool CheckDisplayNameSet(){
		return isDisplayNameSet;
		}
		
		
		/// <summary>
		/// Returns an empty list when the group has no instances of the class; each one is copied
		/// through the MonitoringObject constructor.
		/// </summary>
		public static List<PROHyperVVirtualMachineStorageMapping> GetGeneratedObjects(ManagementGroup mg){
   			List<PROHyperVVirtualMachineStorageMapping> instanceList = new List<PROHyperVVirtualMachineStorageMapping>();
    	    foreach(MonitoringObject monObj in mg.GetMonitoringObjects(GetMonitoringClass(mg))){
             	instanceList.Add(new PROHyperVVirtualMachineStorageMapping(monObj,mg));
    		}
    		return instanceList;
   		}
		public static List<PROHyperVVirtualMachineStorageMapping> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria){
   			List<PROHyperVVirtualMachineStorageMapping> instanceList = new List<PROHyperVVirtualMachineStorageMapping>();
    	    // Every object the criteria return is wrapped, with no check that it belongs to this
    	    // class.
    	    foreach(MonitoringObject monObj in mg.GetMonitoringObjects(criteria)){
             	instanceList.Add(new PROHyperVVirtualMachineStorageMapping(monObj,mg));
    		}
    		return instanceList;
   		}

		}
}
