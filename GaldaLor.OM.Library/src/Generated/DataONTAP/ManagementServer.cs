/*
 * Wraps an object of the management-group class "DataONTAP.ManagementServer" as a
 * CustomMonitoringObject, exposing its Fqdn key and its DisplayName as typed properties. InitVars
 * runs first in every constructor; it resolves the descriptors and creates keyValuePairs, which
 * the typed setters depend on. Each setter writes the private field and the base object's property
 * value. The Fqdn setter also writes the key's entry in keyValuePairs, which CheckKeyValuesSet
 * inspects. SetMonitoringPropertyValue routes writes by property Id, and the static
 * GetGeneratedObjects methods turn management-group query results into instances.
 */
namespace GaldaLor.OM.Library.Generated.DataONTAP
{

    //----------------------------------------------------------------
    // Represents ManagementServer
    //----------------------------------------------------------------

    public class ManagementServer : Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject
        {

            /// <summary>
            /// Matched against prop.Id.ToString(), which gives lowercase hyphenated text, so these
            /// constants must stay in that exact form.
            /// </summary>
            private const string FQDN_GUID = "95f49c2a-3d50-ce43-bc04-10775f3d000d";
            private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
            /// <summary>
            /// Resolved in InitVars only to obtain the DisplayName descriptor, which comes from
            /// System.Entity and not from this object's class.
            /// </summary>
            private Microsoft.EnterpriseManagement.Configuration.MonitoringClass msEntityClass;
            /// <summary>
            /// Set true by the first non-null, non-empty DisplayName and never cleared afterwards.
            /// </summary>
            private bool isDisplayNameSet = false;

            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_FqdnProp;
            private string mc_Fqdn;

            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_DisplayNameProp;
            private string mc_DisplayName;

            /// <summary>
            /// Tracks only Fqdn. InitVars adds the entry as null and the MC_Fqdn setter replaces
            /// it, so the value here mirrors mc_Fqdn.
            /// </summary>
            private System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> keyValuePairs;

            public bool IsDisplayNameSet
            {
                get { return this.isDisplayNameSet; }
            }

            public string MC_Fqdn
            {
                get { return this.mc_Fqdn; }
                set
                {
                    this.mc_Fqdn = value;
                    // Keeps the base object's value in step with the field, so readers of the base
                    // see the new Fqdn.
                    base.SetMonitoringPropertyValue(this.mc_FqdnProp, value);
                    // The indexer replaces the entry InitVars added; Add would throw because the
                    // key already exists.
                    this.keyValuePairs[this.mc_FqdnProp] = value;
                }
            }

            public string MC_DisplayName
            {
                get { return this.mc_DisplayName; }
                set
                {
                    this.mc_DisplayName = value;
                    base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                    // Checks for null before calling ToString. An empty string leaves the flag as
                    // it was, while " " sets it.
                    if ((value != null) && !value.ToString().Equals(""))
                    {
                        this.isDisplayNameSet = true;
                    }
                }
            }

            /// <summary>
            /// Returns the live dictionary rather than a copy.
            /// </summary>
            public System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> KeyValuePairs
            {
                get { return this.keyValuePairs; }

            }

            /// <summary>
            /// Creates a blank object of the named class. Fqdn is null until SetKeyFqdn or MC_Fqdn
            /// assigns it, so CheckKeyValuesSet is false until then.
            /// </summary>
            public ManagementServer
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.ManagementServer"))
            {
                this.InitVars(managementGroup);
            }



            /// <summary>
            /// Copies Fqdn and DisplayName from an existing custom object whose class name matches
            /// this one.
            /// </summary>
            public ManagementServer
                (
                    Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject customMonitoringObject
                    , Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.ManagementServer"))
            {
                // The check compares class names only. It throws before InitVars, so a rejected
                // object leaves no state built.
                if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
                {
                    throw new System.InvalidCastException
                        (
                            "Cannot create a ManagementServer object with a CustomMonitoringObject"
                            + " with class type " + customMonitoringObject.MonitoringClass.Name
                        );
                }

                // Descriptors and keyValuePairs must exist before the setters below run.
                this.InitVars(managementGroup);

                // The cast throws InvalidCastException if the stored value is not a string. A null
                // value leaves the key unset.
                this.MC_Fqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_FqdnProp);
                this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
            }



            /// <summary>
            /// Does no class check. Values are read through this class's descriptors from the
            /// object passed, and GetGeneratedObjects uses this constructor for every result.
            /// </summary>
            public ManagementServer
                (
                    Microsoft.EnterpriseManagement.Monitoring.MonitoringObject monitoringObject
                    , Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.ManagementServer"))
            {
                this.InitVars(managementGroup);

                this.MC_Fqdn = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_FqdnProp);
                this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
            }


