namespace GaldaLor.Ontapi.Filer.Nfs {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Nfsv3;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/nfs/nfs-exportfs-modify-rule"/>
	/// </summary>
	[XmlRoot("nfs-exportfs-modify-rule")]
	public class NfsExportfsModifyRule : NaApi<NfsExportfsModifyRuleResult> {
		
		/// <summary>
		/// Nullable so that an unset flag is caught by the Required check rather than being sent as
		/// false.
		/// </summary>
		private bool? PersistentField;
		
		/// <summary>
		/// The Rule type comes from the Nfsv3 namespace imported above, so this call shares its
		/// rule record with that API.
		/// </summary>
		private Rule RuleField;
		
        /// <summary>
        /// Required: true—the changes to the export is saved in /etc/exports file; false—the changes to the export are available for this active session only.
        /// </summary>
		[XmlElement("persistent")]
        [Required]
		public bool? Persistent {
			get {
				return this.PersistentField;
			}
			set {
				this.PersistentField = value;
			}
		}

        /// <summary>
        /// Required: Export rule to modify. Export rules contain the client match list.
        /// </summary>
		[XmlElement("rule")]
        [Required]
		public Rule Rule {
			get {
				return this.RuleField;
			}
			set {
				this.RuleField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/nfs/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class NfsExportfsModifyRuleResult : ApiResult {
	}
}
