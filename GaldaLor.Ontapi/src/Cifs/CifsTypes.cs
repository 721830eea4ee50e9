namespace GaldaLor.Ontapi.Filer.Cifs {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Cifs;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/cifs/cifs-share-change"/>
	/// </summary>
	[XmlRoot("cifs-share-change")]
	public class CifsShareChange : NaApi<CifsShareChangeResult> {
		
		/// <summary>
		/// Caching, comment and forcegroup are string fields with no Specified flag; a null value
		/// leaves the element out.
		/// </summary>
		private string CachingField;
		
		private string CommentField;
		
		/// <summary>
		/// Each optional value-typed field here has a Specified flag; the element is only written
		/// once its property setter has run.
		/// </summary>
		private long? DirUmaskField;
		
        /// <summary>
        /// Used for setting the DirUmask property as needed.
        /// </summary>
		[XmlIgnore]
		public bool DirUmaskSpecified;
		
		/// <summary>
		/// Umask values are plain longs with no Range attribute, so out-of-mode values such as
		/// 01000 pass validation here.
		/// </summary>
		private long? FileUmaskField;
		
        /// <summary>
        /// Used for setting the FileUmask property as needed.
        /// </summary>
		[XmlIgnore]
		public bool FileUmaskSpecified;
		
		private string ForcegroupField;
		
		/// <summary>
		/// Optional booleans only change the share when set; leaving them unset keeps the current
		/// value rather than sending false.
		/// </summary>
		private bool? IsBrowseField;
		
        /// <summary>
        /// Used for setting the IsBrowse property as needed.
        /// </summary>
		[XmlIgnore]
		public bool IsBrowseSpecified;
		
		private bool? IsSymlinkStrictSecurityField;
		
        /// <summary>
        /// Used for setting the IsSymlinkStrictSecurity property as needed.
        /// </summary>
		[XmlIgnore]
		public bool IsSymlinkStrictSecuritySpecified;
		
		private bool? IsVscanField;
		
        /// <summary>
        /// Used for setting the IsVscan property as needed.
        /// </summary>
		[XmlIgnore]
		public bool IsVscanSpecified;
		
		private bool? IsVscanreadField;
		
        /// <summary>
        /// Used for setting the IsVscanread property as needed.
        /// </summary>
		[XmlIgnore]
		public bool IsVscanreadSpecified;
		
		private bool? IsWidelinkField;
		
        /// <summary>
        /// Used for setting the IsWidelink property as needed.
        /// </summary>
		[XmlIgnore]
		public bool IsWidelinkSpecified;
		
		/// <summary>
		/// No Range is set, so zero and negative values pass validation.
		/// </summary>
		private long? MaxusersField;
		
        /// <summary>
        /// Used for setting the Maxusers property as needed.
        /// </summary>
		[XmlIgnore]
		public bool MaxusersSpecified;
		
		/// <summary>
		/// The only Required field: the call names the share to change, and every other field is an
		/// optional change to it.
		/// </summary>
		private string ShareNameField;
		
		private long? UmaskField;
		
        /// <summary>
        /// Used for setting the Umask property as needed.
        /// </summary>
		[XmlIgnore]
		public bool UmaskSpecified;

        /// <summary>
        /// Optional: New caching behavior.
        /// </summary>
		[XmlElement("caching")]
		public string Caching {
			get {
				return this.CachingField;
			}
			set {
				this.CachingField = value;
			}
		}

        /// <summary>
        /// Optional: New text description of the share.
        /// </summary>
		[XmlElement("comment")]
		public string Comment {
			get {
				return this.CommentField;
			}
			set {
				this.CommentField = value;
			}
		}

        /// <summary>
        /// Optional: New new directory create mask. The mode is 0777 minus this mode.
        /// </summary>
		[XmlElement("dir-umask")]
		public long? DirUmask {
			get {
				return this.DirUmaskField;
			}
			set {
				this.DirUmaskField = value;
				// Assigning the property marks it specified even when the value is null; leave it
				// unassigned to keep the current setting.
				this.DirUmaskSpecified = true;
			}
		}

        /// <summary>
        /// Optional: New file create mask. The mode is 0777 minus this mode.
        /// </summary>
		[XmlElement("file-umask")]
		public long? FileUmask {
			get {
				return this.FileUmaskField;
			}
			set {
				this.FileUmaskField = value;
				this.FileUmaskSpecified = true;
			}
		}

        /// <summary>
        /// Optional: Name of the new forcegroup a file belongs to upon creation.
        /// </summary>
		[XmlElement("forcegroup")]
		public string Forcegroup {
			get {
				return this.ForcegroupField;
			}
			set {
				this.ForcegroupField = value;
			}
		}

        /// <summary>
        /// Optional: True if the share is visible when NetBIOS browsing is enabled.
        /// </summary>
		[XmlElement("is-browse")]
		public bool? IsBrowse {
			get {
				return this.IsBrowseField;
			}
			set {
				this.IsBrowseField = value;
				this.IsBrowseSpecified = true;
			}
		}

        /// <summary>
        /// Optional: Is set to true if strict security while using symlinks.
        /// </summary>
		[XmlElement("is-symlink-strict-security")]
		public bool? IsSymlinkStrictSecurity {
			get {
				return this.IsSymlinkStrictSecurityField;
			}
			set {
				this.IsSymlinkStrictSecurityField = value;
				this.IsSymlinkStrictSecuritySpecified = true;
			}
		}

        /// <summary>
        /// Optional: True if this share must be scanned by virus scanner.
        /// </summary>
		[XmlElement("is-vscan")]
		public bool? IsVscan {
			get {
				return this.IsVscanField;
			}
			set {
				this.IsVscanField = value;
				this.IsVscanSpecified = true;
			}
		}

        /// <summary>
        /// Optional: True if read only files must be virus scanned when opening.
        /// </summary>
		[XmlElement("is-vscanread")]
		public bool? IsVscanread {
			get {
				return this.IsVscanreadField;
			}
			set {
				this.IsVscanreadField = value;
				this.IsVscanreadSpecified = true;
			}
		}

        /// <summary>
        /// Optional: Is set to true when filer is allowed to follow symbolic links.
        /// </summary>
		[XmlElement("is-widelink")]
		public bool? IsWidelink {
			get {
				return this.IsWidelinkField;
			}
			set {
				this.IsWidelinkField = value;
				this.IsWidelinkSpecified = true;
			}
		}

        /// <summary>
        /// Optional: Maximum number of users allowed to mount this share.
        /// </summary>
		[XmlElement("maxusers")]
		public long? Maxusers {
			get {
				return this.MaxusersField;
			}
			set {
				this.MaxusersField = value;
				this.MaxusersSpecified = true;
			}
		}

        /// <summary>
        /// Required: Name of the share to change.
        /// </summary>
		[XmlElement("share-name")]
        [Required]
		public string ShareName {
			get {
				return this.ShareNameField;
			}
			set {
				this.ShareNameField = value;
			}
		}

        /// <summary>
        /// Optional: Value of new umask.
        /// </summary>
		[XmlElement("umask")]
		public long? Umask {
			get {
				return this.UmaskField;
			}
			set {
				this.UmaskField = value;
				// Same rule as the other optional fields: the setter turns on the element.
				this.UmaskSpecified = true;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/cifs/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class CifsShareChangeResult : ApiResult {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/cifs/cifs-setup-verify-passwd-and-group"/>
	/// </summary>
	[XmlRoot("cifs-setup-verify-passwd-and-group")]
	public class CifsSetupVerifyPasswdAndGroup : NaApi<CifsSetupVerifyPasswdAndGroupResult> {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/cifs/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class CifsSetupVerifyPasswdAndGroupResult : ApiResult {
		
		/// <summary>
		/// All three flags are Required in the reply, so a partial answer fails validation.
		/// </summary>
		private bool? GroupFileExistsField;
		
		private bool? PasswdFileExistsField;
		
		/// <summary>
		/// Named RequiredField only because the XML element is "required"; it is a result value,
		/// not a validation marker.
		/// </summary>
		private bool? RequiredField;

        /// <summary>
        /// Required: Indicates if /etc/group file exists.
        /// </summary>
		[XmlElement("group-file-exists")]
        [Required]
		public bool? GroupFileExists {
			get {
				return this.GroupFileExistsField;
			}
			set {
				this.GroupFileExistsField = value;
			}
		}

        /// <summary>
        /// Required: Indicates if /etc/passwd file exists.
        /// </summary>
		[XmlElement("passwd-file-exists")]
        [Required]
		public bool? PasswdFileExists {
			get {
				return this.PasswdFileExistsField;
			}
			set {
				this.PasswdFileExistsField = value;
			}
		}

        /// <summary>
        /// Required: Indicates if /etc/passwd and /etc/group files are required.
        /// </summary>
		[XmlElement("required")]
        [Required]
		public bool? Required {
			get {
				return this.RequiredField;
			}
			set {
				this.RequiredField = value;
			}
		}
	}
}