            /// <summary>
            /// Gives the base the supplied class, while InitVars still resolves Fqdn from
            /// "DataONTAP.ManagementServer" by name.
            /// </summary>
            public ManagementServer
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                    , Microsoft.EnterpriseManagement.Configuration.MonitoringClass monitoringClass
                )
                : base(monitoringClass)
            {
                this.InitVars(managementGroup);
            }

            /// <summary>
            /// Runs two class lookups by name on each call: System.Entity and this object's class.
            /// </summary>
            private void InitVars
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
            {
                this.msEntityClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                            , "System.Entity");

                this.mc_FqdnProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                                    , "DataONTAP.ManagementServer").GetMonitoringProperty("Fqdn");
                this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");

                this.keyValuePairs = new System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object>();
                // mc_Fqdn has not been assigned yet in any constructor, so the entry starts as
                // null.
                this.keyValuePairs.Add(this.mc_FqdnProp, this.mc_Fqdn);
            }


            /// <summary>
            /// Throws ArgumentException for null or "", while whitespace-only values pass. A null
            /// value shows up as nothing in the message.
            /// </summary>
            public void SetKeyFqdn
                (
                    string value
                )
            {
                if ((value == null) || value.ToString().Equals(""))
                {
                    throw new System.ArgumentException("The argument " + value
                                                        + " is not valid because it is either null or empty");
                }

                this.MC_Fqdn = value;
            }


            /// <summary>
            /// Sends the Fqdn and DisplayName Ids to their typed setters and any other Id to the
            /// base. For example, an Id matching FQDN_GUID updates mc_Fqdn, the base value and
            /// keyValuePairs together.
            /// </summary>
            public void SetMonitoringPropertyValue
                (
                    Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty prop,
                    object value
                )
            {
                switch (prop.Id.ToString())
                {

                    case ManagementServer.FQDN_GUID:
                        // A non-string value throws InvalidCastException here, leaving the object
                        // unchanged.
                        this.MC_Fqdn = (string)value;
                        break;

                    case ManagementServer.DISPLAYNAME_GUID:
                        this.MC_DisplayName = (string)value;
                        break;

                    default:
                        // Unmatched properties update only the base, never the fields or
                        // keyValuePairs.
                        base.SetMonitoringPropertyValue(prop, value);
                    break;

                }

            }



            /// <summary>
            /// Static class lookup by name through Utils, used to query every object of this class.
            /// </summary>
            public static Microsoft.EnterpriseManagement.Configuration.MonitoringClass GetMonitoringClass
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
            {
                return GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                        , "DataONTAP.ManagementServer");
            }

            public bool CheckKeyValuesSet()
            {
                // False while Fqdn is null. An empty Fqdn counts as set because only null is
                // tested.
                return !this.keyValuePairs.ContainsValue(null);
            }

            public bool CheckDisplayNameSet()
            {
                // Same flag that IsDisplayNameSet exposes.
                return this.isDisplayNameSet;
            }

            /// <summary>
            /// Wraps every object of this class in the management group; no matches give an empty
            /// list.
            /// </summary>
            public static System.Collections.Generic.List<ManagementServer> GetGeneratedObjects
                (
                    Microsoft.EnterpriseManagement.ManagementGroup mg
                )
            {
                System.Collections.Generic.List<ManagementServer> tmp
                                                            = new System.Collections.Generic.List<ManagementServer>();

                foreach (Microsoft.EnterpriseManagement.Monitoring.MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
                {
                    tmp.Add(new ManagementServer(mo, mg));
                }
                return tmp;
            }

            /// <summary>
            /// Passes the criteria straight to the query. Results are wrapped by the
            /// MonitoringObject constructor, which does not check their class.
            /// </summary>
            public static System.Collections.Generic.List<ManagementServer> GetGeneratedObjects
                (
                    Microsoft.EnterpriseManagement.ManagementGroup mg
                    , Microsoft.EnterpriseManagement.Monitoring.MonitoringObjectCriteria criteria
                )
            {
                System.Collections.Generic.List<ManagementServer> tmp
                                                            = new System.Collections.Generic.List<ManagementServer>();

                foreach (Microsoft.EnterpriseManagement.Monitoring.MonitoringObject mo in mg.GetMonitoringObjects(criteria))
                {
                    tmp.Add(new ManagementServer(mo, mg));
                }
                return tmp;
            }

        }
}
