/*
 * Reply to useradmin-role-list, holding the roles under the shared results root.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Useradmin {
    [XmlRoot("results")]    public class UseradminRoleListResult : ApiResult {
        private UseradminRoleInfo[] UseradminRolesField;
        /// <summary>
        /// Required list; each useradmin-role-info child inside useradmin-roles becomes one
        /// UseradminRoleInfo item.
        /// </summary>
        [XmlArray("useradmin-roles")]
        [XmlArrayItem("useradmin-role-info")]
        [Required]
        public UseradminRoleInfo[] UseradminRoles {
            get {
                return UseradminRolesField;
            }
            set {
                UseradminRolesField = value;
            }
        }
    }
}
