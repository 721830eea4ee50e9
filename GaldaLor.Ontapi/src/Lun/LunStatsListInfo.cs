using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Lun {
    /// <summary type="request">
    /// <para>
    /// The lun-stats-list-info API provides a list of
    /// statistics for LUNs.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("lun-stats-list-info")]
    public class LunStatsListInfo : NaApi<LunStatsListInfoResult> { 
        /// <param name="path">
        /// If specified, the LUN path is used to filter what
        /// the list of returned LUNs.
        /// For example, if the path is '/vol/vol0/rd', then
        /// only LUNs on the 'rd' qtree will be listed. If
        /// this parameter is not specified, all LUNs will be
        /// listed.
        /// </param>
        ///
        [XmlElement("path")]
        public string Path { get; set; }



    }
}
