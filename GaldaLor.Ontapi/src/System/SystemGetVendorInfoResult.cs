using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.SystemApi {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the system-get-vendor-info response structure.
    /// </para>
    /// </summary>
    [XmlRoot("results")]
    public class SystemGetVendorInfoResult : ApiResult {
        [XmlElement("customer-support-name")]
        public string CustomerSupportName { get; set; }

        [XmlElement("customer-support-contact")]
        public string CustomerSupportContact { get; set; }
    }
}
