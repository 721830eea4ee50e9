/*
 * Wraps an Operations Manager monitoring object of the Microsoft.SystemCenter.NetworkDevice class
 * as a typed object whose string properties mirror the class properties. Every constructor calls
 * InitVars first, which resolves each MonitoringClassProperty handle and builds the key
 * dictionary. Only after that can the MC_ setters run, since they pass those handles to the base
 * object and the IPAddress setter writes into the dictionary. The copy constructors then read each
 * property from the source object and assign it through the setters, so the wrapper's fields, the
 * base object's values and the key dictionary stay in step. SetMonitoringPropertyValue routes a
 * property handle back to the matching setter by its id, and the static GetGeneratedObjects
 * methods query the management group and wrap each result.
 */
namespace GaldaLor.OM.Library.Generated.NetworkDevice
{
    using GaldaLor.OM.Library.SCOM;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.XPath;
    using System.Xml.Schema;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.ConsoleFramework;
    using Microsoft.EnterpriseManagement.Common;
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Discovery;
    using Microsoft.EnterpriseManagement.Administration;
    using Microsoft.EnterpriseManagement.OperationsManager;
    using Microsoft.EnterpriseManagement.OperationsManager.Administration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using log4net;
    
    
    /// <Summary>
    ///Generated class of type MicrosoftSystemCenterNetworkDevice.
    ///</Summary>
    public class MicrosoftSystemCenterNetworkDevice : CustomMonitoringObject
    {
        #region Private Enum GUIDs
        // unique id for the 'IPAddress' property
        private const string IPADDRESS_GUID = "51d65096-6e26-7e76-b5db-3fdc36df415c";
        // unique id for the 'Name' property
        private const string NAME_GUID = "9e5e3521-5921-e724-e183-73967695ae3c";
        // unique id for the 'SystemDescription' property
        private const string SYSTEMDESCRIPTION_GUID = "4afdbb0b-7ea6-975a-7605-5597c2f4bf1f";
        // unique id for the 'SystemContact' property
        private const string SYSTEMCONTACT_GUID = "8032fd26-d60f-7737-5458-39f24f03e379";
        // unique id for the 'SystemLocation' property
        private const string SYSTEMLOCATION_GUID = "d4867696-1e1c-d7b0-e0b0-1adfbc400971";
        // unique id for the 'SystemOID' property
        private const string SYSTEMOID_GUID = "0adbd42b-bdc3-0494-c489-3b50a55c70b2";
        // unique id for the 'CommunityString' property
        private const string COMMUNITYSTRING_GUID = "dd2c391d-e14e-a318-28b8-ccb81cb7c9d9";
        // unique id for the 'Version' property
        private const string VERSION_GUID = "bca2ad7f-f4d6-0aa4-35d2-2017567252a2";
        // unique id for the 'DisplayName' property
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        #endregion
        
        #region Private Fields
        /// <summary>
        /// Handle to the System.Entity class, kept because the DisplayName handle is looked up on
        /// it rather than on the device class.
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// Becomes true the first time MC_DisplayName receives a non-null, non-empty value; nothing
        /// in this class sets it back to false, so a later null or empty name leaves it true.
        /// </summary>
        private Boolean isDisplayNameSet;
        #endregion
        
        #region Properties and Keys

        // private fields representing all FIELDS in monitoring class
        private MonitoringClassProperty mc_IPAddressProp;
        /// <summary>
        /// Cached key value; it stays null until a setter or copy constructor assigns it, and that
        /// null is what CheckKeyValuesSet detects.
        /// </summary>
        private string mc_IPAddress;

        // private fields representing all PROPERTIES in monitoring class
        private MonitoringClassProperty mc_NameProp;
        private string mc_Name;
        private MonitoringClassProperty mc_SystemDescriptionProp;
        private string mc_SystemDescription;
        private MonitoringClassProperty mc_SystemContactProp;
        private string mc_SystemContact;
        private MonitoringClassProperty mc_SystemLocationProp;
        private string mc_SystemLocation;
        private MonitoringClassProperty mc_SystemOIDProp;
        private string mc_SystemOID;
        private MonitoringClassProperty mc_CommunityStringProp;
        private string mc_CommunityString;
        private MonitoringClassProperty mc_VersionProp;
        private string mc_Version;
        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;

