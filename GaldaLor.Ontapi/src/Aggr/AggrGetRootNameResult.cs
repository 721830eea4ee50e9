using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Aggr {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the aggr-get-root-name response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class AggrGetRootNameResult : ApiResult {
        /// <param name="root_volume">
        /// <para>
        /// The name of the aggregate that hosts the
        /// root volume.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("root-volume")]
        [Required]
        public string RootVolume { get; set; }



    }
}
