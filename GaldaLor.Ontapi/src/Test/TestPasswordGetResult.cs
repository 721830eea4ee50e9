using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Test {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the test-password-get response
    /// structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class TestPasswordGetResult : ApiResult {
        /// <param name="decrypted_password">
        /// <para>
        /// plain-text translation of the input password
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("decrypted-password")]
        [Required]
        public string DecryptedPassword { get; set; }


        /// <param name="password">
        /// Input patssword encrypted with ONTAPI
        /// text-secure protocol
        /// </param>
        ///
        [XmlElement("password")]
        [Required]
        public string Password { get; set; }



    }
}
