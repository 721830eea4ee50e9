using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Options {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the options-get response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class OptionsGetResult : ApiResult {
        /// <param name="cluster_constraint">
        /// <para>
        /// Specifies cluster constraints on the
        /// option. Valid value are:
        /// </para>
        ///
        /// <para>
        /// non_cluster - value is unaffected
        /// by takeovers and givebacks
        /// </para>
        ///
        /// <para>
        /// identical_clusters - value must
        ///          be the same for both nodes
        ///          in order for cluster
        ///          failover to occur
        /// </para>
        ///
        /// </param>
        ///
        ///
        [Required]
        [XmlElement("cluster-constraint")]
        public string ClusterConstraint { get; set; }


        /// <param name="value">
        /// The value of the option.
        /// </param>
        ///
        [Required]
        [XmlElement("value")]
        public string Value { get; set; }



    }
}
