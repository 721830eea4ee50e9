/*
 * Holds one iSCSI session entry that XmlSerializer reads or writes under an
 * iscsi-session-list-entry-info root, with each property mapped by its attribute to a hyphenated
 * element name. Every property passes straight through to a private backing field. Getters and
 * setters add no checks and set no Specified flags, so the order of assignment does not matter.
 * Nullable value types let a value that was never set stay null instead of reading as zero or
 * false. Every member except the command list carries the Required marker from the library's
 * Validate namespace, and the two arrays hold connection and command entries of other info types.
 */
namespace GaldaLor.Ontapi.Filer.Iscsi {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("iscsi-session-list-entry-info")]
	public class IscsiSessionListEntryInfo : NaSerializable {
		/// <summary>
		/// No field has an initializer, so each one stays null until its property is assigned or
		/// its element is read.
		/// </summary>
		private long? CmdWindowSizeField;
		private bool? DataPduInOrderField;
		private bool? DataSequenceInOrderField;
		private long? DefaultTimeToRetainField;
		private long? DefaultTimeToWaitField;
		private long? ErrorRecoveryLevelField;
		private long? FirstBurstLengthField;
		private bool? ImmediateDataEnabledField;
		private bool? InitialR2tEnabledField;
		private string InitiatorAliasnameField;
		private string InitiatorNodenameField;
		/// <summary>
		/// Connection entries are written as iscsi-session-connection-list-entry-info items inside
		/// one iscsi-session-connection-list-entries wrapper element, not as repeated bare
		/// elements.
		/// </summary>
		private IscsiSessionConnectionListEntryInfo[] IscsiSessionConnectionListEntriesField;
		private IscsiSesssionCmdListEntryInfo[] IscsiSesssionCmdListEntriesField;
		private string IsidField;
		private long? MaxBurstLengthField;
		private long? MaxConnectionsField;
		private long? MaxOutstandingR2tField;
		private string SessionTypeField;
		private long? TargetSessionIdField;
		private long? TpgroupTagField;

		/// <summary>
		/// Required only marks the element for the library's validation; the setter still stores
		/// null without complaint.
		/// </summary>
		[XmlElement("cmd-window-size")]
		[Required()]
		public long? CmdWindowSize {
			get { return CmdWindowSizeField; }
			set { CmdWindowSizeField = value; }
		}

		/// <summary>
		/// Declared bool? so that an unset flag reads null, which is distinct from an explicit
		/// false.
		/// </summary>
		[XmlElement("data-pdu-in-order")]
		[Required()]
		public bool? DataPduInOrder {
			get { return DataPduInOrderField; }
			set { DataPduInOrderField = value; }
		}

		[XmlElement("data-sequence-in-order")]
		[Required()]
		public bool? DataSequenceInOrder {
			get { return DataSequenceInOrderField; }
			set { DataSequenceInOrderField = value; }
		}

		[XmlElement("default-time-to-retain")]
		[Required()]
		public long? DefaultTimeToRetain {
			get { return DefaultTimeToRetainField; }
			set { DefaultTimeToRetainField = value; }
		}

		[XmlElement("default-time-to-wait")]
		[Required()]
		public long? DefaultTimeToWait {
			get { return DefaultTimeToWaitField; }
			set { DefaultTimeToWaitField = value; }
		}

		[XmlElement("error-recovery-level")]
		[Required()]
		public long? ErrorRecoveryLevel {
			get { return ErrorRecoveryLevelField; }
			set { ErrorRecoveryLevelField = value; }
		}

		[XmlElement("first-burst-length")]
		[Required()]
		public long? FirstBurstLength {
			get { return FirstBurstLengthField; }
			set { FirstBurstLengthField = value; }
		}

		[XmlElement("immediate-data-enabled")]
		[Required()]
		public bool? ImmediateDataEnabled {
			get { return ImmediateDataEnabledField; }
			set { ImmediateDataEnabledField = value; }
		}

		[XmlElement("initial-r2t-enabled")]
		[Required()]
		public bool? InitialR2tEnabled {
			get { return InitialR2tEnabledField; }
			set { InitialR2tEnabledField = value; }
		}

		[XmlElement("initiator-aliasname")]
		[Required()]
		public string InitiatorAliasname {
			get { return InitiatorAliasnameField; }
			set { InitiatorAliasnameField = value; }
		}

		[XmlElement("initiator-nodename")]
		[Required()]
		public string InitiatorNodename {
			get { return InitiatorNodenameField; }
			set { InitiatorNodenameField = value; }
		}

		[XmlArray("iscsi-session-connection-list-entries")]
		[XmlArrayItem("iscsi-session-connection-list-entry-info")]
		[Required()]
		public IscsiSessionConnectionListEntryInfo[] IscsiSessionConnectionListEntries {
			get { return IscsiSessionConnectionListEntriesField; }
			set { IscsiSessionConnectionListEntriesField = value; }
		}

		/// <summary>
		/// This is the only member here not marked Required. XmlSerializer matches the element
		/// names exactly as spelled in these attributes, whatever the property is called.
		/// </summary>
		[XmlArray("iscsi-sesssion-cmd-list-entries")]
		[XmlArrayItem("iscsi-sesssion-cmd-list-entry-info")]
		public IscsiSesssionCmdListEntryInfo[] IscsiSesssionCmdListEntries {
			get { return IscsiSesssionCmdListEntriesField; }
			set { IscsiSesssionCmdListEntriesField = value; }
		}

		/// <summary>
		/// The isid value is kept as a raw string, with no parsing or format check here.
		/// </summary>
		[XmlElement("isid")]
		[Required()]
		public string Isid {
			get { return IsidField; }
			set { IsidField = value; }
		}

		[XmlElement("max-burst-length")]
		[Required()]
		public long? MaxBurstLength {
			get { return MaxBurstLengthField; }
			set { MaxBurstLengthField = value; }
		}

		[XmlElement("max-connections")]
		[Required()]
		public long? MaxConnections {
			get { return MaxConnectionsField; }
			set { MaxConnectionsField = value; }
		}

		[XmlElement("max-outstanding-r2t")]
		[Required()]
		public long? MaxOutstandingR2t {
			get { return MaxOutstandingR2tField; }
			set { MaxOutstandingR2tField = value; }
		}

		[XmlElement("session-type")]
		[Required()]
		public string SessionType {
			get { return SessionTypeField; }
			set { SessionTypeField = value; }
		}

		[XmlElement("target-session-id")]
		[Required()]
		public long? TargetSessionId {
			get { return TargetSessionIdField; }
			set { TargetSessionIdField = value; }
		}

		[XmlElement("tpgroup-tag")]
		[Required()]
		public long? TpgroupTag {
			get { return TpgroupTagField; }
			set { TpgroupTagField = value; }
		}

	} // IscsiSessionListEntryInfo

} // namespace GaldaLor.Ontapi.Filer.Iscsi
