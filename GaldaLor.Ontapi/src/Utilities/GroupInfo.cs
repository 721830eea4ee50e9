/*
 * Nested data type mapped to a group-info element and serialized through NaSerializable. It
 * carries seventeen values, and every one is marked Required: eleven nullable longs for
 * identifiers, sizes, progress and counters, and six strings for states, names, tree and type.
 * Because the numbers are nullable, a missing element can be told apart from an explicit 0 after
 * XmlSerializer reads the XML. Unlike the sizes in the LUN results, none of these values has a
 * Range mark.
 */
using System;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Utilities {
    [XmlRoot("group-info")]    public class GroupInfo : NaSerializable {
        /// <summary>
        /// The global:: prefix makes System.Nullable resolve from the root namespace, so no
        /// namespace or type named System inside GaldaLor.Ontapi can capture the name.
        /// </summary>
        private global::System.Nullable<long> DiskCopySourceIdField;
        private global::System.Nullable<long> DiskCopyTargetIdField;
        private string FsmStateField;
        private global::System.Nullable<long> IdField;
        private global::System.Nullable<long> ParentIdField;
        private string ParentStateField;
        private string ParentTypeField;
        private string RaidNameField;
        private global::System.Nullable<long> RaidSizeField;
        private global::System.Nullable<long> ReconsProgressField;
        private global::System.Nullable<long> ReparityProgressField;
        private global::System.Nullable<long> ScrubCksumErrField;
        private global::System.Nullable<long> ScrubMediaErrField;
        private global::System.Nullable<long> ScrubPiField;
        private global::System.Nullable<long> ScrubProgressField;
        private string TreeField;
        private string TypeField;
        /// <summary>
        /// If disk-copy-source-id is missing from the XML, the value stays null; text that is not
        /// an integer makes deserialization fail.
        /// </summary>
        [XmlElement("disk-copy-source-id")]
        [Required]
        public global::System.Nullable<long> DiskCopySourceId {
            get {
                return DiskCopySourceIdField;
            }
            set {
                DiskCopySourceIdField = value;
            }
        }
        /// <summary>
        /// Counterpart of disk-copy-source-id; it is read from disk-copy-target-id.
        /// </summary>
        [XmlElement("disk-copy-target-id")]
        [Required]
        public global::System.Nullable<long> DiskCopyTargetId {
            get {
                return DiskCopyTargetIdField;
            }
            set {
                DiskCopyTargetIdField = value;
            }
        }
        /// <summary>
        /// Kept as raw text; the class does not check it against any fixed set of values.
        /// </summary>
        [XmlElement("fsm-state")]
        [Required]
        public string FsmState {
            get {
                return FsmStateField;
            }
            set {
                FsmStateField = value;
            }
        }
        /// <summary>
        /// Its own identifier; the parent-id element below refers to a parent by its identifier.
        /// </summary>
        [XmlElement("id")]
        [Required]
        public global::System.Nullable<long> Id {
            get {
                return IdField;
            }
            set {
                IdField = value;
            }
        }
        /// <summary>
        /// Together with parent-state and parent-type, this describes the parent; all three are
        /// Required on their own.
        /// </summary>
        [XmlElement("parent-id")]
        [Required]
        public global::System.Nullable<long> ParentId {
            get {
                return ParentIdField;
            }
            set {
                ParentIdField = value;
            }
        }
        /// <summary>
        /// Free text, like fsm-state; no set of allowed values is enforced here.
        /// </summary>
        [XmlElement("parent-state")]
        [Required]
        public string ParentState {
            get {
                return ParentStateField;
            }
            set {
                ParentStateField = value;
            }
        }
        /// <summary>
        /// Free text; the class does not interpret it.
        /// </summary>
        [XmlElement("parent-type")]
        [Required]
        public string ParentType {
            get {
                return ParentTypeField;
            }
            set {
                ParentTypeField = value;
            }
        }
        /// <summary>
        /// Read from raid-name as a string.
        /// </summary>
        [XmlElement("raid-name")]
        [Required]
        public string RaidName {
            get {
                return RaidNameField;
            }
            set {
                RaidNameField = value;
            }
        }
        /// <summary>
        /// A long with no Range mark, so a negative value in the XML is kept as it is.
        /// </summary>
        [XmlElement("raid-size")]
        [Required]
        public global::System.Nullable<long> RaidSize {
            get {
                return RaidSizeField;
            }
            set {
                RaidSizeField = value;
            }
        }
        /// <summary>
        /// Kept as a raw long; the code does not scale it or limit it to a percentage range.
        /// </summary>
        [XmlElement("recons-progress")]
        [Required]
        public global::System.Nullable<long> ReconsProgress {
            get {
                return ReconsProgressField;
            }
            set {
                ReconsProgressField = value;
            }
        }
        /// <summary>
        /// Kept as a raw long, the same as recons-progress; the code does not check it.
        /// </summary>
        [XmlElement("reparity-progress")]
        [Required]
        public global::System.Nullable<long> ReparityProgress {
            get {
                return ReparityProgressField;
            }
            set {
                ReparityProgressField = value;
            }
        }
        /// <summary>
        /// The error and scrub counters below are stored exactly as received, with no check that
        /// they are zero or above.
        /// </summary>
        [XmlElement("scrub-cksum-err")]
        [Required]
        public global::System.Nullable<long> ScrubCksumErr {
            get {
                return ScrubCksumErrField;
            }
            set {
                ScrubCksumErrField = value;
            }
        }
        /// <summary>
        /// Read from scrub-media-err as a raw long, alongside scrub-cksum-err.
        /// </summary>
        [XmlElement("scrub-media-err")]
        [Required]
        public global::System.Nullable<long> ScrubMediaErr {
            get {
                return ScrubMediaErrField;
            }
            set {
                ScrubMediaErrField = value;
            }
        }
        /// <summary>
        /// Read from scrub-pi as a raw long.
        /// </summary>
        [XmlElement("scrub-pi")]
        [Required]
        public global::System.Nullable<long> ScrubPi {
            get {
                return ScrubPiField;
            }
            set {
                ScrubPiField = value;
            }
        }
        /// <summary>
        /// Kept as a raw long with no Range mark, like the other progress values.
        /// </summary>
        [XmlElement("scrub-progress")]
        [Required]
        public global::System.Nullable<long> ScrubProgress {
            get {
                return ScrubProgressField;
            }
            set {
                ScrubProgressField = value;
            }
        }
        /// <summary>
        /// Free text read from the tree element.
        /// </summary>
        [XmlElement("tree")]
        [Required]
        public string Tree {
            get {
                return TreeField;
            }
            set {
                TreeField = value;
            }
        }
        /// <summary>
        /// Free text read from the type element; it is marked Required like every other member of
        /// this class.
        /// </summary>
        [XmlElement("type")]
        [Required]
        public string Type {
            get {
                return TypeField;
            }
            set {
                TypeField = value;
            }
        }
    }
}
