using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Useradmin {
    /// <summary type="request">
    /// <para>
    /// The useradmin-user-modify-password API change the
    /// password associated with a user.If a user specifies
    /// an empty string for the old<br />password, no check of
    /// the old password against the current
    /// password<br />will be performed.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("useradmin-user-modify-password")]
    public class UseradminUserModifyPassword : NaApi<UseradminUserModifyPasswordResult> { 
        /// <param name="new_password">
        /// <para>
        /// Specify the new password<br />associated
        /// with the user.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("new-password")]
        [Required]
        public string NewPassword { get; set; }


        /// <param name="old_password">
        /// <para>
        /// Specify the current password<br />associated
        /// with the user.Optional.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("old-password")]
        public string OldPassword { get; set; }


        /// <param name="user_name">
        /// User name. Case sensitive.
        /// </param>
        ///
        [XmlElement("user-name")]
        [Required]
        public string UserName { get; set; }



    }
}
