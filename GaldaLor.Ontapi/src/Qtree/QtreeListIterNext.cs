using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Qtree {
    /// <summary type="request">
    /// <para>
    /// The qtree-list-iter-next API fetches the next qtrees.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("qtree-list-iter-next")]
    public class QtreeListIterNext : NaApi<QtreeListIterNextResult> { 
        /// <param name="maximum">
        /// The maximum number of qtrees to return.
        /// </param>
        ///
        [XmlElement("maximum")]
        [Required]
        public long? Maximum { get; set; }


        /// <param name="tag">
        /// Tag from a previous
        /// <i>qtree-list-iter-start</i>.
        /// </param>
        ///
        [Required]
        [XmlElement("tag")]
        public string Tag { get; set; }



    }
}
