/*
 * Request for system-api-list, which takes no parameters.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.SystemApi {
    [XmlRoot("system-api-list")]
    public class SystemApiList : NaApi<SystemApiListResult> {
    }
}
