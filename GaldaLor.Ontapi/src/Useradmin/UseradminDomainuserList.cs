using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Useradmin {
    /// <summary type="request">
    /// <para>
    /// The useradmin-domainuser-list API returns the list of
    /// users in a specified Domain group. The group name must
    /// be in the form 'name@domain'.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("useradmin-domainuser-list")]
    public class UseradminDomainuserList : NaApi<UseradminDomainuserListResult> { 
        /// <param name="group_name">
        /// Name of the Domain group to get user list from.
        /// </param>
        ///
        [XmlElement("group-name")]
        [Required]
        public string GroupName { get; set; }



    }
}
