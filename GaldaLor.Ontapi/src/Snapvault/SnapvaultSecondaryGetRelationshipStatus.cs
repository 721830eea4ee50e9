using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Snapvault {
    /// <summary type="request">
    /// <para>
    /// The snapvault-secondary-get-relationship-status API
    /// returns one info element about each current SnapVault
    /// secondary relationship which matches the specified
    /// query. This operation is unsupported on virtual storage
    /// systems.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("snapvault-secondary-get-relationship-status")]
    public class SnapvaultSecondaryGetRelationshipStatus : NaApi<SnapvaultSecondaryGetRelationshipStatusResult> { 
        /// <param name="system_path">
        /// Query results to include secondary paths on the current system.
        /// </param>
        ///
        [XmlElement("system-path")]
        [Required]
        public string SystemPath { get; set; }



    }
}
