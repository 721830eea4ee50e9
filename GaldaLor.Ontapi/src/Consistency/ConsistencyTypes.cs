namespace GaldaLor.Ontapi.Filer.Consistency {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Consistency;
    using GaldaLor.Ontapi.Filer.Volume;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/consistency/cg-start"/>
	/// </summary>
	[XmlRoot("cg-start")]
	public class CgStart : NaApi<CgStartResult> {
		
		/// <summary>
		/// The snapshot copies made under this name stay until a matching commit or abort is sent
		/// with the returned cg-id.
		/// </summary>
		private string SnapshotField;
		
		/// <summary>
		/// Timeout is a string, so no numeric check is made; a null value leaves the element out.
		/// </summary>
		private string TimeoutField;
		
		/// <summary>
		/// Each entry is written as a volume-name element inside volumes; the array is Required.
		/// </summary>
		private VolumeName[] VolumesField;

        /// <summary>
        /// Required: Base name of the snapshot copies. The snapshot copies created on the filer would be of the form &lt;snapshot_name&gt; on a volume-by-volume basis. Commit or abort the cg-start operation to delete these snapshot copies.
        /// </summary>
		[XmlElement("snapshot")]
        [Required]
		public string Snapshot {
			get {
				return this.SnapshotField;
			}
			set {
				this.SnapshotField = value;
			}
		}

        /// <summary>
        /// Optional: Timeout in seconds within which the consistency group Snapshot operation has to complete successfully. If this time limit is exceeded, the GaldaLor Manageability SDK sends an HTTP timeout error. When this timeout happens, the local manage ONTAP and GaldaLor Manageability SDK consistency group states may not remain synchronized. Thus, we recommend that you check when sending a consistency group start request, especially with time out and do one of the following, in the event the ManageONTAP and GaldaLor Manageability SDK consistency group states do not remain synchronized; re-register the Snapshot name used in the original 'cg-start' call, then 'cg-commit' or 'cg-abort' depending on the state of the ONTAP CG.
        /// </summary>
		[XmlElement("timeout")]
		public string Timeout {
			get {
				return this.TimeoutField;
			}
			set {
				this.TimeoutField = value;
			}
		}

        /// <summary>
        /// Required: Names of the volumes which need to be part of the consistency group operation. Volume names will be of the form /vol/vol1.
        /// </summary>
		[XmlArray("volumes")]
		[XmlArrayItem("volume-name")]
        [Required]
		public VolumeName[] Volumes {
			get {
				return this.VolumesField;
			}
			set {
				this.VolumesField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/consistency/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class CgStartResult : ApiResult {
		
		/// <summary>
		/// Keep this id: it is the only handle for committing or aborting the started group.
		/// </summary>
		private long? CgIdField;

        /// <summary>
        /// Required: ID of the consistency group which was started. This would be unique per cg-start call. This ID has to be provided to commit or abort operations.
        /// </summary>
		[XmlElement("cg-id")]
        [Required]
		public long? CgId {
			get {
				return this.CgIdField;
			}
			set {
				this.CgIdField = value;
			}
		}
	}
}
