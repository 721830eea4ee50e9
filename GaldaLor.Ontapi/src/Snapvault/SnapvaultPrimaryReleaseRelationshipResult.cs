using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Snapvault {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the
    /// snapvault-primary-release-relationship response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class SnapvaultPrimaryReleaseRelationshipResult : ApiResult {

    }
}
