/*
 * Reply to system-get-info, which wraps a single SystemInfo object.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.SystemApi {
    [XmlRoot("results")]    public class SystemGetInfoResult : ApiResult {
        private SystemInfo SystemInfoField;
        /// <summary>
        /// A single nested system-info element, marked Required.
        /// </summary>
        [XmlElement("system-info")]
        [Required]
        public SystemInfo SystemInfo {
            get {
                return SystemInfoField;
            }
            set {
                SystemInfoField = value;
            }
        }
    }
}
