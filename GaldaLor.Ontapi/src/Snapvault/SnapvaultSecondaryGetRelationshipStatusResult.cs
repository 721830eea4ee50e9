using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Snapvault {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the
    /// snapvault-secondary-get-relationship-status response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class SnapvaultSecondaryGetRelationshipStatusResult : ApiResult {
        /// <param name="status">
        /// <para>
        /// An element for each relationship.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlArray("status")]
        [XmlArrayItem("snapvault-status-info")]
        [Required]
        public SnapvaultStatusInfo[] Status { get; set; }



    }
}
