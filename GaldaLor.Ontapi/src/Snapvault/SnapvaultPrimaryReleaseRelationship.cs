using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Snapvault {
    /// <summary type="request">
    /// <para>
    /// The snapvault-primary-release-relationship API removes
    /// restrictions on deletion of a primary volume or
    /// qtree when that object still has one or more an
    /// associated SnapVault relationships. This API is
    /// required in order to delete any volume or qtree which
    /// has a SnapVault relationship. If the primary object
    /// has multiple SnapVault relationships, one call is
    /// required for each relationship. For performance
    /// reasons this operation does not explicitly remove
    /// relationships on the secondary. Therefore, it becomes
    /// impossible to later break the relationship from
    /// the secondary. On releasing a SnapVault primary, the
    /// relationship should also be deleted after which the
    /// primary can be deleted. If the relationship is not
    /// deleted, primary deletion will leave it in an
    /// inconsistent state.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("snapvault-primary-release-relationship")]
    public class SnapvaultPrimaryReleaseRelationship : NaApi<SnapvaultPrimaryReleaseRelationshipResult> { 
        /// <param name="primary_path">
        /// Primary path on the current system.
        /// </param>
        ///
        [XmlElement("primary-path")]
        [Required]
        public string PrimaryPath { get; set; }


        /// <param name="secondary_path">
        /// Secondary path on the remote system.
        /// </param>
        ///
        [XmlElement("secondary-path")]
        [Required]
        public string SecondaryPath { get; set; }


        /// <param name="secondary_system">
        /// <para>
        /// Secondary system.  If the empty
        /// string (&quot;&quot;) is specified, this
        /// API will remove references to any
        /// secondary system matching the other
        /// criteria specified.  Otherwise,
        /// references that match all the
        /// parameters provided
        /// are removed.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [Required]
        [XmlElement("secondary-system")]
        public string SecondarySystem { get; set; }



    }
}
