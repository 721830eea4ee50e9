namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    using Microsoft.EnterpriseManagement.Configuration;
    using Microsoft.EnterpriseManagement.Monitoring;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    
    /// <summary>
    /// Generated class for the element of the management pack class DataONTAP.Controller
    /// </summary>
    public class Controller : Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject
    {
        /// <summary>
        /// Id for the SystemModel property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string SYSTEMMODEL_GUID = "15c836e4-eba0-e83f-4f7c-8a76f8e62f1b";
        /// <summary>
        /// Id for of the IpAddress property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string IPADDRESS_GUID = "5c6d1000-0200-745f-29cf-01ff12b26efc";
        /// <summary>
        /// Id for of the Name property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string NAME_GUID = "38eb488e-a007-0fb9-394c-de173441e6d5";
        /// <summary>
        /// Id for of the SerialNumber property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string SERIALNUMBER_GUID = "ee5ed432-b8ed-7b6e-4f17-cfd4f4ecfbbf";
        /// <summary>
        /// Id for of the Vendor property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string VENDOR_GUID = "95cdc6e3-7fa8-6613-0ea8-55cf714e39b3";
        /// <summary>
        /// Id for of the Version property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string VERSION_GUID = "a6baf3a3-854e-b02e-1f46-e04beb8c44a1";
        /// <summary>
        /// Id for of the PartnerName property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string PARTNERNAME_GUID = "38122af3-44ee-0dc5-1e3f-680bf25fe625";
        /// <summary>
        /// Id for of the CustomerSupportName property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string CUSTOMERSUPPORTNAME_GUID = "db336341-dbb0-ef7d-8718-9bd88cebb5b6";
        /// <summary>
        /// Id for of the CustomerSupportContact property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string CUSTOMERSUPPORTCONTACT_GUID = "449ff3aa-8b63-be02-90e2-6e6140861b55";
        /// <summary>
        /// Id for of the Clustered property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string CLUSTERED_GUID = "54e39b19-305a-dca7-c2d6-f02b8405c680";
        /// <summary>
        /// Id for of the FilerViewURL property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string FILERVIEWURL_GUID = "247bb15f-8eca-afb0-56ea-63a704b091ce";
        /// <summary>
        /// Id for of the SnmpCommunity property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string SNMPCOMMUNITY_GUID = "e4bdf3a9-349e-940a-3167-4aff357dea1f";
        /// <summary>
        /// Id for of the SupportURL property in the management pack class DataONTAP.Controller
        /// </summary>
        private const string SUPPORTURL_GUID = "8234b5db-9ff8-1d2c-89be-c577be98b1b1";
        /// <summary>
        /// Id for of the DisplayName property in the management pack class Microsoft.Windows.Entity
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        /// <summary>
        /// The management pack class System.Entity
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// valid flag for DisplayName
        /// </summary>
        private bool isDisplayNameSet = false;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.SystemModel
        /// </summary>
        private MonitoringClassProperty mc_SystemModelProp;
        /// <summary>
        /// The value of the property "SystemModel"
        /// </summary>
        private string mc_SystemModel;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.IpAddress
        /// </summary>
        private MonitoringClassProperty mc_IpAddressProp;
        /// <summary>
        /// The value of the property "IpAddress"
        /// </summary>
        private string mc_IpAddress;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.Name
        /// </summary>
        private MonitoringClassProperty mc_NameProp;
        /// <summary>
        /// The value of the property "Name"
        /// </summary>
        private string mc_Name;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.SerialNumber
        /// </summary>
        private MonitoringClassProperty mc_SerialNumberProp;
        /// <summary>
        /// The value of the property "SerialNumber"
        /// </summary>
        private string mc_SerialNumber;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.Vendor
        /// </summary>
        private MonitoringClassProperty mc_VendorProp;
        /// <summary>
        /// The value of the property "Vendor"
        /// </summary>
        private string mc_Vendor;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.Version
        /// </summary>
        private MonitoringClassProperty mc_VersionProp;
        /// <summary>
        /// The value of the property "Version"
        /// </summary>
        private string mc_Version;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.PartnerName
        /// </summary>
        private MonitoringClassProperty mc_PartnerNameProp;
        /// <summary>
        /// The value of the property "PartnerName"
        /// </summary>
        private string mc_PartnerName;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.CustomerSupportName
        /// </summary>
        private MonitoringClassProperty mc_CustomerSupportNameProp;
        /// <summary>
        /// The value of the property "CustomerSupportName"
        /// </summary>
        private string mc_CustomerSupportName;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.CustomerSupportContact
        /// </summary>
        private MonitoringClassProperty mc_CustomerSupportContactProp;
        /// <summary>
        /// The value of the property "CustomerSupportContact"
        /// </summary>
        private string mc_CustomerSupportContact;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.Clustered
        /// </summary>
        private MonitoringClassProperty mc_ClusteredProp;
        /// <summary>
        /// The value of the property "Clustered"
        /// </summary>
        private string mc_Clustered;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.FilerViewURL
        /// </summary>
        private MonitoringClassProperty mc_FilerViewURLProp;
        /// <summary>
        /// The value of the property "FilerViewURL"
        /// </summary>
        private string mc_FilerViewURL;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.SnmpCommunity
        /// </summary>
        private MonitoringClassProperty mc_SnmpCommunityProp;
        /// <summary>
        /// The value of the property "SnmpCommunity"
        /// </summary>
        private string mc_SnmpCommunity;
        /// <summary>
        /// The management pack class property DataONTAP.Controller.SupportURL
        /// </summary>
        private MonitoringClassProperty mc_SupportURLProp;
        /// <summary>
        /// The value of the property "SupportURL"
        /// </summary>
        private string mc_SupportURL;
        /// <summary>
        /// The management pack class property Microsoft.Windows.Entity.DisplayName
        /// </summary>
        private MonitoringClassProperty mc_DisplayNameProp;
        /// <summary>
        /// The value of the property "DisplayName"
        /// </summary>
        private string mc_DisplayName;
        /// <summary>
        /// Key-Value Pair of the key properties
        /// </summary>
        private Dictionary<MonitoringClassProperty, object> keyValuePairs;
        /// <summary>
        /// Gets or sets a value indicating whether is display name set.
        /// </summary>
        /// <value>
        /// <c>true</c> if is display name set; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisplayNameSet
        {
            get
            {
                return this.isDisplayNameSet;
            }
        }
        /// <summary>
        /// The value of the property "SystemModel"
        /// </summary>
        public string MC_SystemModel
        {
            get
            {
                return this.mc_SystemModel;
            }
            set
            {
                this.mc_SystemModel = value;
                base.SetMonitoringPropertyValue(this.mc_SystemModelProp, value);
            }
        }
        /// <summary>
        /// The value of the property "IpAddress"
        /// </summary>
        public string MC_IpAddress
        {
            get
            {
                return this.mc_IpAddress;
            }
            set
            {
                this.mc_IpAddress = value;
                base.SetMonitoringPropertyValue(this.mc_IpAddressProp, value);
                // The key dictionary is kept in step here, so CheckKeyValuesSet sees the new
                // address; IpAddress is the only key property, so no other setter touches
                // keyValuePairs.
                keyValuePairs[mc_IpAddressProp] = value;
            }
        }
        /// <summary>
        /// The value of the property "Name"
        /// </summary>
        public string MC_Name
        {
            get
            {
                return this.mc_Name;
            }
            set
            {
                this.mc_Name = value;
                base.SetMonitoringPropertyValue(this.mc_NameProp, value);
            }
        }
        /// <summary>
        /// The value of the property "SerialNumber"
        /// </summary>
        public string MC_SerialNumber
        {
            get
            {
                return this.mc_SerialNumber;
            }
            set
            {
                this.mc_SerialNumber = value;
                base.SetMonitoringPropertyValue(this.mc_SerialNumberProp, value);
            }
        }
        /// <summary>
        /// The value of the property "Vendor"
        /// </summary>
        public string MC_Vendor
        {
            get
            {
                return this.mc_Vendor;
            }
            set
            {
                this.mc_Vendor = value;
                base.SetMonitoringPropertyValue(this.mc_VendorProp, value);
            }
        }
        /// <summary>
        /// The value of the property "Version"
        /// </summary>
        public string MC_Version
        {
            get
            {
                return this.mc_Version;
            }
            set
            {
                this.mc_Version = value;
                base.SetMonitoringPropertyValue(this.mc_VersionProp, value);
            }
        }
        /// <summary>
        /// The value of the property "PartnerName"
        /// </summary>
        public string MC_PartnerName
        {
            get
            {
                return this.mc_PartnerName;
            }
            set
            {
                this.mc_PartnerName = value;
                base.SetMonitoringPropertyValue(this.mc_PartnerNameProp, value);
            }
        }
        /// <summary>
        /// The value of the property "CustomerSupportName"
        /// </summary>
        public string MC_CustomerSupportName
        {
            get
            {
                return this.mc_CustomerSupportName;
            }
            set
            {
                this.mc_CustomerSupportName = value;
                base.SetMonitoringPropertyValue(this.mc_CustomerSupportNameProp, value);
            }
        }
        /// <summary>
        /// The value of the property "CustomerSupportContact"
        /// </summary>
        public string MC_CustomerSupportContact
        {
            get
            {
                return this.mc_CustomerSupportContact;
            }
            set
            {
                this.mc_CustomerSupportContact = value;
                base.SetMonitoringPropertyValue(this.mc_CustomerSupportContactProp, value);
            }
        }
        /// <summary>
        /// The value of the property "Clustered"
        /// </summary>
        public string MC_Clustered
        {
            get
            {
                return this.mc_Clustered;
            }
            set
            {
                this.mc_Clustered = value;
                base.SetMonitoringPropertyValue(this.mc_ClusteredProp, value);
            }
        }
        /// <summary>
        /// The value of the property "FilerViewURL"
        /// </summary>
        public string MC_FilerViewURL
        {
            get
            {
                return this.mc_FilerViewURL;
            }
            set
            {
                this.mc_FilerViewURL = value;
                base.SetMonitoringPropertyValue(this.mc_FilerViewURLProp, value);
            }
        }
        /// <summary>
        /// The value of the property "SnmpCommunity"
        /// </summary>
        public string MC_SnmpCommunity
        {
            get
            {
                return this.mc_SnmpCommunity;
            }
            set
            {
                this.mc_SnmpCommunity = value;
                base.SetMonitoringPropertyValue(this.mc_SnmpCommunityProp, value);
            }
        }
        /// <summary>
        /// The value of the property "SupportURL"
        /// </summary>
        public string MC_SupportURL
        {
            get
            {
                return this.mc_SupportURL;
            }
            set
            {
                this.mc_SupportURL = value;
                base.SetMonitoringPropertyValue(this.mc_SupportURLProp, value);
            }
        }
        /// <summary>
        /// The value of the property "DisplayName"
        /// </summary>
        public string MC_DisplayName
        {
            get
            {
                return this.mc_DisplayName;
            }
            set
            {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // The flag is only ever raised: setting a null or empty name later leaves it true,
                // so it records that a non-empty name was given at some point, not that the
                // current one is non-empty.
                if ((value != null))
                {
                    if (!value.ToString().Equals(""))
                    {
                        this.isDisplayNameSet = true;
                    }
                }
            }
        }
        /// <summary>
        /// Gets the key value pairs.
        /// </summary>
        /// <value>
        /// The key value pairs.
        /// </value>
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get
            {
                return this.keyValuePairs;
            }
        }
        /// <summary>
        /// Creates an instance of the Controller Class of DataONTAP.Controller Class with the Specified ManagementGroup
        /// </summary>
        /// <param name="managementGroup">ManagementGroup to use in creating Controller Class of DataONTAP.Controller</param>
        public Controller(Microsoft.EnterpriseManagement.ManagementGroup managementGroup) : 
                base(SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller"))
        {
            this.InitVars(managementGroup);
        }
        /// <summary>
        /// Creates an instance of the Controller Class of DataONTAP.Controller Class with the Specified ManagementGroup and CustomMonitering Object
        /// </summary>
        /// <param name="customMonitoringObject">CustomMonitoringObject to use in creating Controller Class of DataONTAP.Controller</param>
        /// <param name="managementGroup">ManagementGroup to use in creating Controller Class of DataONTAP.Controller</param>
        public Controller(Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject customMonitoringObject, Microsoft.EnterpriseManagement.ManagementGroup managementGroup) : 
                base(SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller"))
        {
            // Classes are compared by Name only, so an object of any class with the same name
            // passes; a different class is refused before any property is read.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new System.InvalidCastException("Cannot create a Controller object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }
            // Every value is copied through the MC_ setters rather than into the fields, so the
            // base property bag, the key dictionary and the display-name flag are all filled as
            // they would be for a caller.
            this.InitVars(managementGroup);
            this.MC_SystemModel = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_SystemModelProp)));
            this.MC_IpAddress = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_IpAddressProp)));
            this.MC_Name = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_NameProp)));
            this.MC_SerialNumber = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_SerialNumberProp)));
            this.MC_Vendor = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_VendorProp)));
            this.MC_Version = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_VersionProp)));
            this.MC_PartnerName = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_PartnerNameProp)));
            this.MC_CustomerSupportName = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_CustomerSupportNameProp)));
            this.MC_CustomerSupportContact = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_CustomerSupportContactProp)));
            this.MC_Clustered = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_ClusteredProp)));
            this.MC_FilerViewURL = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_FilerViewURLProp)));
            this.MC_SnmpCommunity = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_SnmpCommunityProp)));
            this.MC_SupportURL = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_SupportURLProp)));
            this.MC_DisplayName = ((string)(customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp)));
        }
        /// <summary>
        /// Creates an instance of the Controller Class of DataONTAP.Controller Class with the Specified ManagementGroup and MonitoringObject
        /// </summary>
        /// <param name="monitoringObject">MonitoringObject to use in creating Controller Class of DataONTAP.Controller</param>
        /// <param name="managementGroup">ManagementGroup to use in creating Controller Class of DataONTAP.Controller</param>
        public Controller(Microsoft.EnterpriseManagement.Monitoring.MonitoringObject monitoringObject, Microsoft.EnterpriseManagement.ManagementGroup managementGroup) : 
                base(SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller"))
        {
            // Unlike the CustomMonitoringObject overload, this one does not check the class of
            // monitoringObject before reading its properties.
            this.InitVars(managementGroup);
            this.MC_SystemModel = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_SystemModelProp)));
            this.MC_IpAddress = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_IpAddressProp)));
            this.MC_Name = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_NameProp)));
            this.MC_SerialNumber = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_SerialNumberProp)));
            this.MC_Vendor = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_VendorProp)));
            this.MC_Version = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_VersionProp)));
            this.MC_PartnerName = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_PartnerNameProp)));
            this.MC_CustomerSupportName = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_CustomerSupportNameProp)));
            this.MC_CustomerSupportContact = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_CustomerSupportContactProp)));
            this.MC_Clustered = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_ClusteredProp)));
            this.MC_FilerViewURL = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_FilerViewURLProp)));
            this.MC_SnmpCommunity = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_SnmpCommunityProp)));
            this.MC_SupportURL = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_SupportURLProp)));
            this.MC_DisplayName = ((string)(monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp)));
        }
        /// <summary>
        /// Creates an instance of the Controller Class of DataONTAP.Controller Class with the Specified ManagementGroup and MonitoringClass
        /// </summary>
        /// <param name="managementGroup">ManagementGroup to use in creating Controller Class of DataONTAP.Controller</param>
        /// <param name="monitoringClass">MonitoringClass to use in creating Controller Class of DataONTAP.Controller</param>
        public Controller(Microsoft.EnterpriseManagement.ManagementGroup managementGroup, Microsoft.EnterpriseManagement.Configuration.MonitoringClass monitoringClass) : 
                base(monitoringClass)
        {
            // Uses the given class for the base object but still reads property handles from
            // DataONTAP.Controller in InitVars.
            this.InitVars(managementGroup);
        }
        /// <summary>
        /// Initializes the variables.
        /// </summary>
        /// <param name="managementGroup">The management group.</param>
        private void InitVars(Microsoft.EnterpriseManagement.ManagementGroup managementGroup)
        {
            msEntityClass = SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");
            // Each handle is looked up by the property's name in the management pack, so a renamed
            // property in the pack gives a failed lookup here.
            mc_SystemModelProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("systemModel");
            mc_IpAddressProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("ipAddress");
            mc_NameProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("name");
            mc_SerialNumberProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("serialNumber");
            mc_VendorProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("vendor");
            mc_VersionProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("version");
            mc_PartnerNameProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("partnerName");
            mc_CustomerSupportNameProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("customerSupportName");
            mc_CustomerSupportContactProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("customerSupportContact");
            mc_ClusteredProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("clustered");
            mc_FilerViewURLProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("filerViewURL");
            mc_SnmpCommunityProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("snmpCommunity");
            mc_SupportURLProp = SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller").GetMonitoringProperty("supportURL");
            // DisplayName lives on System.Entity, not on DataONTAP.Controller, so its handle comes
            // from msEntityClass.
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            // The key entry starts as mc_IpAddress, which is null at this point in a fresh object,
            // so CheckKeyValuesSet returns false until an address is set. InitVars must run before
            // any MC_ setter, since the setters use the property handles and the dictionary made
            // here.
            keyValuePairs = new Dictionary<MonitoringClassProperty, object>(); keyValuePairs.Add(mc_IpAddressProp, mc_IpAddress);
        }
        /// <summary>
        /// Sets the key property IpAddress.
        /// </summary>
        /// <param name="value">strValue of the key</param>
        public void SetKeyIpAddress(string value)
        {
            if ((value == null))
            {
                // Null and empty input both throw ArgumentException; for null the message shows an
                // empty slot where the value would be.
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            if (value.ToString().Equals(""))
            {
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            this.MC_IpAddress = value;
        }
        /// <summary>
        /// Override for SetMonitoringPropertyValue
        /// </summary>
        /// <param name="value">object to set</param>
        /// <param name="prop">Which parameter to set</param>
        public void SetMonitoringPropertyValue(Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty prop, object value)
        {
            // Dispatch is on the string form of the property Id, which must match the lowercase
            // hyphenated form of the GUID constants; a property whose Id is not listed goes to the
            // base unchanged and is not mirrored in any field.
            switch (prop.Id.ToString())
            {
                case SYSTEMMODEL_GUID:
                    // The cast throws InvalidCastException when value is not a string; null passes
                    // through.
                    this.MC_SystemModel = ((string)(value));
                    break;
                case IPADDRESS_GUID:
                    this.MC_IpAddress = ((string)(value));
                    break;
                case NAME_GUID:
                    this.MC_Name = ((string)(value));
                    break;
                case SERIALNUMBER_GUID:
                    this.MC_SerialNumber = ((string)(value));
                    break;
                case VENDOR_GUID:
                    this.MC_Vendor = ((string)(value));
                    break;
                case VERSION_GUID:
                    this.MC_Version = ((string)(value));
                    break;
                case PARTNERNAME_GUID:
                    this.MC_PartnerName = ((string)(value));
                    break;
                case CUSTOMERSUPPORTNAME_GUID:
                    this.MC_CustomerSupportName = ((string)(value));
                    break;
                case CUSTOMERSUPPORTCONTACT_GUID:
                    this.MC_CustomerSupportContact = ((string)(value));
                    break;
                case CLUSTERED_GUID:
                    this.MC_Clustered = ((string)(value));
                    break;
                case FILERVIEWURL_GUID:
                    this.MC_FilerViewURL = ((string)(value));
                    break;
                case SNMPCOMMUNITY_GUID:
                    this.MC_SnmpCommunity = ((string)(value));
                    break;
                case SUPPORTURL_GUID:
                    this.MC_SupportURL = ((string)(value));
                    break;
                case DISPLAYNAME_GUID:
                    this.MC_DisplayName = ((string)(value));
                    break;
                default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }
        /// <summary>
		/// Get the class by management group.
		/// </summary>
		/// <returns>
        /// A reference to the MonitoringClass instance for the specified ManagementGroup
        /// </returns>
		/// <param name="managementGroup">management group</param>
		/// <exception cref="ArgumentNullException">managementGroup is null.</exception> 
        /// <exception cref="ArgumentException">management pack object not found.</exception> 
		public static Microsoft.EnterpriseManagement.Configuration.MonitoringClass GetMonitoringClass(Microsoft.EnterpriseManagement.ManagementGroup managementGroup)
        {
            return (SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller"));
        }
        /// <summary>
        /// Checks KeyValuePairs are set for current object
        /// </summary>
        /// <returns>
        /// true if no key value is null
        /// </returns>
        public bool CheckKeyValuesSet()
        {
            // True only when no key value is null; an empty string counts as set here, even though
            // SetKeyIpAddress would refuse it.
            return !keyValuePairs.ContainsValue(null);
        }
        /// <summary>
        /// Checks to see if DisplayName is created
        /// </summary>
        /// <returns>
        /// true if the DisplayName is set
        /// </returns>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }
        /// <summary>
        /// Fetches already discovered controller objects
        /// </summary>
        /// <returns>
        /// The list of Controller objects
        /// </returns>
        public static List<Controller> GetGeneratedObjects(Microsoft.EnterpriseManagement.ManagementGroup mg)
        {
            List<Controller> objects = new List<Controller>();
            // Each returned object is wrapped with its properties copied, so changes to the list
            // items do not reach the management group.
            foreach (MonitoringObject gen in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                objects.Add(new Controller(gen, mg));
            }
            return objects;
        }
        /// <summary>
        /// Fetches already discovered controller objects depending of the Criteria Specified
        /// </summary>
        /// <returns>
        /// The list of Controller objects
        /// </returns>
        public static List<Controller> GetGeneratedObjects(Microsoft.EnterpriseManagement.ManagementGroup mg, Microsoft.EnterpriseManagement.Monitoring.MonitoringObjectCriteria criteria)
        {
            List<Controller> objects = new List<Controller>();
            // The criteria decide which objects come back; every result is wrapped as a Controller
            // without any check on its class.
            foreach (MonitoringObject gen in mg.GetMonitoringObjects(criteria))
            {
                objects.Add(new Controller(gen, mg));
            }
            return objects;
        }
    }
}
