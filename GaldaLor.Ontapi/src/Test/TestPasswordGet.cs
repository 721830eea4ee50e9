using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Test {
    /// <summary type="request">
    /// <para>
    /// The test-password-get API returns a clear password
    /// translated from text-secure encoding.
    /// +
    /// TIP: returns an error when given bad encrypted
    /// text.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("test-password-get")]
    public class TestPasswordGet : NaApi<TestPasswordGetResult> { 
        /// <param name="password">
        /// <para>
        /// Input password encrypted with ONTAPI
        /// text-secure protocol
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("password")]
        public string Password { get; set; }



    }
}
