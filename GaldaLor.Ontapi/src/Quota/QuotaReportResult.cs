using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Quota {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the quota-report response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class QuotaReportResult : ApiResult {
        [XmlArray("quotas")]
        [XmlArrayItem("quota-info")]
        [Required]
        public QuotaInfo[] Quotas { get; set; }
    }
}
