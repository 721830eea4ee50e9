/*
 * Results element for snapvault-secondary-resync-relationship; it adds no members to ApiResult.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class SnapvaultSecondaryResyncRelationshipResult : ApiResult {
}
