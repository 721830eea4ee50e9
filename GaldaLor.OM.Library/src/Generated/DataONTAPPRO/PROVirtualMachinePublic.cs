/*
 * Wraps an object of the management-group class "DataONTAP.PRO.VirtualMachine.Public" as a
 * CustomMonitoringObject, with typed access to VmGuid, VmFqdn, VmName, HostFqdn and DisplayName.
 * Every constructor calls InitVars before any setter, because the setters need the descriptors and
 * the keyValuePairs dictionary it builds. Each setter writes its field and the base object's
 * value. VmGuid is the only property whose setter also writes keyValuePairs, so it alone decides
 * CheckKeyValuesSet. SetMonitoringPropertyValue routes writes by property Id to the typed setters,
 * and the static GetGeneratedObjects methods wrap query results from the management group.
 */
namespace GaldaLor.OM.Library.Generated.DataONTAPPRO
{

    //----------------------------------------------------------------
    // Represents DataONTAP.PRO.VirtualMachine.Public
    //----------------------------------------------------------------

    public class PROVirtualMachinePublic : Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject
        {

            /// <summary>
            /// Compared with prop.Id.ToString() in SetMonitoringPropertyValue. They must stay in
            /// the lowercase hyphenated form that Guid.ToString() returns, or the switch falls to
            /// the base.
            /// </summary>
            private const string VMGUID_GUID = "d81fa7d5-faa1-f0b8-3cae-caa4356fceec";
            private const string VMFQDN_GUID = "4c708f82-62f6-f01f-85d0-797a80257de4";
            private const string VMNAME_GUID = "391d9455-e43f-c67e-837b-9a6e25da0df4";
            private const string HOSTFQDN_GUID = "0691750a-67f7-96e6-d9bc-7b61f4978d9e";
            private const string DISPLAYNAME_GUID = "afb4f9e6-bf48-1737-76ad-c9b3ec325b97";
            /// <summary>
            /// System.Entity class, used only to supply the DisplayName descriptor rather than
            /// taking it from this object's class.
            /// </summary>
            private Microsoft.EnterpriseManagement.Configuration.MonitoringClass msEntityClass;
            /// <summary>
            /// Turns true on the first non-null, non-empty DisplayName and stays true even if
            /// DisplayName is later set to null or "".
            /// </summary>
            private bool isDisplayNameSet = false;

            /// <summary>
            /// Descriptor of the key property VmGuid, the only descriptor placed in keyValuePairs.
            /// </summary>
            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_VmGuidProp;
            private string mc_VmGuid;

            /// <summary>
            /// VmFqdn, VmName and HostFqdn are plain properties: their setters update the field and
            /// base but not keyValuePairs.
            /// </summary>
            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_VmFqdnProp;
            private string mc_VmFqdn;

            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_VmNameProp;
            private string mc_VmName;

            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_HostFqdnProp;
            private string mc_HostFqdn;

            private Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty mc_DisplayNameProp;
            private string mc_DisplayName;

            /// <summary>
            /// Contains a single entry for VmGuid. It starts as null from InitVars and is
            /// overwritten by the MC_VmGuid setter.
            /// </summary>
            private System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> keyValuePairs;

            public bool IsDisplayNameSet
            {
                get { return this.isDisplayNameSet; }
            }

            public string MC_VmGuid
            {
                get { return this.mc_VmGuid; }
                set
                {
                    this.mc_VmGuid = value;
                    // Writes the base store as well, so the value is visible through the base
                    // object.
                    base.SetMonitoringPropertyValue(this.mc_VmGuidProp, value);
                    // Uses the indexer because the key was already added in InitVars; Add would
                    // throw here.
                    this.keyValuePairs[this.mc_VmGuidProp] = value;
                }
            }

            public string MC_VmFqdn
            {
                get { return this.mc_VmFqdn; }
                set
                {
                    this.mc_VmFqdn = value;
                    // Not recorded in keyValuePairs, so a null VmFqdn does not affect
                    // CheckKeyValuesSet.
                    base.SetMonitoringPropertyValue(this.mc_VmFqdnProp, value);
                }
            }

            public string MC_VmName
            {
                get { return this.mc_VmName; }
                set
                {
                    this.mc_VmName = value;
                    // Like VmFqdn, only the field and the base are updated.
                    base.SetMonitoringPropertyValue(this.mc_VmNameProp, value);
                }
            }

            public string MC_HostFqdn
            {
                get { return this.mc_HostFqdn; }
                set
                {
                    this.mc_HostFqdn = value;
                    // Field and base only; HostFqdn plays no part in the key check.
                    base.SetMonitoringPropertyValue(this.mc_HostFqdnProp, value);
                }
            }

