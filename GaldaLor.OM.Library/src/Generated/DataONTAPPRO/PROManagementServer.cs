using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using Microsoft.EnterpriseManagement;

namespace GaldaLor.OM.Library.Generated.DataONTAPPRO
{
    /// <summary>
    /// DataONTAP.PRO.ManagementServer GeneratedMonitoringObject.
    /// </summary>
    public class PROManagementServer : CustomMonitoringObject
    {
        //Key values from Sealed MP
        private const String FQDN_GUID = "a54c9ede-8a5a-d9ce-e623-edd14d62b8c5";
        private const String DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
        private MonitoringClass msEntityClass;

        private Boolean isDisplayNameSet;
        public Boolean IsDisplayNameSet
        {
            get { return isDisplayNameSet; }
        }
        
        //Here are all the class properties
        private MonitoringClassProperty mc_FqdnProp;
        private String mc_Fqdn;
        public String MC_Fqdn
        {
            get { return mc_Fqdn; }
            // Keeps the field, the base property value and the key dictionary in step, so
            // CheckKeyValuesSet reflects the latest Fqdn.
            set { mc_Fqdn = value; base.SetMonitoringPropertyValue(mc_FqdnProp, value); keyValuePairs[mc_FqdnProp] = value;}
        }
        
        private MonitoringClassProperty mc_DisplayNameProp;
        private String mc_DisplayName;
        public String MC_DisplayName
        {
            get { return mc_DisplayName; }
            set { mc_DisplayName = value; base.SetMonitoringPropertyValue(mc_DisplayNameProp, value); 
                    // isDisplayNameSet only ever turns true; assigning null or an empty string
                    // afterwards leaves it set.
                    if(value != null && !value.ToString().Equals(""))
                    {
                        isDisplayNameSet = true;
                    }
                }
        }
        
        
        private Dictionary<MonitoringClassProperty, System.Object> keyValuePairs;
        /// <summary>
        /// Returns the KeyValue pairs for this type.
        /// </summary>
        public Dictionary<MonitoringClassProperty, System.Object> KeyValuePairs
        {
            get
            {
                return keyValuePairs;
            }
        }
        

        #region Constructors
        /// <summary>
        /// Constructor #1 for Generated Class PROManagementServer.
        /// </summary>
        public PROManagementServer(ManagementGroup managementGroup) 
            : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.ManagementServer"))
        {
            InitVars(managementGroup);
        }

        /// <summary>
        /// Constructor #2 for Generated Class PROManagementServer.
        /// </summary>
        public PROManagementServer(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.ManagementServer"))
        {
            // Only a source object of the same class name is accepted, so the property handles
            // resolved below apply to it.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(MonitoringClass.Name))
                throw new InvalidCastException("Cannot create a PROManagementServer object with a CustomMonitoringObject with class type "
                    + customMonitoringObject.MonitoringClass.Name);
            // InitVars must run before the property reads below, because mc_FqdnProp and
            // mc_DisplayNameProp are null until it resolves them.
            InitVars(managementGroup);
            MC_Fqdn = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_FqdnProp);
            MC_DisplayName = (String)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Constructor #3 for Generated Class PROManagementServer.
        /// </summary>
        public PROManagementServer(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.ManagementServer"))
        {
            // InitVars must run first so the property handles exist before they are read from
            // monitoringObject.
            InitVars(managementGroup);
            MC_Fqdn = (String)monitoringObject.GetMonitoringPropertyValue(mc_FqdnProp);
            MC_DisplayName = (String)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }

        /// <summary>
        /// Constructor #4 for Generated Class PROManagementServer.
        /// </summary>
        public PROManagementServer(ManagementGroup managementGroup, MonitoringClass monitoringClass) : base(monitoringClass)
        {
            InitVars(managementGroup);
        }


        /// <summary>
        /// Handle all the init work for constructors.
        /// </summary>
        private void InitVars(ManagementGroup managementGroup)
        {
            msEntityClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "System.Entity");
            mc_FqdnProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.ManagementServer").GetMonitoringProperty("Fqdn");
            // DisplayName is inherited from System.Entity, so it is looked up on that class rather
            // than on the server class.
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");
            
            keyValuePairs = new Dictionary<MonitoringClassProperty,System.Object>();
            // Adds the Fqdn key with its current field value, which is null in every constructor
            // since InitVars runs before any property is assigned; the MC_Fqdn setter later
            // overwrites this entry.
            keyValuePairs.Add(mc_FqdnProp, mc_Fqdn);
        }
        #endregion
        #region metadata helpers
        /// <summary>
        /// Sets property Fqdn in the keyValuePairs.
        /// Requires: value is not null or empty.
        /// </summary>
        public void SetKeyFqdn(String value)
        {
            // Rejects null and empty values so the key entry never becomes empty through this
            // method; the MC_Fqdn setter has no such check.
            if(value == null || value.ToString().Equals(""))
            {
                throw new ArgumentException("The argument " + value + " is not valid because it is either null or empty");
            }
            MC_Fqdn = value;
        }

        /// <summary>
        /// Sets a value on this monitoringobject with the correct type and format.
        /// </summary>
        public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, Object value)
        {
            // Ids are compared as their string form against the stored key constants, so
            // properties with these ids go through the typed setters and update the key and
            // display-name tracking.
            switch(prop.Id.ToString())
            {
                case FQDN_GUID:
                    MC_Fqdn = (String)value;
                    break;
                case DISPLAYNAME_GUID:
                    MC_DisplayName = (String)value;
                    break;

                // Any other property bypasses local tracking and goes straight to the base object.
                default:
                    base.SetMonitoringPropertyValue(prop, value);
                    break;
            }
        }


        /// <summary>
        /// This function will return the monitoring class for this management group.
        /// </summary>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.ManagementServer");
        }


        /// <summary>
        /// This function will check if all key values have been set on this
        /// monitoring object.
        /// </summary>
        public bool CheckKeyValuesSet()
        {
            // True only once Fqdn holds a non-null value; Fqdn is the sole key, and the dictionary
            // starts with a null entry for it, so a fresh object reports false until MC_Fqdn or
            // SetKeyFqdn is called.
            return !keyValuePairs.ContainsValue(null);
        }


        /// <summary>
        /// This function will check to make sure the Entity DisplayName is set
        /// on this monitoring object.
        /// </summary>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }


        /// <summary>
        /// This function will return a list of generated objects discovered.
        /// </summary>
        public static List<PROManagementServer> GetGeneratedObjects(ManagementGroup mg)
        {
            List<PROManagementServer> generatedObjects = new List<PROManagementServer>();
            // Returns every discovered object of this class; an empty group yields an empty list.
            foreach(MonitoringObject monitoringObject in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                generatedObjects.Add(new PROManagementServer(monitoringObject, mg));
            }
            return generatedObjects;
        }


        /// <summary>
        /// This function will return a list of generated objects using the parametrized criteria.
        /// </summary>
        public static List<PROManagementServer> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<PROManagementServer> generatedObjects = new List<PROManagementServer>();
            // The criteria decide which objects are returned; each is wrapped as a
            // PROManagementServer whatever its class.
            foreach(MonitoringObject monitoringObject in mg.GetMonitoringObjects(criteria))
            {
                generatedObjects.Add(new PROManagementServer(monitoringObject, mg));
            }
            return generatedObjects;
        }
        
        #endregion


    }

}
