using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.Generated.Windows;

#pragma warning disable

namespace GaldaLor.OM.Library.Generated.Windows
{
    /// <summary>
    /// This is the object representation of the Microsoft.Windows.Computer instance.
    /// </summary>
    public class MicrosoftWindowsComputer : CustomMonitoringObject
    {
        #region Private Members

        /// <summary>
        /// Attribute vars for MicrosoftWindowsComputer
        /// </summary>
        private const string PRINCIPALNAME_GUID = "5c324096-d928-76db-e9e7-e629dcc261b1";
        /// <summary>
        /// These ids are compared with MonitoringClassProperty.Id in SetMonitoringPropertyValue.
        /// They must equal the ids of the matching properties in the management group, or the
        /// switch falls through to the base setter.
        /// </summary>
        private const string DNSNAME_GUID = "d3b003ee-7bb7-6456-2d45-c2e764df37a6";
        private const string NETBIOSCOMPUTERNAME_GUID = "879a4dee-444f-186b-cc6f-2e9cb89d87c3";
        private const string NETBIOSDOMAINNAME_GUID = "756493d6-f2a2-4f35-8970-953d7c828cd0";
        private const string IPADDRESS_GUID = "f97e7c31-f713-e2a6-0450-239a62363651";
        private const string NETWORKNAME_GUID = "8f538d63-86da-c149-3c84-1f1aace2f930";
        private const string ACTIVEDIRECTORYOBJECTSID_GUID = "488183e9-d2bb-2dd8-b872-18a20a1c9fa6";
        private const string ISVIRTUALMACHINE_GUID = "6832a546-b39d-aff8-94e1-660bbd336687";
        private const string DOMAINDNSNAME_GUID = "9f2cafc8-7a18-1c76-b709-d51b01d3b3d3";
        private const string ORGANIZATIONALUNIT_GUID = "bfdf9a0d-3393-a720-f24a-17ea701eb77a";
        private const string FORESTDNSNAME_GUID = "1704a09d-8063-021a-9b80-2c47622ecf0f";
        private const string ACTIVEDIRECTORYSITE_GUID = "4a1e1c69-c659-af91-e7a8-d886008032f3";
        /// <summary>
        /// DisplayName belongs to System.Entity, so this id is that class's property id.
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        /// <summary>
        /// Variables needed for the object
        /// </summary>
        private MonitoringClass msEntityClass;
        /// <summary>
        /// This becomes true once a non-empty display name is assigned and is never cleared.
        /// </summary>
        private Boolean isDisplayNameSet = false;
        

        /// <summary>
        /// References to needed attribute monitoring classes. Also holds a
        /// reference to the corresponding attribute value
        /// </summary>
        private MonitoringClassProperty mc_PrincipalNameProp;
        private String mc_PrincipalName;
        private MonitoringClassProperty mc_DNSNameProp;
        private String mc_DNSName;
        private MonitoringClassProperty mc_NetbiosComputerNameProp;
        private String mc_NetbiosComputerName;
        private MonitoringClassProperty mc_NetbiosDomainNameProp;
        private String mc_NetbiosDomainName;
        private MonitoringClassProperty mc_IPAddressProp;
        private String mc_IPAddress;
        private MonitoringClassProperty mc_NetworkNameProp;
        private String mc_NetworkName;
        private MonitoringClassProperty mc_ActiveDirectoryObjectSidProp;
        private String mc_ActiveDirectoryObjectSid;
        private MonitoringClassProperty mc_IsVirtualMachineProp;
        /// <summary>
        /// The type is Boolean, not nullable, so an absent value reads as false.
        /// </summary>
        private Boolean mc_IsVirtualMachine;
        private MonitoringClassProperty mc_DomainDnsNameProp;
        private String mc_DomainDnsName;
        private MonitoringClassProperty mc_OrganizationalUnitProp;
        private String mc_OrganizationalUnit;
        private MonitoringClassProperty mc_ForestDnsNameProp;
        private String mc_ForestDnsName;
        private MonitoringClassProperty mc_ActiveDirectorySiteProp;
        private String mc_ActiveDirectorySite;
        private MonitoringClassProperty mc_DisplayNameProp;
        private String mc_DisplayName;
        #endregion
        /// <summary>
        /// IsDisplayNameSet
        /// </summary>
        public bool IsDisplayNameSet
        {
            // This is the same flag that CheckDisplayNameSet returns.
            get { return this.isDisplayNameSet;} 
        }



