using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Quota {
    /// <summary type="request">
    /// <para>
    /// Reports the quotas and their usage; Volume narrows the report to one volume.
    /// </para>
    /// </summary>
    [XmlRoot("quota-report")]
    public class QuotaReport : NaApi<QuotaReportResult> {
        [XmlElement("volume")]
        public string Volume { get; set; }
    }
}
