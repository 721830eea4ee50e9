namespace GaldaLor.Ontapi.Filer.Fiji {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Fiji;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/fiji/fiji-list-info"/>
	/// </summary>
	[XmlRoot("fiji-list-info")]
	public class FijiListInfo : NaApi<FijiListInfoResult> {
		
		/// <summary>
		/// The Specified flag controls whether the tag is written; a fresh request leaves it out
		/// and lists every filter.
		/// </summary>
		private int? FijiFilterTagField;
		
        /// <summary>
        /// Used for setting the FijiFilterTag property as needed.
        /// </summary>
		[XmlIgnore]
		public bool FijiFilterTagSpecified;

        /// <summary>
        /// Optional: A value between 0 and 15, inclusive.
        /// </summary>
		[XmlElement("fiji-filter-tag")]
        [Range(0L, 15L)]
		public int? FijiFilterTag {
			get {
				return this.FijiFilterTagField;
			}
			set {
				this.FijiFilterTagField = value;
				// Any assignment sets the flag, so a later null still writes the element; the
				// Range check allows only 0 to 15.
				this.FijiFilterTagSpecified = true;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/fiji/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class FijiListInfoResult : ApiResult {
		
		/// <summary>
		/// Required: an empty filter list must still come back as an element.
		/// </summary>
		private FijiExpressionInfo[] FijiExpressionsField;

        /// <summary>
        /// Required: List of the contents of all the filters (represented as expressions).
        /// </summary>
		[XmlArray("fiji-expressions")]
		[XmlArrayItem("fiji-expression-info")]
        [Required]
		public FijiExpressionInfo[] FijiExpressions {
			get {
				return this.FijiExpressionsField;
			}
			set {
				this.FijiExpressionsField = value;
			}
		}
	}
}
