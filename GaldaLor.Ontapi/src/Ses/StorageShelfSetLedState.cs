/*
 * Request that sets a shelf LED state, naming a Required action and channel name and, optionally,
 * a duration, identify flag, lun, shelf bay and shelf id. Each optional value has a public
 * Specified flag that XmlSerializer checks before writing its element. Each of those setters
 * raises its own flag, so an optional element is sent only after its property has been assigned.
 */
namespace GaldaLor.Ontapi.Filer.Ses {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("storage-shelf-set-led-state")]
	public class StorageShelfSetLedState : NaApi<StorageShelfSetLedStateResult> {
		private string ActionField;
		private string ChannelNameField;
		private long? DurationField;
		private bool? IdentifyField;
		private int? LunField;
		private int? ShelfBayField;
		private int? ShelfIdField;

		/// <summary>
		/// The flags are public fields, so a caller can clear one to drop its element again;
		/// setting the property back to null does not clear it.
		/// </summary>
		[XmlIgnore]
		public bool DurationSpecified;

		[XmlIgnore]
		public bool IdentifySpecified;

		[XmlIgnore]
		public bool LunSpecified;

		[XmlIgnore]
		public bool ShelfBaySpecified;

		[XmlIgnore]
		public bool ShelfIdSpecified;

		[XmlElement("action")]
		[Required()]
		public string Action {
			get { return ActionField; }
			set { ActionField = value; }
		}

		[XmlElement("channel-name")]
		[Required()]
		public string ChannelName {
			get { return ChannelNameField; }
			set { ChannelNameField = value; }
		}

		[XmlElement("duration")]
		public long? Duration {
			get { return DurationField; }
			set { DurationField = value; DurationSpecified = true; }
		}

		[XmlElement("identify")]
		public bool? Identify {
			get { return IdentifyField; }
			set { IdentifyField = value; IdentifySpecified = true; }
		}

		/// <summary>
		/// Lun and shelf bay are bounded from 0 to 255, while shelf id may reach 16777215, which is
		/// 2^24 - 1.
		/// </summary>
		[XmlElement("lun")]
		[Range(0, 255)]
		public int? Lun {
			get { return LunField; }
			set { LunField = value; LunSpecified = true; }
		}

		[XmlElement("shelf-bay")]
		[Range(0, 255)]
		public int? ShelfBay {
			get { return ShelfBayField; }
			set { ShelfBayField = value; ShelfBaySpecified = true; }
		}

		[XmlElement("shelf-id")]
		[Range(0, 16777215)]
		public int? ShelfId {
			get { return ShelfIdField; }
			set { ShelfIdField = value; ShelfIdSpecified = true; }
		}

	} // StorageShelfSetLedState

} // namespace GaldaLor.Ontapi.Filer.Ses
