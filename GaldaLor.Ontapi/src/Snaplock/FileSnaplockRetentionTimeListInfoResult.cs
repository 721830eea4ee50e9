/*
 * Reply to file-snaplock-retention-time-list-info, holding retention details under the shared
 * results root.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Snaplock {
    [XmlRoot("results")]    public class FileSnaplockRetentionTimeListInfoResult : ApiResult {
        private FileRetentionInfo[] FileRetentionDetailsField;
        /// <summary>
        /// Each file-retention-info child inside file-retention-details becomes one
        /// FileRetentionInfo item.
        /// </summary>
        [XmlArray("file-retention-details")]
        [XmlArrayItem("file-retention-info")]
        [Required]
        public FileRetentionInfo[] FileRetentionDetails {
            get {
                return FileRetentionDetailsField;
            }
            set {
                FileRetentionDetailsField = value;
            }
        }
    }
}
