/*
 * Nested data type for one capability, holding only its Required name under a
 * useradmin-capability-info root.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Useradmin {
    [XmlRoot("useradmin-capability-info")]    public class UseradminCapabilityInfo : NaSerializable {
        private string NameField;
        /// <summary>
        /// The only field; it is read from the name element.
        /// </summary>
        [XmlElement("name")]
        [Required]
        public string Name {
            get {
                return NameField;
            }
            set {
                NameField = value;
            }
        }
    }
}
