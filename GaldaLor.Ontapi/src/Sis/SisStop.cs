using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Sis {
    /// <summary type="request">
    /// <para>
    /// The sis-stop API aborts an ongoing deduplication.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("sis-stop")]
    public class SisStop : NaApi<SisStopResult> { 
        /// <param name="path">
        /// <para>
        /// Identifies the volume or file to stop the
        /// deduplication operation.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("path")]
        [Required]
        public string Path { get; set; }



    }
}