            public string MC_DisplayName
            {
                get { return this.mc_DisplayName; }
                set
                {
                    this.mc_DisplayName = value;
                    base.SetMonitoringPropertyValue(this.mc_DisplayNameProp, value);
                    // Null is tested before ToString is called. "" leaves the flag unchanged,
                    // while " " sets it.
                    if ((value != null) && !value.ToString().Equals(""))
                    {
                        this.isDisplayNameSet = true;
                    }
                }
            }

            /// <summary>
            /// Hands out the dictionary itself, so changes made by a caller affect
            /// CheckKeyValuesSet.
            /// </summary>
            public System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object> KeyValuePairs
            {
                get { return this.keyValuePairs; }

            }

            /// <summary>
            /// Creates a blank object of the named class. Every property is null, and
            /// CheckKeyValuesSet is false until VmGuid is assigned.
            /// </summary>
            public PROVirtualMachinePublic
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.VirtualMachine.Public"))
            {
                this.InitVars(managementGroup);
            }



            /// <summary>
            /// Copies all five properties from another custom object after confirming by name that
            /// it is of this class.
            /// </summary>
            public PROVirtualMachinePublic
                (
                    Microsoft.EnterpriseManagement.Monitoring.CustomMonitoringObject customMonitoringObject
                    , Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.VirtualMachine.Public"))
            {
                // Name comparison only. On mismatch it throws before InitVars, so nothing is built
                // for the rejected object.
                if (!customMonitoringObject.MonitoringClass.Name.Equals(this.MonitoringClass.Name))
                {
                    throw new System.InvalidCastException
                        (
                            "Cannot create a PROVirtualMachinePublic object with a CustomMonitoringObject"
                            + " with class type " + customMonitoringObject.MonitoringClass.Name
                        );
                }

                // Must run before the five assignments, which use the descriptors and
                // keyValuePairs.
                this.InitVars(managementGroup);

                // Each (string) cast throws InvalidCastException if the stored value is not a
                // string. If this one throws, the later properties are never copied.
                this.MC_VmGuid = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_VmGuidProp);
                this.MC_VmFqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_VmFqdnProp);
                this.MC_VmName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_VmNameProp);
                this.MC_HostFqdn = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_HostFqdnProp);
                // DisplayName is read through the System.Entity descriptor resolved in InitVars.
                this.MC_DisplayName = (string)customMonitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
            }



            /// <summary>
            /// Has no class check, unlike the CustomMonitoringObject overload. All five properties
            /// are read through this class's descriptors from the object passed, and
            /// GetGeneratedObjects builds its results here.
            /// </summary>
            public PROVirtualMachinePublic
                (
                    Microsoft.EnterpriseManagement.Monitoring.MonitoringObject monitoringObject
                    , Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
                : base(GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup, "DataONTAP.PRO.VirtualMachine.Public"))
            {
                this.InitVars(managementGroup);

                this.MC_VmGuid = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_VmGuidProp);
                this.MC_VmFqdn = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_VmFqdnProp);
                this.MC_VmName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_VmNameProp);
                this.MC_HostFqdn = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_HostFqdnProp);
                this.MC_DisplayName = (string)monitoringObject.GetMonitoringPropertyValue(this.mc_DisplayNameProp);
            }


            /// <summary>
            /// Passes the given class to the base, but InitVars still resolves the four class
            /// properties from "DataONTAP.PRO.VirtualMachine.Public" by name.
            /// </summary>
            public PROVirtualMachinePublic
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                    , Microsoft.EnterpriseManagement.Configuration.MonitoringClass monitoringClass
                )
                : base(monitoringClass)
            {
                this.InitVars(managementGroup);
            }

            /// <summary>
            /// Each call performs five class lookups by name: System.Entity once and this object's
            /// class once per property.
            /// </summary>
            private void InitVars
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
            {
                this.msEntityClass = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                            , "System.Entity");

                this.mc_VmGuidProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                                    , "DataONTAP.PRO.VirtualMachine.Public").GetMonitoringProperty("VmGuid");
                this.mc_VmFqdnProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                                    , "DataONTAP.PRO.VirtualMachine.Public").GetMonitoringProperty("VmFqdn");
                this.mc_VmNameProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                                    , "DataONTAP.PRO.VirtualMachine.Public").GetMonitoringProperty("VmName");
                this.mc_HostFqdnProp = GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                                    , "DataONTAP.PRO.VirtualMachine.Public").GetMonitoringProperty("HostFqdn");
                // Comes from System.Entity, so DisplayName shares its Id text with
                // DISPLAYNAME_GUID in the other classes here.
                this.mc_DisplayNameProp = this.msEntityClass.GetMonitoringProperty("DisplayName");

                this.keyValuePairs = new System.Collections.Generic.Dictionary<Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty, object>();
                // mc_VmGuid is still null in every constructor at this point, so the only key
                // entry starts as null.
                this.keyValuePairs.Add(this.mc_VmGuidProp, this.mc_VmGuid);
            }


            /// <summary>
            /// Rejects null and "" with ArgumentException, while whitespace-only strings pass. The
            /// text is not checked to be a well-formed Guid. For null, the message leaves the value
            /// blank.
            /// </summary>
            public void SetKeyVmGuid
                (
                    string value
                )
            {
                if ((value == null) || value.ToString().Equals(""))
                {
                    throw new System.ArgumentException("The argument " + value
                                                        + " is not valid because it is either null or empty");
                }

                this.MC_VmGuid = value;
            }


            /// <summary>
            /// Maps each known Id to its typed setter and sends any other Id to the base. For
            /// example, an Id matching HOSTFQDN_GUID updates mc_HostFqdn and the base but not
            /// keyValuePairs, while one matching VMGUID_GUID also updates keyValuePairs.
            /// </summary>
            public void SetMonitoringPropertyValue
                (
                    Microsoft.EnterpriseManagement.Configuration.MonitoringClassProperty prop,
                    object value
                )
            {
                switch (prop.Id.ToString())
                {

                    case PROVirtualMachinePublic.VMGUID_GUID:
                        // A non-string value makes the cast throw InvalidCastException before any
                        // field changes.
                        this.MC_VmGuid = (string)value;
                        break;

                    case PROVirtualMachinePublic.VMFQDN_GUID:
                        this.MC_VmFqdn = (string)value;
                        break;

                    case PROVirtualMachinePublic.VMNAME_GUID:
                        this.MC_VmName = (string)value;
                        break;

                    case PROVirtualMachinePublic.HOSTFQDN_GUID:
                        this.MC_HostFqdn = (string)value;
                        break;

                    case PROVirtualMachinePublic.DISPLAYNAME_GUID:
                        // Goes through MC_DisplayName so the isDisplayNameSet flag is maintained.
                        this.MC_DisplayName = (string)value;
                        break;

                    default:
                        // Properties not listed above update only the base value.
                        base.SetMonitoringPropertyValue(prop, value);
                    break;

                }

            }



            /// <summary>
            /// Static lookup of this class by name through Utils, used by the single-argument
            /// GetGeneratedObjects.
            /// </summary>
            public static Microsoft.EnterpriseManagement.Configuration.MonitoringClass GetMonitoringClass
                (
                    Microsoft.EnterpriseManagement.ManagementGroup managementGroup
                )
            {
                return GaldaLor.OM.Library.SCOM.Utils.GetMonitoringClass(managementGroup
                                        , "DataONTAP.PRO.VirtualMachine.Public");
            }

            /// <summary>
            /// Checks only VmGuid, since that is the only entry. Null VmFqdn, VmName or HostFqdn
            /// values do not make it false, and an empty VmGuid counts as set.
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
            /// Wraps each object of this class from the management group; an empty result yields an
            /// empty list.
            /// </summary>
            public static System.Collections.Generic.List<PROVirtualMachinePublic> GetGeneratedObjects
                (
                    Microsoft.EnterpriseManagement.ManagementGroup mg
                )
            {
                System.Collections.Generic.List<PROVirtualMachinePublic> tmp
                                                            = new System.Collections.Generic.List<PROVirtualMachinePublic>();

                foreach (Microsoft.EnterpriseManagement.Monitoring.MonitoringObject mo in mg.GetMonitoringObjects(GetMonitoringClass(mg)))
                {
                    tmp.Add(new PROVirtualMachinePublic(mo, mg));
                }
                return tmp;
            }

            /// <summary>
            /// Forwards the criteria unchanged and wraps each result through the MonitoringObject
            /// constructor, which performs no class check.
            /// </summary>
            public static System.Collections.Generic.List<PROVirtualMachinePublic> GetGeneratedObjects
                (
                    Microsoft.EnterpriseManagement.ManagementGroup mg
                    , Microsoft.EnterpriseManagement.Monitoring.MonitoringObjectCriteria criteria
                )
            {
                System.Collections.Generic.List<PROVirtualMachinePublic> tmp
                                                            = new System.Collections.Generic.List<PROVirtualMachinePublic>();

                foreach (Microsoft.EnterpriseManagement.Monitoring.MonitoringObject mo in mg.GetMonitoringObjects(criteria))
                {
                    tmp.Add(new PROVirtualMachinePublic(mo, mg));
                }
                return tmp;
            }

        }
}
