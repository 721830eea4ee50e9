/*
 * Request for useradmin-role-list, paired with UseradminRoleListResult.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Useradmin {
    [XmlRoot("useradmin-role-list")]
    public class UseradminRoleList : NaApi<UseradminRoleListResult> {
        private string RoleNameField;
        /// <summary>
        /// Not Required; when it is null, the role-name element is left out of the request.
        /// </summary>
        [XmlElement("role-name")]
        public string RoleName {
            get {
                return RoleNameField;
            }
            set {
                RoleNameField = value;
            }
        }
    }
}
