/*
 * Request to initialize a snapmirror transfer in which only the destination location is marked
 * Required. The source location and both snapshot names are optional strings that are left out
 * when null. The maximum transfer rate is the only value with a Specified flag, which its setter
 * raises, so that element is sent only once it has been assigned.
 */
namespace GaldaLor.Ontapi.Filer.Snapmirror {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("snapmirror-initialize")]
	public class SnapmirrorInitialize : NaApi<SnapmirrorInitializeResult> {
		private string DestinationLocationField;
		private string DestinationSnapshotField;
		private long? MaxTransferRateField;
		private string SourceLocationField;
		private string SourceSnapshotField;

		/// <summary>
		/// Any assignment to MaxTransferRate sets this to true, null included, so set it back to
		/// false directly to omit the element.
		/// </summary>
		[XmlIgnore]
		public bool MaxTransferRateSpecified;

		[XmlElement("destination-location")]
		[Required()]
		public string DestinationLocation {
			get { return DestinationLocationField; }
			set { DestinationLocationField = value; }
		}

		[XmlElement("destination-snapshot")]
		public string DestinationSnapshot {
			get { return DestinationSnapshotField; }
			set { DestinationSnapshotField = value; }
		}

		[XmlElement("max-transfer-rate")]
		public long? MaxTransferRate {
			get { return MaxTransferRateField; }
			set { MaxTransferRateField = value; MaxTransferRateSpecified = true; }
		}

		[XmlElement("source-location")]
		public string SourceLocation {
			get { return SourceLocationField; }
			set { SourceLocationField = value; }
		}

		[XmlElement("source-snapshot")]
		public string SourceSnapshot {
			get { return SourceSnapshotField; }
			set { SourceSnapshotField = value; }
		}

	} // SnapmirrorInitialize

} // namespace GaldaLor.Ontapi.Filer.Snapmirror
