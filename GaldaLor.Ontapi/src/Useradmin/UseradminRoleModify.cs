using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Validate;
using System.Xml;
using System.Xml.Serialization;
using log4net;

namespace GaldaLor.Ontapi.Filer.Useradmin {
    /// <summary type="request">
    /// <para>
    /// The useradmin-role-modify API allows to modify a role.
    /// </para>
    ///
    /// </summary>
    ///
    ///
    [XmlRoot("useradmin-role-modify")]
    public class UseradminRoleModify : NaApi<UseradminRoleModifyResult> { 
        /// <param name="useradmin_role">
        /// <para>
        /// <i>Required.</i> Information about the
        /// role that will be modified.  The role
        /// name defines the role that will be
        /// modified.  To define the properties of
        /// the role to be modified use the class
        /// privileges and the boolean
        /// settings.
        /// </para>
        ///
        /// </param>
        ///
        ///
        [XmlElement("useradmin-role")]
        [Required]
        public UseradminRoleInfo UseradminRole { get; set; }



    }
}
