/*
 * Request body for the clone-start call, paired through NaApi with CloneStartResult. Only
 * source-path is marked Required. The two optional flags follow the XmlSerializer Specified
 * pattern, so they are written only after a value has been assigned through their properties.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Clone {
    [XmlRoot("clone-start")]
    public class CloneStart : NaApi<CloneStartResult> {
        private BlockRange[] BlockRangesField;
        private bool? ChangeLogField;
        /// <summary>
        /// XmlIgnore keeps this flag out of the XML itself; XmlSerializer checks a public bool
        /// named ChangeLogSpecified to decide whether change-log is written.
        /// </summary>
        [XmlIgnore()]        public bool ChangeLogSpecified;
        private string DestinationPathField;
        private bool? NoSnapField;
        [XmlIgnore()]        public bool NoSnapSpecified;
        private string SourcePathField;
        /// <summary>
        /// Optional list: when null, the block-ranges wrapper is left out; each item is written as
        /// a block-range child.
        /// </summary>
        [XmlArray("block-ranges")]
        [XmlArrayItem("block-range")]
        public BlockRange[] BlockRanges {
            get {
                return BlockRangesField;
            }
            set {
                BlockRangesField = value;
            }
        }
        [XmlElement("change-log")]
        public bool? ChangeLog {
            get {
                return ChangeLogField;
            }
            set {
                ChangeLogField = value;
                // Any assignment marks the element as present, even an assignment of null.
                ChangeLogSpecified = true;
            }
        }
        [XmlElement("destination-path")]
        public string DestinationPath {
            get {
                return DestinationPathField;
            }
            set {
                DestinationPathField = value;
            }
        }
        [XmlElement("no-snap")]
        public bool? NoSnap {
            get {
                return NoSnapField;
            }
            set {
                NoSnapField = value;
                // Same rule as ChangeLog: setting the property turns on NoSnapSpecified, so
                // no-snap goes into the request.
                NoSnapSpecified = true;
            }
        }
        [XmlElement("source-path")]
        [Required]
        public string SourcePath {
            get {
                return SourcePathField;
            }
            set {
                SourcePathField = value;
            }
        }
    }
}
