/*
 * Nested data type with two Required string values under a testinfo root; it derives from
 * NaSerializable rather than from NaApi or ApiResult.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Test {
    [XmlRoot("testinfo")]    public class Testinfo : NaSerializable {
        private string Value1Field;
        private string Value2Field;
        /// <summary>
        /// Both value1 and value2 are marked Required; neither property has a default.
        /// </summary>
        [XmlElement("value1")]
        [Required]
        public string Value1 {
            get {
                return Value1Field;
            }
            set {
                Value1Field = value;
            }
        }
        [XmlElement("value2")]
        [Required]
        public string Value2 {
            get {
                return Value2Field;
            }
            set {
                Value2Field = value;
            }
        }
    }
}