        /// <summary>
        /// All public properties
        /// </summary>
        public String MC_PrincipalName
        {
            get { return mc_PrincipalName; }
            set
            {
                mc_PrincipalName = value;
                base.SetMonitoringPropertyValue(this.mc_PrincipalNameProp, value);  //call ApplicationProperty setter with new value
                // This keeps the key dictionary in step with the principal name. It is the only
                // setter that does so, because PrincipalName is the only entry in keyValuePairs.
                // The indexer overwrites the entry, so repeated sets never add duplicates.
                this.keyValuePairs[this.mc_PrincipalNameProp] = value; 
            }
        }
        public String MC_DNSName
        {
            get { return mc_DNSName; }
            set
            {
                // Assigning null is allowed here. Only SetKeyPrincipalName checks its input.
                mc_DNSName = value;
                base.SetMonitoringPropertyValue(this.mc_DNSNameProp, value);
            }
        }
        public String MC_NetbiosComputerName
        {
            get { return mc_NetbiosComputerName; }
            set
            {
                mc_NetbiosComputerName = value;
                base.SetMonitoringPropertyValue(this.mc_NetbiosComputerNameProp, value);
            }
        }
        public String MC_NetbiosDomainName
        {
            get { return mc_NetbiosDomainName; }
            set
            {
                mc_NetbiosDomainName = value;
                base.SetMonitoringPropertyValue(this.mc_NetbiosDomainNameProp, value);
            }
        }
        public String MC_IPAddress
        {
            get { return mc_IPAddress; }
            set
            {
                mc_IPAddress = value;
                base.SetMonitoringPropertyValue(this.mc_IPAddressProp, value);
            }
        }
        public String MC_NetworkName
        {
            get { return mc_NetworkName; }
            set
            {
                mc_NetworkName = value;
                base.SetMonitoringPropertyValue(this.mc_NetworkNameProp, value);
            }
        }
        public String MC_ActiveDirectoryObjectSid
        {
            get { return mc_ActiveDirectoryObjectSid; }
            set
            {
                this.mc_ActiveDirectoryObjectSid = value;
                base.SetMonitoringPropertyValue(this.mc_ActiveDirectoryObjectSidProp, value);
            }
        }
        public Boolean MC_IsVirtualMachine
        {
            get { return mc_IsVirtualMachine; }
            set
            {
                mc_IsVirtualMachine = value;
                base.SetMonitoringPropertyValue(this.mc_IsVirtualMachineProp, value);
            }
        }
        public String MC_DomainDnsName
        {
            get { return mc_DomainDnsName; }
            set
            {
                mc_DomainDnsName = value;
                base.SetMonitoringPropertyValue(this.mc_DomainDnsNameProp, value);
            }
        }
        public String MC_OrganizationalUnit
        {
            get { return mc_OrganizationalUnit; }
            set
            {
                mc_OrganizationalUnit = value;
                base.SetMonitoringPropertyValue(this.mc_OrganizationalUnitProp, value);
            }
        }
        public String MC_ForestDnsName
        {
            get { return mc_ForestDnsName; }
            set
            {
                mc_ForestDnsName = value;
                base.SetMonitoringPropertyValue(this.mc_ForestDnsNameProp, value);
            }
        }
        public String MC_ActiveDirectorySite
        {
            get { return mc_ActiveDirectorySite; }
            set
            {
                mc_ActiveDirectorySite = value;
                base.SetMonitoringPropertyValue(this.mc_ActiveDirectorySiteProp, value);
            }
        }
        public String MC_DisplayName
        {
            get { return mc_DisplayName; }
            set
            {
                mc_DisplayName = value;
                base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                // The flag only ever moves to true. Assigning null or an empty string afterwards
                // leaves it true. The constructors assign the display name read from the source
                // object, so a source without one leaves the flag false.
                if (null != value && !value.ToString().Equals("")){ this.isDisplayNameSet = true;} //if the value isn't empty or null, set value has been set to true
            }
        }

        /// <summary>
        /// A dictionary to hold the key value pairs. Can be used to conveniently iterate through
        /// all of the properties of this object
        /// </summary>
        Dictionary<MonitoringClassProperty, Object> keyValuePairs; 

