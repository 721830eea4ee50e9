/*
 * Reply to system-api-list-types, holding a list of SystemApiTypeEntryInfo entries.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.SystemApi {
    [XmlRoot("results")]    public class SystemApiListTypesResult : ApiResult {
        private SystemApiTypeEntryInfo[] TypeEntriesField;
        /// <summary>
        /// Required list; each system-api-type-entry-info child inside type-entries becomes one
        /// item.
        /// </summary>
        [XmlArray("type-entries")]
        [XmlArrayItem("system-api-type-entry-info")]
        [Required]
        public SystemApiTypeEntryInfo[] TypeEntries {
            get {
                return TypeEntriesField;
            }
            set {
                TypeEntriesField = value;
            }
        }
    }
}
