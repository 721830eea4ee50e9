/*
 * Reply to volume-rename, which has no fields.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Volume {
    [XmlRoot("results")]    public class VolumeRenameResult : ApiResult {
    }
}
