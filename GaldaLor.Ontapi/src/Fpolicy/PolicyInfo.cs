/*
 * Holds one policy-info element as a serializable record with six children marked required: a
 * flag, two wrapped lists, a name and two counters. Nullable value types let a member that was
 * never set or read stay null, so it can be told apart from a real false or zero.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Fpolicy
/// </summary>
namespace GaldaLor.Ontapi.Filer.Fpolicy 
{
	/// <remarks/>
	[XmlRoot("policy-info")]
	public class PolicyInfo : NaSerializable 
	{
		private bool? IsEnabledField;
		/// <summary>
		/// Written as a monitored-operations wrapper element with one monitored-operation-info
		/// child per array entry; the protocol list below follows the same wrapper-and-item shape.
		/// </summary>
		private MonitoredOperationInfo[] MonitoredOperationsField;
		private MonitoredProtocolInfo[] MonitoredProtocolsField;
		private string NameField;
		/// <summary>
		/// The counters are 64-bit, and each stays null until its setter runs, for instance when
		/// its element is read.
		/// </summary>
		private long? NumberOfScreenFailuresField;
		private long? NumberOfScreenedFilesField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("is-enabled")]
		public bool? IsEnabled {
			get {
				return this.IsEnabledField;
			}
			set {
				this.IsEnabledField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlArray("monitored-operations")]
		[XmlArrayItem("monitored-operation-info")]
		public MonitoredOperationInfo[] MonitoredOperations {
			get {
				return this.MonitoredOperationsField;
			}
			set {
				this.MonitoredOperationsField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlArray("monitored-protocols")]
		[XmlArrayItem("monitored-protocol-info")]
		public MonitoredProtocolInfo[] MonitoredProtocols {
			get {
				return this.MonitoredProtocolsField;
			}
			set {
				this.MonitoredProtocolsField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("name")]
		public string Name {
			get {
				return this.NameField;
			}
			set {
				this.NameField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("number-of-screen-failures")]
		public long? NumberOfScreenFailures {
			get {
				return this.NumberOfScreenFailuresField;
			}
			set {
				this.NumberOfScreenFailuresField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("number-of-screened-files")]
		public long? NumberOfScreenedFiles {
			get {
				return this.NumberOfScreenedFilesField;
			}
			set {
				this.NumberOfScreenedFilesField = value;
			}
		}
	}
}
