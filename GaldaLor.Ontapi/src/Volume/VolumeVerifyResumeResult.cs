/*
 * Reply to volume-verify-resume, which has no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("results")]    public class VolumeVerifyResumeResult : ApiResult {
    }
}
