/*
 * Reply to snmp-disable, which has no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Snmp {
    [XmlRoot("results")]    public class SnmpDisableResult : ApiResult {
    }
}
