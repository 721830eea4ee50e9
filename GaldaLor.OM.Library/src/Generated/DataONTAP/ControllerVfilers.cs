/*
 * Wraps an object of the management-group class "DataONTAP.Controller.Vfilers" as a
 * CustomMonitoringObject, with typed access to its controllerId key and its DisplayName. Every
 * constructor runs InitVars before any typed setter, because the setters need the property
 * descriptors and the keyValuePairs dictionary that InitVars creates. Each setter writes to the
 * private field and to the base object's property value. The controllerId setter also writes the
 * key's entry in keyValuePairs. SetMonitoringPropertyValue and SetHostKeys route writes by
 * property Id to those setters, and the static GetGeneratedObjects methods wrap query results from
 * the management group.
 */
namespace GaldaLor.OM.Library.Generated.DataONTAP
{

    //----------------------------------------------------------------
    // Represents DataONTAP.Controller.Vfilers
    //----------------------------------------------------------------

    public class ControllerVfilers : Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject
        {

            /// <summary>
            /// Compared with prop.Id.ToString() in SetMonitoringPropertyValue. Guid.ToString()
            /// gives lowercase hyphenated text, so these strings must keep that form to match.
            /// </summary>
            private const string CONTROLLERID_GUID = "6eb0d1e4-9bf0-bb6c-2505-f5fe262de3ce";
            private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
            /// <summary>
            /// System.Entity class, resolved in InitVars. DisplayName's descriptor is taken from it
            /// rather than from this object's own class.
            /// </summary>
            private Microsoft.EnterpriseManagement.Configuration.MonitoringClass msEntityClass;
            /// <summary>
            /// Turns true the first time MC_DisplayName receives a non-null, non-empty value and is
            /// never reset, so a later null or "" leaves it true.
            /// </summary>
            private bool isDisplayNameSet = false;

            /// <summary>
            /// Descriptor of the key property, and the only key stored in keyValuePairs.
            /// </summary>
            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_ControllerIdProp;
            private string mc_ControllerId;

            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_DisplayNameProp;
            private string mc_DisplayName;

            /// <summary>
            /// Holds just the controllerId descriptor and its current value. InitVars adds the
            /// entry as null and the MC_ControllerId setter overwrites it, so CheckKeyValuesSet
            /// stays false until the key is assigned.
            /// </summary>
            private System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> keyValuePairs;

            public bool IsDisplayNameSet
            {
                get { return this.isDisplayNameSet; }
            }

            public string MC_ControllerId
            {
                get { return this.mc_ControllerId; }
                set
                {
                    this.mc_ControllerId = value;
                    // Updates the base store as well as the field, so the value is seen through
                    // the base object and not only through this getter.
                    base.SetMonitoringPropertyValue(this.mc_ControllerIdProp, value);
                    // Uses the indexer because InitVars already added this key; Add would throw on
                    // the duplicate.
                    this.keyValuePairs[this.mc_ControllerIdProp] = value;
                }
            }

            public string MC_DisplayName
            {
                get { return this.mc_DisplayName; }
                set
                {
                    this.mc_DisplayName = value;
                    base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                    // The null test comes first so ToString is never called on null; a whitespace
                    // value such as " " still counts as set.
                    if ((value != null) && !value.ToString().Equals(""))
                    {
                        this.isDisplayNameSet = true;
                    }
                }
            }

            /// <summary>
            /// Returns the dictionary itself, not a copy, so changes made by a caller alter what
            /// CheckKeyValuesSet reports.
            /// </summary>
            public System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> KeyValuePairs
            {
                get { return this.keyValuePairs; }

            }

            /// <summary>
            /// Builds an empty object of the named class. The key stays null until
            /// SetKeyControllerId or MC_ControllerId assigns it.
            /// </summary>
            public ControllerVfilers
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Vfilers"))
            {
                this.InitVars(managementGroup);
            }



            /// <summary>
            /// Copies controllerId and DisplayName from another custom object, after checking by
            /// class name that it is of this class.
            /// </summary>
            public ControllerVfilers
                (
                    Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject customMonitoringObject
                    , Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Vfilers"))
            {
                // Only names are compared. A mismatch throws before InitVars runs, so no state is
                // built for a rejected object.
                if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
                {
                    throw new System.InvalidCastException
                        (
                            "Cannot create a ControllerVfilers object with a CustomMonitoringObject"
                            + " with class type " + customMonitoringObject.MonitoringClass.Name
                        );
                }

                // Must come before the assignments below, which read the descriptors and write
                // keyValuePairs.
                this.InitVars(managementGroup);

                // The (string) cast throws InvalidCastException for a non-string value. A null
                // passes through and leaves CheckKeyValuesSet false.
                this.MC_ControllerId = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_ControllerIdProp);
                this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
            }



            /// <summary>
            /// Does no class check, unlike the CustomMonitoringObject overload. It reads both
            /// properties through this class's descriptors from whatever object is passed;
            /// GetGeneratedObjects builds its results with this constructor.
            /// </summary>
            public ControllerVfilers
                (
                    Microsoft.EnterpriseManagement.Monitoring.MonitoringObject monitoringObject
                    , Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.Controller.Vfilers"))
            {
                this.InitVars(managementGroup);

                this.MC_ControllerId = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_ControllerIdProp);
                this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
            }


