namespace GaldaLor.Ontapi.Filer.Cifs {
    using System.Xml.Serialization;
    using GaldaLor.Ontapi.Filer;
    using System.Web;
    
    
    /// <summary>
    ///This API returns the user's home directory path.</summary>
    [XmlRoot("cifs-homedir-path-get-for-user")]
    public class CifsHomedirPathGetForUser : NaApi<CifsHomedirPathGetForUserResult> {
        
        /// <summary>
        /// Required. The name is sent exactly as given.
        /// </summary>
        private string UserNameField;
        
        /// <summary>
        ///Name of the (CIFS) user for which the home directory is queried.</summary>
        [XmlElement("user-name")]
        [GaldaLor.Ontapi.Validate.Required]
        public string UserName {
            get {
                return this.UserNameField;
            }
            set {
                this.UserNameField = value;
            }
        }
    }
    /// <summary>
    ///Result object for cifs-homedir-path-get-for-user</summary>
    [XmlRoot("results")]
    public class CifsHomedirPathGetForUserResult : ApiResult {
        
        /// <summary>
        /// Optional in the reply, so it is null when no path is found.
        /// </summary>
        private string HomedirPathUserField;
        
        /// <summary>
        ///This is the user home directory path found.</summary>
        [XmlElement("homedir-path-user")]
        public string HomedirPathUser {
            get {
                return this.HomedirPathUserField;
            }
            set {
                this.HomedirPathUserField = value;
            }
        }
    }
}
