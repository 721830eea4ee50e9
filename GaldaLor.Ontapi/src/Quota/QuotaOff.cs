using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Quota {
    /// <summary type="request">
    /// <para>
    /// The quota-off API turns off enforcement of quotas on a volume.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("quota-off")]
    public class QuotaOff : NaApi<QuotaOffResult> { 
        /// <param name="volume">
        /// <para>
        /// <i>Required.</i> Volume for which
        /// operation is to be performed.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("volume")]
        [Required]
        public string Volume { get; set; }



    }
}
