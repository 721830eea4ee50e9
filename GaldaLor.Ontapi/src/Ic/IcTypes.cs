namespace GaldaLor.Ontapi.Filer.Ic {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Ic;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/ic/ic-get-perf-stats"/>
	/// </summary>
	[XmlRoot("ic-get-perf-stats")]
	public class IcGetPerfStats : NaApi<IcGetPerfStatsResult> {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/ic/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class IcGetPerfStatsResult : ApiResult {
		
		/// <summary>
		/// Both arrays are Required, so a reply missing either element fails validation.
		/// </summary>
		private IcCounter[] IcPerfDetailsField;
		
		/// <summary>
		/// Entries come in groups of 27 per node and virtual interface; with 2 nodes and 3
		/// interfaces the array holds 162 entries.
		/// </summary>
		private VirtualInterfaceSocketStatInfo[] VirtualInterfaceSocketStatsField;
		
        /// <summary>
        /// Required: High Availability IC (Interconnect) Perf counter detailed list.
        /// </summary>
		[XmlArray("ic-perf-details")]
		[XmlArrayItem("ic-counter")]
        [Required]
		public IcCounter[] IcPerfDetails {
			get {
				return this.IcPerfDetailsField;
			}
			set {
				this.IcPerfDetailsField = value;
			}
		}

        /// <summary>
        /// Required: len(statsArray) = countNode*countVI*27; for each VI*27, there is Address Family [0|2], Connect errors, Connect requests, ConnectVi errors, ConnectVi requests, Write Error, Write requests, Write thruput/bytes, Write thruput/times, Read Error, Read requests, Read thruput/bytes, Read thruput/times, Listen errors, Listen max, Close errors, Active Connect (virtual), Opened (virtual) connection Count, Connect Fail virtual, Accept virtual/Request, Accept virtual/fail, Timeouts virtual Connect, Send No Buffer virtual, Reject virtual, Invalid Connect ID virtual, Destination Send Fail virtual;
        /// </summary>
		[XmlArray("virtual-interface-socket-stats")]
		[XmlArrayItem("virtual-interface-socket-stat-info")]
        [Required]
		public VirtualInterfaceSocketStatInfo[] VirtualInterfaceSocketStats {
			get {
				return this.VirtualInterfaceSocketStatsField;
			}
			set {
				this.VirtualInterfaceSocketStatsField = value;
			}
		}
	}
}
