namespace GaldaLor.Ontapi.Filer.Disk {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Disk;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/disk/disk-name"/>
	/// </summary>
	[XmlRoot("disk-name")]
	public class DiskName : NaSerializable {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/disk/disk-fail"/>
	/// </summary>
	[XmlRoot("disk-fail")]
	public class DiskFail : NaApi<DiskFailResult> {
		
		/// <summary>
		/// The disk reference is sent as a string, with no format check here.
		/// </summary>
		private string DiskField;
		
		/// <summary>
		/// Without assigning IsImmediate its element is never written and the filer picks its
		/// default.
		/// </summary>
		private bool? IsImmediateField;
		
        /// <summary>
        /// Used for setting the IsImmediate property as needed.
        /// </summary>
		[XmlIgnore]
		public bool IsImmediateSpecified;

        /// <summary>
        /// Required: Reference number of the disk to be failed.
        /// </summary>
		[XmlElement("disk")]
        [Required]
		public string Disk {
			get {
				return this.DiskField;
			}
			set {
				this.DiskField = value;
			}
		}

        /// <summary>
        /// Optional: Immediately or gracefully?
        /// </summary>
		[XmlElement("is-immediate")]
		public bool? IsImmediate {
			get {
				return this.IsImmediateField;
			}
			set {
				this.IsImmediateField = value;
				// Setting the property is what turns on the element; assigning the field directly
				// would leave it out.
				this.IsImmediateSpecified = true;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/disk/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class DiskFailResult : ApiResult {
	}
}
