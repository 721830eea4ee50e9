/*
 * Reply to vfiler-stop, which has no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Vfiler {
    [XmlRoot("results")]    public class VfilerStopResult : ApiResult {
    }
}
