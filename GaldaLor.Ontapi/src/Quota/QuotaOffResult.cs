using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Quota {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the quota-off response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class QuotaOffResult : ApiResult {

    }
}