            /// <summary>
            /// The base gets the supplied class, but InitVars still resolves controllerId from
            /// "DataONTAP.Controller.Vfilers" by name.
            /// </summary>
            public ControllerVfilers
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                    , Microsoft.EnterpriseManagement.Configuration.MonitoringClass monitoringClass
                )
                : base(monitoringClass)
            {
                this.InitVars(managementGroup);
            }

            /// <summary>
            /// Resolves classes by name on every call: once for System.Entity and once for this
            /// object's class.
            /// </summary>
            private void InitVars
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
            {
                this.msEntityClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                            , "System.Entity");

                this.mc_ControllerIdProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                                    , "DataONTAP.Controller.Vfilers").GetMonitoringProperty("controllerId");
                this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");

                this.keyValuePairs = new System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object>();
                // mc_ControllerId is still null at this point in every constructor, so the key
                // entry starts as null.
                this.keyValuePairs.Add(this.mc_ControllerIdProp, this.mc_ControllerId);
            }


            /// <summary>
            /// Rejects null and "" with ArgumentException, but accepts whitespace-only strings. For
            /// null the message simply omits the value, because concatenating null adds nothing.
            /// </summary>
            public void SetKeyControllerId
                (
                    string value
                )
            {
                if ((value == null) || value.ToString().Equals(""))
                {
                    throw new System.ArgumentException("The argument " + value
                                                        + " is not valid because it is either null or empty");
                }

                this.MC_ControllerId = value;
            }


            /// <summary>
            /// Routes known Ids to the typed setters, so the field, the base value and the key
            /// dictionary stay in step. For example, a prop whose Id text equals CONTROLLERID_GUID
            /// goes to MC_ControllerId, and any other Id goes straight to the base.
            /// </summary>
            public void SetMonitoringPropertyValue
                (
                    Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty prop,
                    object value
                )
            {
                switch (prop.Id.ToString())
                {

                    case ControllerVfilers.CONTROLLERID_GUID:
                        // The cast throws InvalidCastException for a non-string value before any
                        // state changes.
                        this.MC_ControllerId = (string)value;
                        break;

                    case ControllerVfilers.DISPLAYNAME_GUID:
                        this.MC_DisplayName = (string)value;
                        break;

                    default:
                        // Properties with any other Id skip the fields and keyValuePairs entirely.
                        base.SetMonitoringPropertyValue(prop, value);
                    break;

                }

            }



            /// <summary>
            /// Static lookup of the class by name through Utils, used by the single-argument
            /// GetGeneratedObjects.
            /// </summary>
            public static Microsoft.EnterpriseManagement.Configuration.MonitoringClass GetMonitoringClass
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
            {
                return GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                        , "DataONTAP.Controller.Vfilers");
            }

            /// <summary>
            /// Applies each pair through SetMonitoringPropertyValue above. Entries for controllerId
            /// or DisplayName reach the typed setters, and any other property, such as a key copied
            /// from another object's KeyValuePairs, is written straight to the base. An empty
            /// dictionary changes nothing.
            /// </summary>
            public void SetHostKeys
                (
                    System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> hostKeyValuePairs
                )
            {
                foreach (System.Collections.Generic.KeyValuePair<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> pairs in hostKeyValuePairs)
                {
                    SetMonitoringPropertyValue(pairs.Key, pairs.Value);
                }
            }

            /// <summary>
            /// True once the single tracked key, controllerId, is non-null; an empty string still
            /// counts as set.
            /// </summary>
            public bool CheckKeyValuesSet()
            {
                return !this.keyValuePairs.ContainsValue(null);
            }

            /// <summary>
            /// Returns the same flag as IsDisplayNameSet.
            /// </summary>
            public bool CheckDisplayNameSet()
            {
                return this.isDisplayNameSet;
            }

            /// <summary>
            /// Wraps each object of this class that the management group returns; an empty result
            /// gives an empty list.
            /// </summary>
            public static System.Collections.Generic.List<ControllerVfilers> GetGeneratedObjects
                (
                    Microsoft.EnterpriseManagement.ManagementGroup mg
                )
            {
                System.Collections.Generic.List<ControllerVfilers> tmp
                                                            = new System.Collections.Generic.List<ControllerVfilers>();

                foreach (Microsoft.EnterpriseManagement.Monitoring.MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
                {
                    tmp.Add(new ControllerVfilers(mo, mg));
                }
                return tmp;
            }

            /// <summary>
            /// Passes the criteria through unchanged and wraps each result with the
            /// MonitoringObject constructor, which does no class check.
            /// </summary>
            public static System.Collections.Generic.List<ControllerVfilers> GetGeneratedObjects
                (
                    Microsoft.EnterpriseManagement.ManagementGroup mg
                    , Microsoft.EnterpriseManagement.Monitoring.MonitoringObjectCriteria criteria
                )
            {
                System.Collections.Generic.List<ControllerVfilers> tmp
                                                            = new System.Collections.Generic.List<ControllerVfilers>();

                foreach (Microsoft.EnterpriseManagement.Monitoring.MonitoringObject mo in mg.GetMonitoringObjects(criteria))
                {
                    tmp.Add(new ControllerVfilers(mo, mg));
                }
                return tmp;
            }

        }
}
