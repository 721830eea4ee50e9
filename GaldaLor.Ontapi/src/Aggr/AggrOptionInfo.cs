/*
 * Holds one name–value option from an aggr-option-info element in
 * AggrOptionsListInfoResult.Options.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Aggr
{
    /// <summary>
    /// One option of an aggregate.
    /// </summary>
    [XmlRoot("aggr-option-info")]
    public class AggrOptionInfo : NaSerializable
    {
        [XmlElement("name")]
        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Text as reported, whatever the option's kind.
        /// </summary>
        [XmlElement("value")]
        public string Value { get; set; }
    }
}
