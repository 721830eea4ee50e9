using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Clone {
    /// <summary type="request">
    /// <para>
    /// The clone-stop API stops an ongoing clone operation.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("clone-stop")]
    public class CloneStop : NaApi<CloneStopResult> { 
        /// <summary>
        /// Empty constructor kept so XmlSerializer can create the request; CloneId is marked
        /// Required and has to be set before the request is sent.
        /// </summary>
        public CloneStop() {

        }

        
        /// <param name="CloneId">
        /// Identifies the volume name and the id of the clone.
        /// </param>
        ///
        [Required]
        [XmlElement("clone-id")]
        public CloneId CloneId { get; set; }



    }
}
