/*
 * Reply to system-api-list, holding a list of SystemApiInfo entries.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.SystemApi {
    [XmlRoot("results")]    public class SystemApiListResult : ApiResult {
        private SystemApiInfo[] ApisField;
        /// <summary>
        /// Required list; each system-api-info child inside the apis wrapper becomes one item.
        /// </summary>
        [XmlArray("apis")]
        [XmlArrayItem("system-api-info")]
        [Required]
        public SystemApiInfo[] Apis {
            get {
                return ApisField;
            }
            set {
                ApisField = value;
            }
        }
    }
}
