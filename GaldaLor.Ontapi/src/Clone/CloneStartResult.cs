/*
 * Reply to clone-start, carrying the identifier of the started clone under the shared results
 * root.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Clone {
    [XmlRoot("results")]    public class CloneStartResult : ApiResult {
        private CloneId CloneIdField;
        /// <summary>
        /// A single nested clone-id element, read into a CloneId object rather than a plain string.
        /// </summary>
        [XmlElement("clone-id")]
        [Required]
        public CloneId CloneId {
            get {
                return CloneIdField;
            }
            set {
                CloneIdField = value;
            }
        }
    }
}
