using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="request">
    /// <para>
    /// The aggr-verify-resume API resumes the suspended aggregate
    /// verify operation.
    /// DEPRECATED: in Data ONTAP 9.0 and later versions. Use
    /// system-node-run instead.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("aggr-verify-resume")]
    public class AggrVerifyResume : NaApi<AggrVerifyResumeResult> { 
        /// <param name="aggregate">
        /// <para>
        /// Specifies the aggregate on which to resume the
        /// verify operation.  If this is left unspecified,
        /// all aggregates are selected by default.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("aggregate")]
        public string Aggregate { get; set; }



    }
}
