using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Lun {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the lun-set-space-reservation-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class LunSetSpaceReservationInfoResult : ApiResult {

    }
}
