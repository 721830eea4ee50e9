/*
 * Request for snmp-disable, which takes no parameters.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Snmp {
    [XmlRoot("snmp-disable")]
    public class SnmpDisable : NaApi<SnmpDisableResult> {
    }
}
