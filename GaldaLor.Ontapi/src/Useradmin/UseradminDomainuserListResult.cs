using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Useradmin {
    /// <summary type="response">
    /// <para>
    /// The individual elements of the
    /// useradmin-domainuser-list response structure.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("results")]
    public class UseradminDomainuserListResult : ApiResult {
        /// <param name="user_identifiers">
        /// User SIDs list.
        /// </param>
        ///
        [Required]
        [XmlArray("user-identifiers")]
        [XmlArrayItem("sid")]
        public Sid[] UserIdentifiers { get; set; }



    }
}
