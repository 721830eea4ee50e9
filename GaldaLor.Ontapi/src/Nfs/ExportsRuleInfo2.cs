/*
 * Binds one exports-rule-info-2 element: the two path names plus a security-rules wrapper that is
 * read into SecurityRuleInfo items.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Nfs
{
    /// <summary>
    /// One export rule with per-security-flavour host lists.
    /// </summary>
    [XmlRoot("exports-rule-info-2")]
    public class ExportsRuleInfo2 : NaSerializable
    {
        [XmlElement("pathname")]
        [Required]
        public string Pathname { get; set; }

        [XmlElement("actual-pathname")]
        public string ActualPathname { get; set; }

        /// <summary>
        /// Null when security-rules is missing. An empty wrapper gives an empty array.
        /// </summary>
        [XmlArray("security-rules")]
        [XmlArrayItem("security-rule-info")]
        public SecurityRuleInfo[] SecurityRules { get; set; }
    }
}
