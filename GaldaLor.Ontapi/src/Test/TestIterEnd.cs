using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Test {
    /// <summary type="request">
    /// <para>
    /// The test-iter-end API ends a test iteration.
    /// +
    /// TIP: Returns an error when the iteration indicated
    /// by the specified tag does not exist.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("test-iter-end")]
    public class TestIterEnd : NaApi<TestIterEndResult> { 
        /// <param name="tag">
        /// <para>
        /// Tag identifying the iteration to end.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("tag")]
        [Required]
        public string Tag { get; set; }



    }
}