        // private instance of the KEYS
        private Dictionary<MonitoringClassProperty, object> keyValuePairs = null;

        /// <summary>
        /// Reads the same flag that CheckDisplayNameSet returns.
        /// </summary>
        public bool IsDisplayNameSet
        {
            get { return this.isDisplayNameSet; }
        }

        // public properties for all MC_ properties
        public string MC_IPAddress
        {
            get { return this.mc_IPAddress; }
            set {
                this.mc_IPAddress = value;
                // Calls the base implementation directly, because this class's own
                // SetMonitoringPropertyValue dispatches back into these setters, so calling it
                // here would loop between the two.
                base.SetMonitoringPropertyValue(this.mc_IPAddressProp, value);
                // The indexer overwrites the entry InitVars added, so the dictionary keeps exactly
                // one IPAddress entry; assigning null here makes CheckKeyValuesSet false again.
                // This line needs InitVars to have run, since keyValuePairs starts out null.
                keyValuePairs[this.mc_IPAddressProp] = value;
            }
        }
        /// <summary>
        /// Unlike MC_IPAddress, this and the following setters are not keys, so they update only
        /// the field and the base object's value and leave the key dictionary untouched.
        /// </summary>
        public string MC_Name
        {
            get { return this.mc_Name; }
            set {
                this.mc_Name = value;
                base.SetMonitoringPropertyValue(this.mc_NameProp, value);
            }
        }
        public string MC_SystemDescription
        {
            get { return this.mc_SystemDescription; }
            set {
                this.mc_SystemDescription = value;
                base.SetMonitoringPropertyValue(this.mc_SystemDescriptionProp, value);
            }
        }
        public string MC_SystemContact
        {
            get { return this.mc_SystemContact; }
            set {
                this.mc_SystemContact = value;
                base.SetMonitoringPropertyValue(this.mc_SystemContactProp, value);
            }
        }
        public string MC_SystemLocation
        {
            get { return this.mc_SystemLocation; }
            set {
                this.mc_SystemLocation = value;
                base.SetMonitoringPropertyValue(this.mc_SystemLocationProp, value);
            }
        }
        public string MC_SystemOID
        {
            get { return this.mc_SystemOID; }
            set {
                this.mc_SystemOID = value;
                base.SetMonitoringPropertyValue(this.mc_SystemOIDProp, value);
            }
        }
        public string MC_CommunityString
        {
            get { return this.mc_CommunityString; }
            set {
                this.mc_CommunityString = value;
                base.SetMonitoringPropertyValue(this.mc_CommunityStringProp, value);
            }
        }
        public string MC_Version
        {
            get { return this.mc_Version; }
            set {
                this.mc_Version = value;
                base.SetMonitoringPropertyValue(this.mc_VersionProp, value);
            }
        }
        public string MC_DisplayName
        {
            get { return this.mc_DisplayName; }
            set {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // ToString on a string gives back the same text, so this is simply a non-null,
                // non-empty test; a value of only spaces still counts as set.
                if ((value != null) && (!value.ToString().Equals("")))
                {
                    this.isDisplayNameSet = true;
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary itself, so any change a caller makes to it also changes what
        /// CheckKeyValuesSet reports.
        /// </summary>
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get { return this.keyValuePairs; }
        }
        #endregion

        #region Constructors
        // Constructors

        // create a new generated instance based on class type
        public MicrosoftSystemCenterNetworkDevice(ManagementGroup managementGroup) : 
                base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice"))
        {
            this.InitVars(managementGroup);
        }
        
        /// <summary>
        /// ///Create a new instance of the class with instance data from a base class.
        /// </summary>
        /// <param name="customMonitoringObject"></param>
        /// <param name="managementGroup"></param>
        public MicrosoftSystemCenterNetworkDevice(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup) : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice"))
        {
            // Compares class names only; a source whose class has any other name, such as
            // System.Entity, is rejected before any value is copied.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a MicrosoftSystemCenterNetworkDevice object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            // InitVars has to run before the assignments below, because they read through the
            // property handles it resolves and the IPAddress setter writes into the dictionary it
            // creates.
            this.InitVars(managementGroup);

            // set all FIELDS in object
            this.MC_IPAddress = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_IPAddressProp);
            // set all PROPERTIES in object
            this.MC_Name = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            // Each value is cast to String; a null property value passes through as null, while a
            // non-string value throws InvalidCastException.
            this.MC_SystemDescription = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_SystemDescriptionProp);
            this.MC_SystemContact = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_SystemContactProp);
            this.MC_SystemLocation = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_SystemLocationProp);
            this.MC_SystemOID = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_SystemOIDProp);
            this.MC_CommunityString = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_CommunityStringProp);
            this.MC_Version = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_VersionProp);
            this.MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }
        
        /// <summary>
        /// ///Create a new instance of the class with instance data from a MonitoringObject.
        /// </summary>
        /// <param name="monitoringObject"></param>
        /// <param name="managementGroup"></param>
        public MicrosoftSystemCenterNetworkDevice(MonitoringObject monitoringObject, ManagementGroup managementGroup) : 
                base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice"))
        {
            // Same order as the copy constructor: handles and key dictionary first, then the
            // values; this constructor does no class-name check and copies from whatever object it
            // is given.
            this.InitVars(managementGroup);

            // set all FIELDS in object
            this.MC_IPAddress = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_IPAddressProp);
            // set all PROPERTIES in object
            this.MC_Name = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_NameProp);
            this.MC_SystemDescription = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_SystemDescriptionProp);
            this.MC_SystemContact = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_SystemContactProp);
            this.MC_SystemLocation = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_SystemLocationProp);
            this.MC_SystemOID = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_SystemOIDProp);
            this.MC_CommunityString = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_CommunityStringProp);
            this.MC_Version = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_VersionProp);
            this.MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }
        
        /// <summary>
        /// ///Create a new instance of the class with a given monitoring class.
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"></param>
        public MicrosoftSystemCenterNetworkDevice(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(monitoringClass)
        {
            // The base object uses the given class, but InitVars still resolves every property
            // handle from Microsoft.SystemCenter.NetworkDevice and System.Entity, whichever class
            // was passed in.
            this.InitVars(managementGroup);
        }
        
        #endregion

        #region Initialization
        private void InitVars(ManagementGroup managementGroup)
        {
            // Resolved first so that the DisplayName handle further down can be read from it.
            this.msEntityClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");
            // FIELDS for monitoring class
            this.mc_IPAddressProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("IPAddress");
            // PROPERTIES for monitoring class
            this.mc_NameProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("Name");
            this.mc_SystemDescriptionProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("SystemDescription");
            this.mc_SystemContactProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("SystemContact");
            this.mc_SystemLocationProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("SystemLocation");
            this.mc_SystemOIDProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("SystemOID");
            this.mc_CommunityStringProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("CommunityString");
            this.mc_VersionProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice").GetMonitoringProperty("Version");
            // DisplayName is taken from System.Entity rather than from the device class.
            this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");
            // KEYS for base class
            this.keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // Adds IPAddress as the only key, paired with the field's current value, which is null
            // in every constructor because no setter has run yet; CheckKeyValuesSet therefore
            // reports false until a key value arrives.
            this.keyValuePairs.Add(this.mc_IPAddressProp,this.mc_IPAddress);
        }
        #endregion

        #region Set Keys

        /// <summary>
        /// ///Sets the value of the key and throws an exception if the value is null or empty
        /// </summary>
        /// <param name="value"></param>
        public void SetKeyIPAddress(string value)
        {
            // Rejects null and the empty string; any other text, including whitespace, is accepted
            // and stored as the key.
            if ((value == null) || (value.ToString().Equals("")))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            
            // Goes through the property setter so the base object's value and the key dictionary
            // change together with the field.
            this.MC_IPAddress = value;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// ///CreateType and set its values based on the value of a monitoring class property
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="value"></param>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // Property ids are compared as strings with the GUID constants; Guid.ToString() yields
            // lowercase hyphenated text, the same format as the constants. For example, a handle
            // whose id is the IPADDRESS_GUID text routes to MC_IPAddress.
            switch (prop.Id.ToString())
            {
				case MicrosoftSystemCenterNetworkDevice.IPADDRESS_GUID:
				{
				    // The cast throws InvalidCastException for a non-string value; null is
				    // accepted and, for this key, marks the keys as unset again.
				    this.MC_IPAddress = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.NAME_GUID:
				{
				    this.MC_Name = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.SYSTEMDESCRIPTION_GUID:
				{
				    this.MC_SystemDescription = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.SYSTEMCONTACT_GUID:
				{
				    this.MC_SystemContact = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.SYSTEMLOCATION_GUID:
				{
				    this.MC_SystemLocation = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.SYSTEMOID_GUID:
				{
				    this.MC_SystemOID = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.COMMUNITYSTRING_GUID:
				{
				    this.MC_CommunityString = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.VERSION_GUID:
				{
				    this.MC_Version = (String)value;				    
				    break;
				}
				case MicrosoftSystemCenterNetworkDevice.DISPLAYNAME_GUID:
				{
				    this.MC_DisplayName = (String)value;				    
				    break;
				}
				default:
				{
				    // Properties this class does not mirror are passed straight to the base
				    // object, so no local field or key entry is touched.
				    base.SetMonitoringPropertyValue(prop, value);
				    break;
				}
            }
        }

        /// <summary>
        /// ///Gets the monitoring class associated with this generated class.
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <returns></returns>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "Microsoft.SystemCenter.NetworkDevice");
        }

        /// <summary>
        /// ///Checks whether all key values have been set
        /// </summary>
        /// <returns>true if keys have been set, false otherwise</returns>
        public bool CheckKeyValuesSet()
        {
            // True only when no key entry holds null; an empty string counts as set here, even
            // though SetKeyIPAddress would reject it.
            return !this.keyValuePairs.ContainsValue(null);            
        }

        /// <summary>
        /// ///Checks whether the display name has been set
        /// </summary>
        /// <returns></returns>
        public bool CheckDisplayNameSet()
        {
            // Returns the same flag as IsDisplayNameSet, so it stays true once any non-empty name
            // has been assigned.
            return this.isDisplayNameSet;
        }

        /// <summary>
        /// ///Gets all objects of this type in the datastore
        /// </summary>
        /// <param name="mg"></param>
        /// <returns></returns>
        public static List<MicrosoftSystemCenterNetworkDevice> GetGeneratedObjects(ManagementGroup mg)
        {
            List<MicrosoftSystemCenterNetworkDevice> ret = new List<MicrosoftSystemCenterNetworkDevice>();
            // One query per call; each returned object is wrapped through the MonitoringObject
            // constructor, which copies every mirrored property. If nothing matches, the result is
            // an empty list, not null.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                ret.Add(new MicrosoftSystemCenterNetworkDevice(mo, mg));
            }
            return ret;
        }

        /// <summary>
        /// ///Gets all objects of this type in the datastore filtered by the given criteria
        /// </summary>
        /// <param name="mg"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public static List<MicrosoftSystemCenterNetworkDevice> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<MicrosoftSystemCenterNetworkDevice> ret = new List<MicrosoftSystemCenterNetworkDevice>();
            // The criteria alone decide which objects come back; the results are not checked
            // against the NetworkDevice class before being wrapped.
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                ret.Add(new MicrosoftSystemCenterNetworkDevice(mo, mg));
            }
            return ret;
        }
        #endregion

    }
}
