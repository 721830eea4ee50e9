/*
 * Binds one exports-rule-info element for XmlSerializer. Each of the three host arrays is read
 * from a wrapper element of exports-hostname-info children, and it stays null when that wrapper is
 * absent.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Nfs
{
    /// <summary>
    /// One export rule: path and the hosts allowed to reach it.
    /// </summary>
    [XmlRoot("exports-rule-info")]
    public class ExportsRuleInfo : NaSerializable
    {
        [XmlElement("pathname")]
        [Required]
        public string Pathname { get; set; }

        [XmlElement("actual-pathname")]
        public string ActualPathname { get; set; }

        [XmlElement("anon")]
        public string Anon { get; set; }

        /// <summary>
        /// Backs NosuidEnabled. The setter also sets NosuidEnabledSpecified, which XmlSerializer
        /// checks before writing nosuid, so a rule built without touching the property leaves
        /// nosuid out.
        /// </summary>
        private bool? NosuidEnabledField;
        [XmlElement("nosuid")]
        public bool? NosuidEnabled
        {
            get { return NosuidEnabledField; }
            set { NosuidEnabledField = value; NosuidEnabledSpecified = true; }
        }
        [XmlIgnore]
        public bool NosuidEnabledSpecified;

        [XmlArray("read-only")]
        [XmlArrayItem("exports-hostname-info")]
        public ExportsHostnameInfo[] ReadOnly { get; set; }

        [XmlArray("read-write")]
        [XmlArrayItem("exports-hostname-info")]
        public ExportsHostnameInfo[] ReadWrite { get; set; }

        [XmlArray("root")]
        [XmlArrayItem("exports-hostname-info")]
        public ExportsHostnameInfo[] Root { get; set; }
    }
}
