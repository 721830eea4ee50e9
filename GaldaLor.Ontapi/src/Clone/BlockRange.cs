/*
 * Describes one block range for a clone request. Each setter also raises its Specified flag, so
 * XmlSerializer writes an element once it has been assigned, even with null.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Clone
{
    /// <summary>
    /// One range of blocks to clone: BlockCount blocks from SourceBlockNumber to DestinationBlockNumber.
    /// </summary>
    [XmlRoot("block-range")]
    public class BlockRange : NaSerializable
    {
        /// <summary>
        /// Backing field, so the setter can update the Specified flag alongside the value.
        /// </summary>
        private decimal? SourceBlockNumberField;
        [XmlElement("source-block-number")]
        [Required]
        [Range(0, 1.8446744073709552E+19)]
        public decimal? SourceBlockNumber
        {
            get { return SourceBlockNumberField; }
            set { SourceBlockNumberField = value; SourceBlockNumberSpecified = true; }
        }
        /// <summary>
        /// XmlIgnore keeps the flag out of the XML, while XmlSerializer still reads it to decide
        /// whether to emit source-block-number.
        /// </summary>
        [XmlIgnore]
        public bool SourceBlockNumberSpecified;

        /// <summary>
        /// Same field-plus-flag pattern as the source number.
        /// </summary>
        private decimal? DestinationBlockNumberField;
        [XmlElement("destination-block-number")]
        [Required]
        [Range(0, 1.8446744073709552E+19)]
        public decimal? DestinationBlockNumber
        {
            get { return DestinationBlockNumberField; }
            set { DestinationBlockNumberField = value; DestinationBlockNumberSpecified = true; }
        }
        [XmlIgnore]
        public bool DestinationBlockNumberSpecified;

        /// <summary>
        /// Same pattern, for the length of the range.
        /// </summary>
        private decimal? BlockCountField;
        [XmlElement("block-count")]
        [Required]
        [Range(1, 1.8446744073709552E+19)]
        public decimal? BlockCount
        {
            get { return BlockCountField; }
            set { BlockCountField = value; BlockCountSpecified = true; }
        }
        [XmlIgnore]
        public bool BlockCountSpecified;
    }
}
