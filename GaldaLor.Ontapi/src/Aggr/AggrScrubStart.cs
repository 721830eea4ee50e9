using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="request">
    /// <para>
    /// The aggr-scrub-start API begins a scrub operation that
    /// will validate checksums against every data block in an
    /// aggregate.  If a block fails its checksum check, ONTAP
    /// common recovery procedures will attempt to fix the
    /// block for you.  There should normally be no need to
    /// invoke this API manually except at the specific
    /// request of technical support.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("aggr-scrub-start")]
    public class AggrScrubStart : NaApi<AggrScrubStartResult> { 
        /// <param name="aggregate">
        /// <para>
        /// The name of the aggregate to scrub.  By
        /// default all aggregates will be scrubbed.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("aggregate")]
        public string Aggregate { get; set; }



    }
}
