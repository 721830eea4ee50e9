using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Qtree {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the qtree-list-iter-next
    /// response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class QtreeListIterNextResult : ApiResult {
        /// <param name="qtrees">
        /// QTree information.
        /// </param>
        ///
        [XmlArray("qtrees")]
        [XmlArrayItem("qtree-info")]
        [Required]
        public QtreeInfo[] Qtrees { get; set; }



    }
}
