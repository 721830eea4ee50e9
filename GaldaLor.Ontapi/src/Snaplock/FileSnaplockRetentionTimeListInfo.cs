/*
 * Request for file-snaplock-retention-time-list-info, which sends a list of paths and is paired
 * with FileSnaplockRetentionTimeListInfoResult.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
using GaldaLor.Ontapi.Filer.Nfs;


namespace GaldaLor.Ontapi.Filer.Snaplock {
    [XmlRoot("file-snaplock-retention-time-list-info")]
    public class FileSnaplockRetentionTimeListInfo : NaApi<FileSnaplockRetentionTimeListInfoResult> {
        private PathnameInfo[] PathnamesField;
        /// <summary>
        /// Required list; each PathnameInfo is written as a pathname-info child inside the
        /// pathnames wrapper.
        /// </summary>
        [XmlArray("pathnames")]
        [XmlArrayItem("pathname-info")]
        [Required]
        public PathnameInfo[] Pathnames {
            get {
                return PathnamesField;
            }
            set {
                PathnamesField = value;
            }
        }
    }
}
