using System;
using System.Collections.Generic;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.SCOM;
using DefinedSDKLib = GaldaLor.OM.Library.Generated.DataONTAP;

namespace GaldaLor.OM.Library.Generated.DataONTAP
{
    /// <summary>
    /// Typed wrapper over a "DataONTAP.Controller.Group" object. Its only typed property is
    /// DisplayName, which is inherited from "System.Entity".
    /// </summary>
    public class ControllerGroup : CustomMonitoringObject
    {
        /// <summary>
        /// Compared against prop.Id.ToString(), so this must keep the lowercase, hyphenated Guid
        /// format. It is the same id as the DisplayName constant in the power supply wrapper.
        /// </summary>
        private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";

        private MonitoringClass msEntityClass;

        private bool isDisplayNameSet = false;

        //Defining properties
        private MonitoringClassProperty mc_DisplayNameProp;
        private string mc_DisplayName;




        public bool IsDisplayNameSet
        {
            get { return isDisplayNameSet; }
        }




        /// <summary>
        /// Non key property
        /// </summary>
        public string MC_DisplayName
        {
            get
            {
                return mc_DisplayName;
            }
            set
            {
                mc_DisplayName = value;
                // The typed field and the base property value are set together, so the two always
                // agree.
                base.SetMonitoringPropertyValue(mc_DisplayNameProp, value);
                // Null and "" leave the flag unchanged, and once the flag is set it is never
                // cleared.
                if(value != null && !value.ToString().Equals(""))
                {
                    isDisplayNameSet = true;
                }
            }
        }


        /// <summary>
        /// Constructor: Constructs a default, new ControllerGroup object.
        /// </summary>
        /// <param name="managementGroup"></param>
        public ControllerGroup(ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Group"))
        {
            InitVars(managementGroup);
            
            
            
        }

        /// <summary>
        /// Constructor: Constructs a ControllerGroup object based on a CustomMonitoringObject
        /// </summary>
        /// <param name="customMonitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerGroup(CustomMonitoringObject customMonitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Group"))
        {
            // Classes are compared by Name because the base class was looked up separately through
            // managementGroup.
            if (!customMonitoringObject.MonitoringClass.Name.Equals(base.MonitoringClass.Name))
            {
                throw new InvalidCastException("Cannot create a ControllerGroup object with a CustomMonitoringObject with class type " + customMonitoringObject.MonitoringClass.Name);
            }

            // Must run before the copy below, because it creates the DisplayName property handle
            // that the setter uses.
            InitVars(managementGroup);


            MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);


            
        }

        /// <summary>
        /// Constructor: Constructs a ControllerGroup object based on a MonitoringObject
        /// </summary>
        /// <param name="monitoringObject"></param>
        /// <param name="managementGroup"></param>
        public ControllerGroup(MonitoringObject monitoringObject, ManagementGroup managementGroup)
            : base(Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Group"))
        {
            InitVars(managementGroup);


            MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(mc_DisplayNameProp);
        }



        /// <summary>
        /// Constructor: Constructs a ControllerGroup object based on a monitoring class.
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <param name="monitoringClass"> The monitoring class of which to create a ControllerGroup object </param>
        public ControllerGroup(ManagementGroup managementGroup, MonitoringClass monitoringClass)
            : base(monitoringClass)
        {
            // No class-name check is done here, so any monitoring class can be wrapped through
            // this constructor.
            InitVars(managementGroup);
        }

        /// <summary>
        /// Initializes the monitoring class and properties of this object
        /// </summary>
        /// <param name="managementGroup"></param>
        private void InitVars(ManagementGroup managementGroup)
        {

            msEntityClass = Utils.GetMonitoringClass(managementGroup, "System.Entity");


            

            
            
            
            
            
            // The group has no key properties, so unlike the power supply wrapper there is no key
            // dictionary.
            mc_DisplayNameProp = msEntityClass.GetMonitoringProperty("DisplayName");

            


            
        }

        /// <summary>
        /// Sets the monitoring property value for property prop
        /// Checks for this class specifically if the property is a host or manager key and assigns the specific field of this class for that host or manager key
        /// </summary>
        /// <param name="prop"></param>
        /// <param name="value"></param>
        public new void SetMonitoringPropertyValue(MonitoringClassProperty prop, object value)
        {
            switch(prop.Id.ToString())
            {
                
                
                case DISPLAYNAME_GUID:
                    // A non-string value throws InvalidCastException. A null value is accepted and
                    // leaves the flag unchanged.
                    MC_DisplayName = (string)value;
                    return;
            }

            base.SetMonitoringPropertyValue(prop, value);

        }

        /// <summary>
        /// Gets the monitoring class "DataONTAP.Controller.Group" for the current management group of type management group
        /// </summary>
        /// <param name="managementGroup"></param>
        /// <returns></returns>
        public static MonitoringClass GetMonitoringClass(ManagementGroup managementGroup)
        {
            return Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Group");
        }

        /// <summary>
        /// Checks if this objects' display name set property is set properly on this CustomMonitoringObject object
        /// </summary>
        /// <returns></returns>
        public bool CheckDisplayNameSet()
        {
            return isDisplayNameSet;
        }

        /// <summary>
        /// Gets all monitoring object generated by this class in it's current scope (management group)
        /// </summary>
        /// <returns></returns>
        public static List<ControllerGroup> GetGeneratedObjects(ManagementGroup mg)
        {
            List<ControllerGroup> controller_groups = new List<ControllerGroup>();
            // Returns an empty list when the management group has no groups. The class is looked
            // up once per call, and again inside each wrapper's constructor.
            foreach (MonitoringObject monitoringObj in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
            {
                controller_groups.Add(new ControllerGroup(monitoringObj, mg));
            }
            return controller_groups;
        }

        /// <summary>
        /// Gets all monitoring object generated by this class in it's current management group based on the filter paramater criteria
        /// </summary>
        /// <returns></returns>
        public static List<ControllerGroup> GetGeneratedObjects(ManagementGroup mg, MonitoringObjectCriteria criteria)
        {
            List<ControllerGroup> controller_groups = new List<ControllerGroup>();
            // Objects matched by the criteria are wrapped without checking their class.
            foreach (MonitoringObject monitoringObj in mg.GetMonitoringObjects(criteria))
            {
                controller_groups.Add(new ControllerGroup(monitoringObj, mg));
            }
            return controller_groups;
        }

    }
}
