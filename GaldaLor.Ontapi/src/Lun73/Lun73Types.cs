namespace GaldaLor.Ontapi.Filer.Lun73 {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Lun73;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun73/lun-set-serial-number"/>
	/// </summary>
	[XmlRoot("lun-set-serial-number")]
	public class LunSetSerialNumber : NaApi<LunSetSerialNumberResult> {
		
		/// <summary>
		/// Both the LUN path and the new serial number are Required.
		/// </summary>
		private string PathField;
		
		/// <summary>
		/// Only presence is checked here, not the length or character set of the serial number.
		/// </summary>
		private string SerialNumberField;

        /// <summary>
        /// Required: Path of the LUN for which the serial number needs to be changed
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

        /// <summary>
        /// Required: New 12 ASCII character Serial number, for the LUN
        /// </summary>
		[XmlElement("serial-number")]
        [Required]
		public string SerialNumber {
			get {
				return this.SerialNumberField;
			}
			set {
				this.SerialNumberField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun73/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class LunSetSerialNumberResult : ApiResult {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun73/lun-restore-qtree-nondisruptive-restore"/>
	/// </summary>
	[XmlRoot("lun-restore-qtree-nondisruptive-restore")]
	public class LunRestoreQtreeNondisruptiveRestore : NaApi<LunRestoreQtreeNondisruptiveRestoreResult> {
		
		/// <summary>
		/// The qtree path is Required together with the transaction id.
		/// </summary>
		private string QtreePathField;
		
		/// <summary>
		/// Decimal rather than long so the full unsigned 64-bit range fits; the Range attribute
		/// allows 0 to 18446744073709551615.
		/// </summary>
		private decimal? TransactionIdField;

        /// <summary>
        /// Required: Path of qtree for which the Restore operations are to be performed
        /// </summary>
		[XmlElement("qtree-path")]
        [Required]
		public string QtreePath {
			get {
				return this.QtreePathField;
			}
			set {
				this.QtreePathField = value;
			}
		}

        /// <summary>
        /// Required: The IGroup Transaction ID obtained from igroup-set-notification-config
        /// </summary>
		[XmlElement("transaction-id")]
        [Range(0D, 18446744073709551615D)]
        [Required]
		public decimal? TransactionId {
			get {
				return this.TransactionIdField;
			}
			set {
				this.TransactionIdField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/lun73/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class LunRestoreQtreeNondisruptiveRestoreResult : ApiResult {
	}
}
