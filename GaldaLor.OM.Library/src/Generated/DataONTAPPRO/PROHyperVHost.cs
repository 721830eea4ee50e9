using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement.Configuration;
using GaldaLor.OM.Library.SCOM;

namespace GaldaLor.OM.Library.Generated.DataONTAPPRO
{
        /// <summary>
        /// Class for: DataONTAP.PRO.HyperV.Host
        /// Created On: May 10, 2011 3:35:58 PM
        /// Creation mechanism: Classes generator for MPWriter Project
        /// <Date>May 10, 2011</Date>
        /// <Time>3:35:58 PM</Time>
        /// </summary>
    public class PROHyperVHost : CustomMonitoringObject
    {
        /// <summary>
        /// Lowercase hyphenated Guid text, matched against prop.Id.ToString() in
        /// SetMonitoringPropertyValue.
        /// </summary>
        private const string HOSTFQDN_GUID = "8dab029a-f8b5-8896-18f6-fcc2a63be2ae";
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        private MonitoringClass msEntityClass;
        private bool isDisplayNameSet;
        private MonitoringClassProperty mc_HostFqdnProp;
        private System.String mc_HostFqdn;
        private MonitoringClassProperty mc_DisplayNameProp;
        private System.String mc_DisplayName;
        /// <summary>
        /// Holds only HostFqdn; CheckKeyValuesSet is false while its value is null.
        /// </summary>
        private Dictionary<MonitoringClassProperty, object> keyValuePairs;

        /// <summary>
        /// Set true by the first non-empty display name and never reset.
        /// </summary>
        public bool IsDisplayNameSet
        {
            get {
                return isDisplayNameSet;
            }
        }

        /// <summary>
        /// Monitored class KEY property: DataONTAP.PRO.HyperV.Host/HostFqdn type string
        /// </summary>
        public System.String MC_HostFqdn
        {

            get
            {
                return this.mc_HostFqdn;
            }

            set
            {
                this.mc_HostFqdn = value;
                base.SetMonitoringPropertyValue(mc_HostFqdnProp, value);
                // Keeps the key dictionary current, so CheckKeyValuesSet turns true once HostFqdn
                // is non-null, even if it is empty.
                keyValuePairs[mc_HostFqdnProp] = value;
            }
        }

        /// <summary>
        /// Custom class property: System.Entity/DisplayName type string
        /// </summary>
        public System.String MC_DisplayName
        {

            get
            {
                return this.mc_DisplayName;
            }

            set
            {
                this.mc_DisplayName = value;
                base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);

                // Null or "" leaves the flag unchanged.
                if (value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }
        /// <summary>
        /// Returns the live dictionary; changes a caller makes affect CheckKeyValuesSet.
        /// </summary>
        public Dictionary<MonitoringClassProperty, object> KeyValuePairs
        {
            get { return this.keyValuePairs; }
        }

        /// <summary>
        /// Constructor for a new class object.
        /// </summary>
        /// <param name="managementGroup">Management group to load the class from</param>
        public PROHyperVHost(ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.Host"))
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Copy constructor for a new CustomMonitoringObject object.
        /// </summary>
        /// <param name="customMonitoringObject">Object to populate from. Must be of type PROHyperVHost</param>
        /// <param name="managementGroup">Management group to load the class from. The class must already be loaded in the object</param>
        public PROHyperVHost(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.Host"))
        {
            // Rejects a source object whose class name differs, before InitVars runs.
            if (!((ManagementPackElement)customMonitoringObject.MonitoringClass).Name.Equals(((ManagementPackElement)base.MonitoringClass).Name))
                throw new InvalidCastException("Cannot create a PROHyperVHost object with a CustomMonitoringObject with class type " + ((ManagementPackElement)customMonitoringObject.MonitoringClass).Name);
            InitVars(managementGroup);
            MC_HostFqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_HostFqdnProp);
            MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Copy constructor for a new MonitoringObject object.
        /// </summary>
        /// <param name="monitoringObject">Object to populate from. Must be of type PROHyperVHost</param>
        /// <param name="managementGroup">Management group to load the class from. The class must already be loaded in the object</param>
        public PROHyperVHost(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.Host"))
        {
            // No class check here, unlike the CustomMonitoringObject overload.
            InitVars(managementGroup);
            MC_HostFqdn = (string)monitoringObject.GetMonitoringPropertyValue(mc_HostFqdnProp);
            MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        public PROHyperVHost(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            InitVars(managementGroup);
        }

        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");
            mc_HostFqdnProp = Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.Host").GetMonitoringProperty("HostFqdn");
            // DisplayName belongs to System.Entity, so its handle comes from that class.
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            keyValuePairs = new Dictionary<MonitoringClassProperty, object>();
            // Starts with a null key value, so a fresh host reports keys unset.
            keyValuePairs.Add(mc_HostFqdnProp, mc_HostFqdn);
        }

        /// <summary>
        /// Sets the key HostFqdn value.
        /// </summary>
        /// <param name="value">System.String value to set</param>
        public void SetKeyHostFqdn(System.String value)
        {
            // Stricter than the MC_HostFqdn setter, which accepts null or empty.
            if(value == null || value.ToString().Equals(""))
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            MC_HostFqdn = value;
        }

        /// <summary>
        /// Hides the base method; routing to typed setters works only through a PROHyperVHost
        /// reference.
        /// </summary>
        public void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            // A value that is not a string throws InvalidCastException on a known Id.
            switch (prop.Id.ToString())
            { 
                case HOSTFQDN_GUID:
                    MC_HostFqdn = (System.String) value;
                    break;
                case DISPLAYNAME_GUID:
                    MC_DisplayName = (System.String) value;
                    break;
                default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }

        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.HyperV.Host");
        }

        /// <summary>
        /// True if all key properties of the class have been set. False otherwise.
        /// </summary>
        public bool CheckKeyValuesSet()
        {
            return !keyValuePairs.ContainsValue(null);
        }

        /// <summary>
        /// Test to see if a human readable string has been set for the display name.
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Returns all MonitoringObjects of this MonitoringClass.
        /// </summary>
        public static List<PROHyperVHost> GetGeneratedObjects(ManagementGroup mg)
        {
            List<PROHyperVHost> customObjects = new List<PROHyperVHost>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(PROHyperVHost.GetMonitoringClass(mg)))
            {
                customObjects.Add(new PROHyperVHost(mo, mg));
            }
            return customObjects;
        }

        /// <summary>
        /// Returns all the objects matching the criteria which this class can represent
        /// </summary>
        public static List<PROHyperVHost> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<PROHyperVHost> rules = new List<PROHyperVHost>();
            foreach (MonitoringObject mo in mg.GetMonitoringObjects(criteria))
            {
                rules.Add(new PROHyperVHost(mo, mg));
            }
            return rules;
        }
    }
}