        /// <summary>
        /// The keyValuePairs
        /// </summary>
        public Dictionary<MonitoringClassProperty, Object> KeyValuePairs
        {
            // The live dictionary is returned, so callers that change it also affect
            // CheckKeyValuesSet.
            get { return this.keyValuePairs; }
        }

        #region Constructors

        /// <summary>
        /// Default constructor for MC
        /// </summary>
        public MicrosoftWindowsComputer(ManagementGroup managementGroup): base(Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer")) //managementGroup parameter is used in Init Vars
        {
            // Only the class and property handles are prepared here. The instance starts with no
            // principal name, so its key check fails until SetKeyPrincipalName or MC_PrincipalName
            // is used.
            InitVars(managementGroup);
        }

        /// <summary>
        /// Constructor used for casting from CustomMonitoringObject. Copies
        /// all properties exactly
        /// </summary>
        /// <param name="customMonitoringObject">The object to cast down</param>
        public MicrosoftWindowsComputer(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup): base(Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer"))
        {
            // The class name of the source must match exactly. Otherwise the property reads below
            // would be made against a class that may not declare them.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a MicrosoftWindowsComputer object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            InitVars(managementGroup);

            //Gets the value of the attributes from the custom monitoring object. Some may cause exceptions, some may not
            MC_PrincipalName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_PrincipalNameProp);
            MC_DNSName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DNSNameProp);
            MC_NetbiosComputerName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NetbiosComputerNameProp);
            MC_NetbiosDomainName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NetbiosDomainNameProp);
            MC_IPAddress = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_IPAddressProp);
            MC_NetworkName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_NetworkNameProp);
            MC_ActiveDirectoryObjectSid = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ActiveDirectoryObjectSidProp);
            try
            {
                // Unboxing a null object straight to Boolean throws NullReferenceException, not
                // InvalidCastException. If the source has no IsVirtualMachine value, the exception
                // is swallowed and the property keeps its default of false.
                MC_IsVirtualMachine = (Boolean)customMonitoringObject.GetMonitoringPropertyValue(this.mc_IsVirtualMachineProp);
            }
            catch (NullReferenceException) { } //this one doesn't always work. Go figure
            MC_DomainDnsName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DomainDnsNameProp);
            MC_OrganizationalUnit = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_OrganizationalUnitProp);
            MC_ForestDnsName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ForestDnsNameProp);
            MC_ActiveDirectorySite = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ActiveDirectorySiteProp);
            MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// A constructor used for creating an MicrosoftWindowsComputer object from 
        /// a MonitoringObject of the same type. This is used when getting alerts
        /// and attempting to retrieve the original monitoring object
        /// </summary>
        public MicrosoftWindowsComputer(MonitoringObject monitoringObject, ManagementGroup managementGroup): base(Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer"))
        {
            
            //Copies the values from the custom obj into this obj properties

            InitVars(managementGroup);

            // Values are copied through the public setters, so each one is also pushed into the
            // base object. The principal name also lands in keyValuePairs, which makes
            // CheckKeyValuesSet true whenever the source has one.
            MC_PrincipalName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_PrincipalNameProp);
            MC_DNSName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_DNSNameProp);
            MC_NetbiosComputerName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_NetbiosComputerNameProp);
            MC_NetbiosDomainName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_NetbiosDomainNameProp);
            MC_IPAddress = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_IPAddressProp);
            MC_NetworkName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_NetworkNameProp);
            MC_ActiveDirectoryObjectSid = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_ActiveDirectoryObjectSidProp);
            try
            {
                // Same as above: a null IsVirtualMachine value leaves the property at false
                // instead of failing the whole copy.
                MC_IsVirtualMachine = (Boolean)monitoringObject.GetMonitoringPropertyValue(this.mc_IsVirtualMachineProp);
            }
            catch (NullReferenceException) { } //this one doesn't always work. Go figure
            MC_DomainDnsName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_DomainDnsNameProp);
            MC_OrganizationalUnit = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_OrganizationalUnitProp);
            MC_ForestDnsName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_ForestDnsNameProp);
            MC_ActiveDirectorySite = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_ActiveDirectorySiteProp);
            // The display name is copied last. IsDisplayNameSet therefore reflects only whether
            // the source had a non-empty DisplayName.
            MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
        }

        /// <summary>
        /// Used to initialize an instance of this class with a monitoring class
        /// Particularly when calling GetMonitoringClass without wanting to create
        /// an actual instance of the class in SCOM in the provided management group
        /// </summary>
        /// <param name="managementGroup">The management group of the monitoring class</param>
        /// <param name="monitoringClass">The monitoring class to serve as the base</param>
        public MicrosoftWindowsComputer(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(monitoringClass)
        {
            // This constructor assigns no values. All MC_ properties stay null or false, and
            // CheckKeyValuesSet stays false until a principal name is set.
            InitVars(managementGroup);
        }
        #endregion


        /// <summary>
        /// All of the variables needed to iterate through all of the 
        /// properties and boolean variables are set here
        /// </summary>
        /// <param name="managementGroup">The management group</param>
        private void InitVars(ManagementGroup managementGroup)
        {
            this.msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");

            // Each lookup asks Utils for the Microsoft.Windows.Computer class again. If a property
            // name is missing from that class, this field may end up null.
            this.mc_PrincipalNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("PrincipalName");
            this.mc_DNSNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("DNSName");
            this.mc_NetbiosComputerNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("NetbiosComputerName");
            this.mc_NetbiosDomainNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("NetbiosDomainName");
            this.mc_IPAddressProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("IPAddress");
            this.mc_NetworkNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("NetworkName");
            this.mc_ActiveDirectoryObjectSidProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("ActiveDirectoryObjectSid");
            this.mc_IsVirtualMachineProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("IsVirtualMachine");
            this.mc_DomainDnsNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("DomainDnsName");
            this.mc_OrganizationalUnitProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("OrganizationalUnit");
            this.mc_ForestDnsNameProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("ForestDnsName");
            this.mc_ActiveDirectorySiteProp = Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer").GetMonitoringProperty("ActiveDirectorySite");
            // DisplayName is declared on System.Entity, not on Microsoft.Windows.Computer, so it
            // is looked up on msEntityClass.
            this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");

            //Initializes the key value pairs for Windows Computer
            this.keyValuePairs = new Dictionary<MonitoringClassProperty, Object>();
            // Only PrincipalName is tracked as a key. It starts as null here, so CheckKeyValuesSet
            // returns false until a non-null principal name is assigned.
            this.keyValuePairs.Add(this.mc_PrincipalNameProp, this.mc_PrincipalName);
           
        }
        /// <summary>
        /// Used for setting the value of the first key
        /// </summary>
        /// <param name="value">The value of the first key</param>
        public void SetKeyPrincipalName(String value)
        {
            // The key must be non-empty. Null or "" is rejected with ArgumentException, and the
            // message then shows an empty spot where the value would be.
            if (null == value || value.ToString().Equals(""))
            {
                throw new System.ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            // This goes through the property setter, so the base value and the key dictionary are
            // both updated.
            this.MC_PrincipalName = value;
        }

        /// <summary>
        /// This method provides a convenient way to sets the value of a particular property
        /// If it can't find a MonitoringClassProperty that matches the Key provided it will 
        /// then call down to the base class to actually set the value;
        /// </summary>
        /// <param name="prop">The key</param>
        /// <param name="value">The new value to set</param>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, Object value)
        {
            // Guid.ToString() yields the lowercase hyphenated form, for example
            // "5c324096-d928-76db-e9e7-e629dcc261b1". The constants above must keep exactly that
            // form for a case to match.
            switch (prop.Id.ToString())
            {
                case PRINCIPALNAME_GUID:
                    // Routing through the typed property keeps the cached field, the base value
                    // and, for the principal name, the key dictionary consistent. Setting the base
                    // directly would update only the base.
                    this.MC_PrincipalName = (String)value;
                    break;
                case DNSNAME_GUID:
                    this.MC_DNSName = (String)value;
                    break;
                case NETBIOSCOMPUTERNAME_GUID:
                    this.MC_NetbiosComputerName = (String)value;
                    break;
                case NETBIOSDOMAINNAME_GUID:
                    this.MC_NetbiosDomainName = (String)value;
                    break;
                case IPADDRESS_GUID:
                    this.MC_IPAddress = (String)value;
                    break;
                case NETWORKNAME_GUID:
                    this.MC_NetworkName = (String)value;
                    break;
                case ACTIVEDIRECTORYOBJECTSID_GUID:
                    this.MC_ActiveDirectoryObjectSid = (String)value;
                    break;
                case ISVIRTUALMACHINE_GUID:
                    // Casting null or a non-Boolean here throws. Only a boxed Boolean is accepted.
                    this.MC_IsVirtualMachine = (Boolean)value;
                    break;
                case DOMAINDNSNAME_GUID:
                    this.MC_DomainDnsName = (String)value;
                    break;
                case ORGANIZATIONALUNIT_GUID:
                    this.MC_OrganizationalUnit = (String)value;
                    break;
                case FORESTDNSNAME_GUID:
                    this.MC_ForestDnsName = (String)value;
                    break;
                case ACTIVEDIRECTORYSITE_GUID:
                    this.MC_ActiveDirectorySite = (String)value;
                    break;
                case DISPLAYNAME_GUID:
                    // Passing through MC_DisplayName also updates IsDisplayNameSet when the value
                    // is non-empty.
                    this.MC_DisplayName = (String)value;
                    break;
                default:
                    // Properties that this class does not wrap are handed to the base class
                    // unchanged.
                    base.SetMonitoringPropertyValue(prop, value); //This will throw an exception if the property is bad
                    break;
            }
        }

        /// <summary>
        /// Gets the monitoring class associated with this type
        /// </summary>
        /// <param name="managementGroup">The management group which this monitoring class exists in</param>
        /// <returns>The monitoring class associated with this class type. Null if it doesn't exist</returns>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            // Every constructor and InitVars resolve the class by this same name.
            return Utils.GetMonitoringClass(managementGroup, "Microsoft.Windows.Computer");
        }

        /// <summary>
        /// This method returns a boolean that indicates whether or not a 
        /// variable has not been initialized in the keyValuePairs Dictionary.
        /// This is used for checking whether or not an instance has all of it's
        /// key properties set
        /// </summary>
        /// <returns>TRUE: values all set to non-null, FALSE: one or more null values detected</returns>
        public Boolean CheckKeyValuesSet()
        {
            // This is true only when no tracked key is null. With PrincipalName as the sole entry,
            // it comes down to whether that name is non-null. An empty string still counts as set.
            return !this.keyValuePairs.ContainsValue(null);
        }

        /// <summary>
        /// This method returns a boolean that indicates whether or not the
        /// DisplayName variable has been set. This is used for checking 
        /// whether an instance has the requisite data to display in a console
        /// </summary>
        /// <returns>TRUE: DisplayName is set. FALSE: DisplayName is null or empty</returns>
        public Boolean CheckDisplayNameSet()
        {
            // This reads the one-way flag kept by the MC_DisplayName setter.
            return this.isDisplayNameSet;
        }

        /// <summary>
        /// Gets the generated objects in the supplied ManagementGroup
        /// </summary>
        /// <param name="mg">The management group to retrieve the mps from</param>
        /// <returns></returns>
        public static List<MicrosoftWindowsComputer> GetGeneratedObjects(ManagementGroup mg)
        {
            List<MicrosoftWindowsComputer> generatedObjects = new List<MicrosoftWindowsComputer>();
            // Every instance of the class in the group is fetched and wrapped. An empty group
            // yields an empty list, not null.
            var monitoringObjects = mg.GetMonitoringObjects(MicrosoftWindowsComputer.GetMonitoringClass(mg));
            foreach (MonitoringObject mo in monitoringObjects)
            {
                // Each wrapper copies its values out of the monitoring object, so later changes to
                // either side do not flow to the other automatically.
                generatedObjects.Add(new MicrosoftWindowsComputer(mo, mg));
            }
            return generatedObjects;
        }

        /// <summary>
        /// Gets the generated objects in the supplied ManagementGroup that match the criteria
        /// </summary>
        /// <param name="mg">The management group to retrieve the mps from</param>
        /// <param name="criteria">A criteria to filter the results with</param>
        /// <returns></returns>
        public static List<MicrosoftWindowsComputer> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<MicrosoftWindowsComputer> generatedObjects = new List<MicrosoftWindowsComputer>();
            // The criteria are passed to the management group as given. Every result is wrapped as
            // a MicrosoftWindowsComputer, so criteria that match other classes produce wrappers
            // whose property reads may fail.
            var monitoringObjects = mg.GetMonitoringObjects(criteria);
            foreach (MonitoringObject mo in monitoringObjects)
            {
                generatedObjects.Add(new MicrosoftWindowsComputer(mo, mg));
            }
            return generatedObjects;
        }

    }
}
