/*
 * Reply to software-async-cancel, which has no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Software {
    [XmlRoot("results")]    public class SoftwareAsyncCancelResult : ApiResult {
    }
}
