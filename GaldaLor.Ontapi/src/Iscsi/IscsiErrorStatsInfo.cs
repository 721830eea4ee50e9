/*
 * Carries the iscsi-error-stats-info element as ten counters, each a nullable long bound
 * one-to-one to a child element and marked required. The class only stores values and computes
 * nothing, so Total is whatever its own element holds and is never checked against or derived from
 * the other nine.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Iscsi
/// </summary>
namespace GaldaLor.Ontapi.Filer.Iscsi 
{
	/// <remarks/>
	[XmlRoot("iscsi-error-stats-info")]
	public class IscsiErrorStatsInfo : NaSerializable 
	{
		/// <summary>
		/// Every backing field starts as null, so a counter that was never set or read stays
		/// distinguishable from an actual zero count.
		/// </summary>
		private long? DataDigestField;
		private long? FailedLoginsField;
		private long? FailedLogoutsField;
		private long? FailedTaskMgtField;
		private long? FailedTextCmdField;
		private long? HdrDigestField;
		private long? InvalidHeaderField;
		/// <summary>
		/// Bound to outside-cmd-sn-window; the property name drops the hyphens, but the XmlElement
		/// name must match the element exactly for the value to bind.
		/// </summary>
		private long? OutsideCmdSnWindowField;
		/// <summary>
		/// Despite its name this is a counter of type long?, not a protocol name or identifier.
		/// </summary>
		private long? ProtocolField;
		/// <summary>
		/// Read from its own total element; if a caller needs a sum of the other counters, it must
		/// compute that separately.
		/// </summary>
		private long? TotalField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("data-digest")]
		public long? DataDigest {
			get {
				return this.DataDigestField;
			}
			set {
				this.DataDigestField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("failed-logins")]
		public long? FailedLogins {
			get {
				return this.FailedLoginsField;
			}
			set {
				this.FailedLoginsField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("failed-logouts")]
		public long? FailedLogouts {
			get {
				return this.FailedLogoutsField;
			}
			set {
				this.FailedLogoutsField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("failed-task-mgt")]
		public long? FailedTaskMgt {
			get {
				return this.FailedTaskMgtField;
			}
			set {
				this.FailedTaskMgtField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("failed-text-cmd")]
		public long? FailedTextCmd {
			get {
				return this.FailedTextCmdField;
			}
			set {
				this.FailedTextCmdField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("hdr-digest")]
		public long? HdrDigest {
			get {
				return this.HdrDigestField;
			}
			set {
				this.HdrDigestField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("invalid-header")]
		public long? InvalidHeader {
			get {
				return this.InvalidHeaderField;
			}
			set {
				this.InvalidHeaderField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("outside-cmd-sn-window")]
		public long? OutsideCmdSnWindow {
			get {
				return this.OutsideCmdSnWindowField;
			}
			set {
				this.OutsideCmdSnWindowField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("protocol")]
		public long? Protocol {
			get {
				return this.ProtocolField;
			}
			set {
				this.ProtocolField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("total")]
		public long? Total {
			get {
				return this.TotalField;
			}
			set {
				this.TotalField = value;
			}
		}
	}
}
