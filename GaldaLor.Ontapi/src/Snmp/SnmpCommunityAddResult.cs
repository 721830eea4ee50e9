/*
 * Results element for snmp-community-add; it adds no members to ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Snmp;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class SnmpCommunityAddResult : ApiResult {
}
