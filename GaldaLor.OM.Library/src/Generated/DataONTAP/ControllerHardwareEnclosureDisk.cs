/*
 * Wraps a monitoring object of class DataONTAP.Controller.Hardware.Enclosure.Disk with a typed
 * field per class property, and each property setter also writes the value into the base object
 * through SetMonitoringPropertyValue. Every constructor runs InitVars first, which resolves the
 * MonitoringClassProperty handles the setters depend on. The copying constructors read each value
 * from a source object and pass it through those setters, and GetGeneratedObjects builds lists
 * that way from a management group. InitVars seeds keyValuePairs with diskUID alone, which
 * CheckKeyValuesSet tests for null, while isDisplayNameSet separately records whether a non-empty
 * display name was given.
 */
#pragma warning disable 1591

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
	using System;

	// Microsoft.EnterpriseManagement.Common.dll
	using Microsoft.EnterpriseManagement;
	using Microsoft.EnterpriseManagement.Common;

	// Microsoft.EnterpriseManagement.OperationsManager.dll
	using Microsoft.EnterpriseManagement.Configuration;
	using Microsoft.EnterpriseManagement.Monitoring;
	using Microsoft.EnterpriseManagement.Subscriptions;

	// System.dll
	using System.Collections.Generic;
	using System.ComponentModel;
	
	// Microsoft.EnterpriseManagement.Core.dll
	using Microsoft.EnterpriseManagement.ConnectorFramework;
	
	using GaldaLor.OM.Library.SCOM;
	
	/// <summary>
	/// An instance of a DataONTAP.Controller.Hardware.Enclosure.Disk
	/// </summary>
	public class ControllerHardwareEnclosureDisk : CustomMonitoringObject
	{
		/// <summary>
		/// ManagementPackElement Keys/Properties
		/// </summary>
		
		//---------------------------------------------------------------------------// 
		
		#region GUID definitions
		private const string DISKUID_GUID = "bb630906-b907-916c-8d4c-a9fbf9c71624";
		/// <summary>
		/// These constants are matched against prop.Id.ToString() in SetMonitoringPropertyValue, so
		/// each must equal the property's Guid in its default lowercase, hyphenated form or the
		/// switch falls through to the default case.
		/// </summary>
		private const string NAME_GUID = "dc41f8c0-460c-7b39-7cbe-96a337f787f6";
		private const string BAY_GUID = "61f8ce84-9ca5-3cf2-87ce-b866a118034a";
		private const string TYPE_GUID = "a4c49ed6-3653-66c9-75bd-f9e56de9d31b";
		private const string TOTALSIZE_GUID = "e3ef176b-0ae5-ef83-d079-1b6ae66655a4";
		private const string SERIALNUMBER_GUID = "53104078-9ee6-4954-5cf6-b8ac8bec434a";
		private const string SHELF_GUID = "83883bfc-2291-b8ee-519b-5bf94cea77e9";
		private const string AGGREGATE_GUID = "1e2866eb-108a-a7b6-4d4a-3d6798c44575";
		private const string PARTNEROWNED_GUID = "ae4ee2c4-6bcf-b12c-490c-cd4fd3bf68d0";
		private const string SPARE_GUID = "9db56569-b5ba-ed82-df79-94b2d3267104";
		private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

		#endregion
		
		/// <summary>
		/// Class Variables
		/// </summary>
		
		//---------------------------------------------------------------------------// 

		private MonitoringClass msEntityClass;
		
		/// <summary>
		/// Becomes true the first time MC_DisplayName receives a non-empty value and is never reset
		/// to false by this class.
		/// </summary>
		private bool isDisplayNameSet;
		
		/// <summary>
		/// Each Prop field is a property handle resolved by InitVars; the matching plain field
		/// caches the last value written through its setter, so getters never read back from the
		/// base object.
		/// </summary>
		private MonitoringClassProperty mc_DiskUIDProp;
		private string mc_DiskUID;
		private MonitoringClassProperty mc_NameProp;
		private string mc_Name;
		private MonitoringClassProperty mc_BayProp;
		private string mc_Bay;
		private MonitoringClassProperty mc_TypeProp;
		private string mc_Type;
		private MonitoringClassProperty mc_TotalSizeProp;
		private string mc_TotalSize;
		private MonitoringClassProperty mc_SerialNumberProp;
		private string mc_SerialNumber;
		private MonitoringClassProperty mc_ShelfProp;
		private string mc_Shelf;
		private MonitoringClassProperty mc_AggregateProp;
		private string mc_Aggregate;
		private MonitoringClassProperty mc_PartnerOwnedProp;
		/// <summary>
		/// The two bool fields stay false when the source object has no value, because the
		/// constructors swallow the failed unboxing.
		/// </summary>
		private bool mc_PartnerOwned;
		private MonitoringClassProperty mc_SpareProp;
		private bool mc_Spare;
		private MonitoringClassProperty mc_DisplayNameProp;
		private string mc_DisplayName;
		
		/// <summary>
		/// Key properties mapped to their current values; holds only the diskUID entry, and a null
		/// value there means the key is still unset.
		/// </summary>
		private Dictionary<MonitoringClassProperty, object> keyValuePairs;

		/// <summary>
		/// Accessors
		/// </summary>
		/// 
		//---------------------------------------------------------------------------// 
		
		
		
		public bool IsDisplayNameSet {
			get {
				return isDisplayNameSet;
			}
		}
		
		
		
		
		public string MC_DiskUID {

			get {
				return this.mc_DiskUID;
			}

			set {
				this.mc_DiskUID = value;
				// The value goes to three places: the cached field, the base object, and the key
				// dictionary entry that CheckKeyValuesSet inspects.
				base.SetMonitoringPropertyValue(this.mc_DiskUIDProp, value);
				// The indexer replaces the null value seeded by InitVars; without this line
				// CheckKeyValuesSet would stay false even after the key is set.
				this.keyValuePairs[this.mc_DiskUIDProp] = value;
			}
		}
		

		public string MC_Name {

			get {
				return this.mc_Name;
			}

			set {
				this.mc_Name = value;
				// Non-key setters update only the field and the base object, leaving keyValuePairs
				// untouched.
				base.SetMonitoringPropertyValue(this.mc_NameProp, value);
			}
		}
		

		public string MC_Bay {

			get {
				return this.mc_Bay;
			}

			set {
				this.mc_Bay = value;
				base.SetMonitoringPropertyValue(this.mc_BayProp, value);
			}
		}
		

		public string MC_Type {

			get {
				return this.mc_Type;
			}

			set {
				this.mc_Type = value;
				base.SetMonitoringPropertyValue(this.mc_TypeProp, value);
			}
		}
		

		public string MC_TotalSize {

			get {
				return this.mc_TotalSize;
			}

			set {
				this.mc_TotalSize = value;
				base.SetMonitoringPropertyValue(this.mc_TotalSizeProp, value);
			}
		}
		

		public string MC_SerialNumber {

			get {
				return this.mc_SerialNumber;
			}

			set {
				this.mc_SerialNumber = value;
				base.SetMonitoringPropertyValue(this.mc_SerialNumberProp, value);
			}
		}
		

		public string MC_Shelf {

			get {
				return this.mc_Shelf;
			}

			set {
				this.mc_Shelf = value;
				base.SetMonitoringPropertyValue(this.mc_ShelfProp, value);
			}
		}
		

		public string MC_Aggregate {

			get {
				return this.mc_Aggregate;
			}

			set {
				this.mc_Aggregate = value;
				base.SetMonitoringPropertyValue(this.mc_AggregateProp, value);
			}
		}
		

		public bool MC_PartnerOwned {

			get {
				return this.mc_PartnerOwned;
			}

			set {
				this.mc_PartnerOwned = value;
				base.SetMonitoringPropertyValue(this.mc_PartnerOwnedProp, value);
			}
		}
		

		public bool MC_Spare {

			get {
				return this.mc_Spare;
			}

			set {
				this.mc_Spare = value;
				base.SetMonitoringPropertyValue(this.mc_SpareProp, value);
			}
		}
		

		public string MC_DisplayName {

			get {
				return this.mc_DisplayName;
			}

			set {
				this.mc_DisplayName = value;
				base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
				// Null or empty leaves the flag as it was, so assigning an empty string after a
				// real name still reports the display name as set.
				if (value!=null && !value.ToString().Equals("")) {
					this.isDisplayNameSet = true;
				}
			}
		}
		
		
		
		/// <summary>
		/// Returns the live dictionary rather than a copy, so changes made by callers affect
		/// CheckKeyValuesSet.
		/// </summary>
		public Dictionary<MonitoringClassProperty, object> KeyValuePairs {
			get {
				return this.keyValuePairs;
			}
		}


		// constructors
		/// <summary>
		/// Constructor Method
		/// </summary>
		/// <param name="managementGroup">The ManagementGroup to connect to</param>
		public ControllerHardwareEnclosureDisk(ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk"))
		{
			// InitVars must run before any setter call, since the setters pass the property
			// handles it resolves.
			this.InitVars(managementGroup);
		}
		

		/// <summary>
		/// Constructor Method
		/// </summary>
		/// <param name="customMonitoringObject">The custommonitoring object being copied</param>
		/// <param name="managementGroup">The ManagementGroup to connect to</param>
		public ControllerHardwareEnclosureDisk(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk"))
		{
			// Only the class names are compared; a mismatch throws before any state is
			// initialized.
			if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
			{
				throw new System.InvalidCastException("Cannot create a ControllerHardwareEnclosureDisk object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
			}
		
			this.InitVars(managementGroup);
			// The handles come from this class, so the source object is read by the same property
			// identities the setters write.
			this.MC_DiskUID =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DiskUIDProp);
			this.MC_Name =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
			this.MC_Bay =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_BayProp);
			this.MC_Type =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_TypeProp);
			this.MC_TotalSize =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeProp);
			this.MC_SerialNumber =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_SerialNumberProp);
			this.MC_Shelf =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ShelfProp);
			this.MC_Aggregate =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_AggregateProp);
			// Unboxing a null property value to bool throws NullReferenceException, which is
			// caught so the field keeps false and the base object is not written.
			try {
				this.MC_PartnerOwned =(bool)customMonitoringObject.GetMonitoringPropertyValue(this.mc_PartnerOwnedProp);
			} catch (NullReferenceException) {
				// Leave at CLR default value
			}
			try {
				this.MC_Spare =(bool)customMonitoringObject.GetMonitoringPropertyValue(this.mc_SpareProp);
			} catch (NullReferenceException) {
				// Leave at CLR default value
			}
			// Display name is copied last; a null or empty value leaves isDisplayNameSet false.
			this.MC_DisplayName =(string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
		}
		
				
		/// <summary>
		/// Constructor Method
		/// </summary>
		/// <param name="monitoringObject">The monitoringobject being copied</param>
		/// <param name="managementGroup">The ManagementGroup to connect to</param>
		public ControllerHardwareEnclosureDisk(MonitoringObject monitoringObject, ManagementGroup managementGroup)
			: base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk"))
		{
			// Unlike the CustomMonitoringObject constructor, no class name check is made here, so
			// any MonitoringObject is copied property by property.
			this.InitVars(managementGroup);
			this.MC_DiskUID =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_DiskUIDProp);
			this.MC_Name =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
			this.MC_Bay =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_BayProp);
			this.MC_Type =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_TypeProp);
			this.MC_TotalSize =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_TotalSizeProp);
			this.MC_SerialNumber =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_SerialNumberProp);
			this.MC_Shelf =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_ShelfProp);
			this.MC_Aggregate =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_AggregateProp);
			try {
				this.MC_PartnerOwned =(bool)monitoringObject.GetMonitoringPropertyValue(this.mc_PartnerOwnedProp);
			} catch (NullReferenceException) {
				// Leave at CLR default value
			}
			try {
				this.MC_Spare =(bool)monitoringObject.GetMonitoringPropertyValue(this.mc_SpareProp);
			} catch (NullReferenceException) {
				// Leave at CLR default value
			}
			this.MC_DisplayName =(string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
		}

		/// <summary>
		/// Constructor Method
		/// </summary>
		/// <param name="managementGroup">The ManagementGroup to connect to</param>
		/// <param name="monitoringClass">The monitoringclass being copied</param>
		public ControllerHardwareEnclosureDisk(ManagementGroup managementGroup, MonitoringClass monitoringClass)
			: base(monitoringClass)
		{
			// The base gets the caller's class, but InitVars still resolves property handles from
			// the DataONTAP disk class and System.Entity.
			this.InitVars(managementGroup);
		}

		// Initialize the class variables. 
 		private void InitVars(ManagementGroup managementGroup)
		{
			// DisplayName is taken from System.Entity rather than the disk class, so its handle
			// comes from this separate lookup.
			this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
			// Each handle is looked up by its management pack property name, with the class
			// fetched again for every line.
			this.mc_DiskUIDProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("diskUID");
			this.mc_NameProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("name");
			this.mc_BayProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("bay");
			this.mc_TypeProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("type");
			this.mc_TotalSizeProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("totalSize");
			this.mc_SerialNumberProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("serialNumber");
			this.mc_ShelfProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("shelf");
			this.mc_AggregateProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("aggregate");
			this.mc_PartnerOwnedProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("partnerOwned");
			this.mc_SpareProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk").GetMonitoringProperty("spare");
			this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");
			// A fresh dictionary per instance, seeded with mc_DiskUID, which is still null here
			// because no setter has run yet; CheckKeyValuesSet therefore returns false until a
			// disk UID is assigned.
			this.keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
			this.keyValuePairs.Add(this.mc_DiskUIDProp, this.mc_DiskUID);
		}

		
		//Declare and implement a method to set a key to a value.
		public void SetKeyDiskUID(string value)
		{
			// Null and empty strings are rejected before the setter runs, so this method never
			// stores an empty UID; the message shows nothing where the value would be.
			if (value == null || value.ToString().Equals(""))
				throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
			this.MC_DiskUID = value;
			
		}
		

		/// <summary>
		/// Sets any of the monitoring properties of this class.
		/// </summary>
		/// <param name="prop">The monitoring object property being modified</param>
		/// <param name="value">The new value being set</param>
		public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, Object value)
		{
			// Because this method is declared new rather than overriding, a call made through a
			// CustomMonitoringObject reference runs the base version and skips the cached fields
			// and key tracking.
			switch(prop.Id.ToString())
			{	
				// Routing through the typed setters keeps the cached field, the base object and,
				// for diskUID, keyValuePairs in step.
				case DISKUID_GUID:
					this.MC_DiskUID =(string)value;
					break;
				case NAME_GUID:
					this.MC_Name =(string)value;
					break;
				case BAY_GUID:
					this.MC_Bay =(string)value;
					break;
				case TYPE_GUID:
					this.MC_Type =(string)value;
					break;
				case TOTALSIZE_GUID:
					this.MC_TotalSize =(string)value;
					break;
				case SERIALNUMBER_GUID:
					this.MC_SerialNumber =(string)value;
					break;
				case SHELF_GUID:
					this.MC_Shelf =(string)value;
					break;
				case AGGREGATE_GUID:
					this.MC_Aggregate =(string)value;
					break;
				case PARTNEROWNED_GUID:
					// A null value here throws NullReferenceException on unboxing and a non-bool
					// value throws InvalidCastException; neither is caught.
					this.MC_PartnerOwned =(bool)value;
					break;
				case SPARE_GUID:
					this.MC_Spare =(bool)value;
					break;
				case DISPLAYNAME_GUID:
					this.MC_DisplayName =(string)value;
					break;
				default:
					// Properties not listed above, such as host keys from other classes, are
					// written only to the base object and not cached.
					base.SetMonitoringPropertyValue(prop, value);
					break;
			}
		}
		
		public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
		{
			// Same lookup the constructors pass to the base, exposed for callers that need the
			// class before building an instance.
			return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Hardware.Enclosure.Disk");
		}
		
		
			
		public void SetHostKeys(Dictionary<MonitoringClassProperty, object> hostKeyValuePairs)
		{
			// Each pair goes through the GUID switch, so a matching disk property updates its
			// field while any other property falls to the base setter.
			foreach (KeyValuePair<MonitoringClassProperty, object> kvp in hostKeyValuePairs)
			{
				this.SetMonitoringPropertyValue(kvp.Key, kvp.Value);
			}
		}

		///<summary>
		///Check to ensure that all the key values are set
		///</summary>
		
		//---------------------------------------------------------------------------// 
		
		public bool CheckKeyValuesSet() {
			// With the single diskUID entry, this is true exactly when a non-null disk UID has
			// been assigned; an empty string set through MC_DiskUID still counts as set.
			return !this.keyValuePairs.ContainsValue(null);
		}
		

		public bool CheckDisplayNameSet() {
			return this.isDisplayNameSet;
		}
		
		public static List<ControllerHardwareEnclosureDisk> GetGeneratedObjects(ManagementGroup mg) {
			List<ControllerHardwareEnclosureDisk> list = new List<ControllerHardwareEnclosureDisk>();
			// Every instance of the disk class in the group is copied through the MonitoringObject
			// constructor, which repeats all property lookups per object.
			foreach (MonitoringObject monitoringObject in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
			{
				list.Add(new ControllerHardwareEnclosureDisk(monitoringObject, mg));
			}
			return list;
		}
		
		public static List<ControllerHardwareEnclosureDisk> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria) {
			List<ControllerHardwareEnclosureDisk> list = new List<ControllerHardwareEnclosureDisk>();
			// Whatever objects the criteria select are wrapped, since that constructor does not
			// check their class.
			foreach (MonitoringObject monitoringObject in mg.GetMonitoringObjects(criteria))
			{
				list.Add(new ControllerHardwareEnclosureDisk(monitoringObject, mg));
			}
			return list;
		}
	}
}
#pragma warning restore 1591
