/*
 * Holds one expander phy's link counters and port details as an XML-serializable record rooted at
 * phy-expander-info. Seven counters are nullable longs, each declared Required and bounded from 0
 * to 4294967296; the link rate, port id and port state are strings. Every property is a plain
 * pass-through to its private field, with no flag tracking whether a value was set.
 */
namespace GaldaLor.Ontapi.Filer.Ses73 {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Ses;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/ses73/phy-expander-info"/>
	/// </summary>
	[XmlRoot("phy-expander-info")]
	public class PhyExpanderInfo : NaSerializable {
		
		/// <summary>
		/// A long holds the whole declared range, while an int would overflow above 2147483647,
		/// well short of the 4294967296 upper bound.
		/// </summary>
		private long? CrcErrorCountField;
		
		private long? InvalidDwordCountField;
		
		private string LinkRateField;
		
		private long? LossDwordCountField;
		
		private long? PathwayTimeoutField;
		
		private long? PhyChangeCountField;
		
		private long? PhyResetProblemField;
		
		private string PortIdField;
		
		private string PortStateField;
		
		private long? RunningDisparityCountField;
		
        /// <summary>
        /// Required: a value between 0 and 4294967296, inclusive.
        /// </summary>
		[XmlElement("crc-error-count")]
        [Range(0L, 4294967296L)]
        [Required]
		public long? CrcErrorCount {
			get {
				return this.CrcErrorCountField;
			}
			set {
				// The setter does no bounds checking itself; the Range attribute only declares the
				// limits, so a value such as -1 is stored as given.
				this.CrcErrorCountField = value;
			}
		}

        /// <summary>
        /// Required: a value between 0 and 4294967296, inclusive.
        /// </summary>
		[XmlElement("invalid-dword-count")]
        [Range(0L, 4294967296L)]
        [Required]
		public long? InvalidDwordCount {
			get {
				return this.InvalidDwordCountField;
			}
			set {
				this.InvalidDwordCountField = value;
			}
		}
		
		/// <summary>
		/// Unlike PortId and PortState, LinkRate has no Required attribute, so it is the only
		/// member of this record left optional.
		/// </summary>
		[XmlElement("link-rate")]
		public string LinkRate {
			get {
				return this.LinkRateField;
			}
			set {
				this.LinkRateField = value;
			}
		}

        /// <summary>
        /// Required: a value between 0 and 4294967296, inclusive.
        /// </summary>
		[XmlElement("loss-dword-count")]
        [Range(0L, 4294967296L)]
        [Required]
		public long? LossDwordCount {
			get {
				return this.LossDwordCountField;
			}
			set {
				this.LossDwordCountField = value;
			}
		}

        /// <summary>
        /// Required: a value between 0 and 4294967296, inclusive.
        /// </summary>
		[XmlElement("pathway-timeout")]
        [Range(0L, 4294967296L)]
        [Required]
		public long? PathwayTimeout {
			get {
				return this.PathwayTimeoutField;
			}
			set {
				this.PathwayTimeoutField = value;
			}
		}

        /// <summary>
        /// Required: a value between 0 and 4294967296, inclusive.
        /// </summary>
		[XmlElement("phy-change-count")]
        [Range(0L, 4294967296L)]
        [Required]
		public long? PhyChangeCount {
			get {
				return this.PhyChangeCountField;
			}
			set {
				this.PhyChangeCountField = value;
			}
		}

        /// <summary>
        /// Required: a value between 0 and 4294967296, inclusive.
        /// </summary>
		[XmlElement("phy-reset-problem")]
        [Range(0L, 4294967296L)]
        [Required]
		public long? PhyResetProblem {
			get {
				return this.PhyResetProblemField;
			}
			set {
				this.PhyResetProblemField = value;
			}
		}
		
		/// <summary>
		/// Kept as a string, so no numeric range applies and any text in the port-id element is
		/// stored unchanged.
		/// </summary>
		[XmlElement("port-id")]
        [Required]
		public string PortId {
			get {
				return this.PortIdField;
			}
			set {
				this.PortIdField = value;
			}
		}
		
		[XmlElement("port-state")]
        [Required]
		public string PortState {
			get {
				return this.PortStateField;
			}
			set {
				this.PortStateField = value;
			}
		}

        /// <summary>
        /// Required: a value between 0 and 4294967296, inclusive.
        /// </summary>
		[XmlElement("running-disparity-count")]
        [Range(0L, 4294967296L)]
        [Required]
		public long? RunningDisparityCount {
			// Like the other six counters, this returns the raw stored value, which is null when
			// the element was absent from the reply.
			get {
				return this.RunningDisparityCountField;
			}
			set {
				this.RunningDisparityCountField = value;
			}
		}
	}
}
