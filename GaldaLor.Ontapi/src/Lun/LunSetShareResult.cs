/*
 * Results element for lun-set-share; it adds no members to ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class LunSetShareResult : ApiResult {
}
