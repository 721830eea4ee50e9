/*
 * Request that renames a snapshot within a volume, with current name, new name and volume all
 * marked Required.
 */
namespace GaldaLor.Ontapi.Filer.Snapshot {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("snapshot-rename")]
	public class SnapshotRename : NaApi<SnapshotRenameResult> {
		private string CurrentNameField;
		private string NewNameField;
		private string VolumeField;

		/// <summary>
		/// Nothing here checks that the two names differ or are non-empty; the values pass through
		/// unchanged.
		/// </summary>
		[XmlElement("current-name")]
		[Required()]
		public string CurrentName {
			get { return CurrentNameField; }
			set { CurrentNameField = value; }
		}

		[XmlElement("new-name")]
		[Required()]
		public string NewName {
			get { return NewNameField; }
			set { NewNameField = value; }
		}

		[XmlElement("volume")]
		[Required()]
		public string Volume {
			get { return VolumeField; }
			set { VolumeField = value; }
		}

	} // SnapshotRename

} // namespace GaldaLor.Ontapi.Filer.Snapshot
