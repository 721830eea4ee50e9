namespace GaldaLor.Ontapi.Filer.Lun {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Lun;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun/lun-read-raw"/>
	/// </summary>
	[XmlRoot("lun-read-raw")]
	public class LunReadRaw : NaApi<LunReadRawResult> {
		
		/// <summary>
		/// Length and offset carry no Range attribute, so negative values pass validation here and
		/// are left for the filer to reject.
		/// </summary>
		private long? LengthField;
		
		private long? OffsetField;
		
		private string PathField;

        /// <summary>
        /// Required: Length of data to be read from the LUN
        /// </summary>
		[XmlElement("length")]
        [Required]
		public long? Length {
			get {
				return this.LengthField;
			}
			set {
				this.LengthField = value;
			}
		}

        /// <summary>
        /// Required: Offset within the LUN to begin the read.
        /// </summary>
		[XmlElement("offset")]
        [Required]
		public long? Offset {
			get {
				return this.OffsetField;
			}
			set {
				this.OffsetField = value;
			}
		}

        /// <summary>
        /// Required: LUN pathname
        /// </summary>
		[XmlElement("path")]
        [Required]
		public string Path {
			get {
				return this.PathField;
			}
			set {
				this.PathField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class LunReadRawResult : ApiResult {
		
		/// <summary>
		/// The read data comes back as one string; callers must decode it themselves to get the
		/// bytes.
		/// </summary>
		private string EncodedDataField;
		
        /// <summary>
        /// Required: a byte[] (serialized as a string)
        /// </summary>
		[XmlElement("encoded-data")]
        [Required]
		public string EncodedData {
			get {
				return this.EncodedDataField;
			}
			set {
				this.EncodedDataField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun/lun-clone-stop"/>
	/// </summary>
	[XmlRoot("lun-clone-stop")]
	public class LunCloneStop : NaApi<LunCloneStopResult> {
		
		/// <summary>
		/// Names the LUN whose clone is to be stopped; it is the only field the call sends.
		/// </summary>
		private string PathField;

        /// <summary>
        /// Required: Path of the LUN thats being cloned
        /// </summary>
		[XmlElement("path")]
        [Required]
		public string Path {
			get {
				return this.PathField;
			}
			set {
				this.PathField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class LunCloneStopResult : ApiResult {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun/invalid-use-partner-cfmode-setting-info"/>
	/// </summary>
	[XmlRoot("invalid-use-partner-cfmode-setting-info")]
	public class InvalidUsePartnerCfmodeSettingInfo : NaSerializable {
		
		/// <summary>
		/// This is a data record found inside replies, not a call, so it derives from
		/// NaSerializable and has no result type.
		/// </summary>
		private string InitiatorGroupNameField;
		
		private bool? IsUsePartnerEnabledField;
		
		/// <summary>
        /// Required: Name of the initiator group that violates the use_partner setting.
        /// </summary>
		[XmlElement("initiator-group-name")]
        [Required]
		public string InitiatorGroupName {
			get {
				return this.InitiatorGroupNameField;
			}
			set {
				this.InitiatorGroupNameField = value;
			}
		}

        /// <summary>
        /// Required: Whether the use_partner setting is enabled for the initiator group.
        /// </summary>
		[XmlElement("is-use-partner-enabled")]
        [Required]
		public bool? IsUsePartnerEnabled {
			get {
				return this.IsUsePartnerEnabledField;
			}
			set {
				this.IsUsePartnerEnabledField = value;
			}
		}
	}
}
