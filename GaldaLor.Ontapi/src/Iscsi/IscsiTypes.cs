namespace GaldaLor.Ontapi.Filer.Iscsi {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Iscsi;
    using GaldaLor.Ontapi.Filer.Igroup;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/iscsi-tpgroup-interface-delete"/>
	/// </summary>
	[XmlRoot("iscsi-tpgroup-interface-delete")]
	public class IscsiTpgroupInterfaceDelete : NaApi<IscsiTpgroupInterfaceDeleteResult> {
		
		/// <summary>
		/// Both the interface name and the target portal group tag must be set before the delete
		/// call validates.
		/// </summary>
		private string InterfaceNameField;
		
		/// <summary>
		/// No Range is declared, so any long value, including negative ones, passes validation.
		/// </summary>
		private long? TpgroupTagField;

        /// <summary>
        /// Required: Network interface to remove to the list of member network interfaces of a target portal group.
        /// </summary>
		[XmlElement("interface-name")]
        [Required]
		public string InterfaceName {
			get {
				return this.InterfaceNameField;
			}
			set {
				this.InterfaceNameField = value;
			}
		}

        /// <summary>
        /// Required: TPGroup Tag.
        /// </summary>
		[XmlElement("tpgroup-tag")]
        [Required]
		public long? TpgroupTag {
			get {
				return this.TpgroupTagField;
			}
			set {
				this.TpgroupTagField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class IscsiTpgroupInterfaceDeleteResult : ApiResult {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/iscsi-stats-info"/>
	/// </summary>
	[XmlRoot("iscsi-stats-info")]
	public class IscsiStatsInfo : NaSerializable {
		
		/// <summary>
		/// All four statistics blocks are Required; a reply missing any one of them fails
		/// validation.
		/// </summary>
		private IscsiCdbStatsInfo IscsiCdbStatsField;
		
		private IscsiErrorStatsInfo IscsiErrorStatsField;
		
		private IscsiReceivedStatsInfo IscsiReceivedStatsField;
		
		private IscsiTransmittedStatsInfo IscsiTransmittedStatsField;
		
        /// <summary>
        /// Required: Summary of I/O (Commands) performed using the Iscsi protocol.
        /// </summary>
		[XmlElement("iscsi-cdb-stats")]
        [Required]
		public IscsiCdbStatsInfo IscsiCdbStats {
			get {
				return this.IscsiCdbStatsField;
			}
			set {
				this.IscsiCdbStatsField = value;
			}
		}

        /// <summary>
        /// Required: Error statistics in the iSCSI subsystem.
        /// </summary>
		[XmlElement("iscsi-error-stats")]
        [Required]
		public IscsiErrorStatsInfo IscsiErrorStats {
			get {
				return this.IscsiErrorStatsField;
			}
			set {
				this.IscsiErrorStatsField = value;
			}
		}

        /// <summary>
        /// Required: Received network statistics.
        /// </summary>
		[XmlElement("iscsi-received-stats")]
        [Required]
		public IscsiReceivedStatsInfo IscsiReceivedStats {
			get {
				return this.IscsiReceivedStatsField;
			}
			set {
				this.IscsiReceivedStatsField = value;
			}
		}

        /// <summary>
        /// Required: Transmitted network statistics.
        /// </summary>
		[XmlElement("iscsi-transmitted-stats")]
        [Required]
		public IscsiTransmittedStatsInfo IscsiTransmittedStats {
			get {
				return this.IscsiTransmittedStatsField;
			}
			set {
				this.IscsiTransmittedStatsField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/iscsi-service-stop"/>
	/// </summary>
	[XmlRoot("iscsi-service-stop")]
	public class IscsiServiceStop : NaApi<IscsiServiceStopResult> {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class IscsiServiceStopResult : ApiResult {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/iscsi-node-set-name"/>
	/// </summary>
	[XmlRoot("iscsi-node-set-name")]
	public class IscsiNodeSetName : NaApi<IscsiNodeSetNameResult> {
		
		/// <summary>
		/// The only field of the call; the value is sent as given, with no format check here.
		/// </summary>
		private string NodeNameField;

        /// <summary>
        /// Required: iSCSI name.
        /// </summary>
		[XmlElement("node-name")]
        [Required]
		public string NodeName {
			get {
				return this.NodeNameField;
			}
			set {
				this.NodeNameField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class IscsiNodeSetNameResult : ApiResult {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/iscsi-initiator-list-info"/>
	/// </summary>
	[XmlRoot("iscsi-initiator-list-info")]
	public class IscsiInitiatorListInfo : NaApi<IscsiInitiatorListInfoResult> {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class IscsiInitiatorListInfoResult : ApiResult {
		
		/// <summary>
		/// Required: a reply with no entries element fails validation, so an empty list must still
		/// arrive as an empty element.
		/// </summary>
		private IscsiInitiatorListEntryInfo[] IscsiInitiatorListEntriesField;
		
        /// <summary>
        /// Required: An array containing the iSCSI initiator list.
        /// </summary>
		[XmlArray("iscsi-initiator-list-entries")]
		[XmlArrayItem("iscsi-initiator-list-entry-info")]
        [Required]
		public IscsiInitiatorListEntryInfo[] IscsiInitiatorListEntries {
			get {
				return this.IscsiInitiatorListEntriesField;
			}
			set {
				this.IscsiInitiatorListEntriesField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/iscsi/interface-list-entry-info"/>
	/// </summary>
	[XmlRoot("interface-list-entry-info")]
	public class InterfaceListEntryInfo : NaSerializable {
		
		/// <summary>
		/// Record type used by other iSCSI calls; the interface name is its only field and must be
		/// present.
		/// </summary>
		private string InterfaceNameField;
		
        /// <summary>
        /// Required: Name of the network interface.
        /// </summary>
		[XmlElement("interface-name")]
        [Required]
		public string InterfaceName {
			get {
				return this.InterfaceNameField;
			}
			set {
				this.InterfaceNameField = value;
			}
		}
	}
}
