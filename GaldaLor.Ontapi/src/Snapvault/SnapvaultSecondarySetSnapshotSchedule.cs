/*
 * Request that sends one SnapvaultSecondarySnapshotScheduleInfo object, marked Required, which is
 * serialized in full as a nested snapshot-schedule element.
 */
namespace GaldaLor.Ontapi.Filer.Snapvault {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("snapvault-secondary-set-snapshot-schedule")]
	public class SnapvaultSecondarySetSnapshotSchedule : NaApi<SnapvaultSecondarySetSnapshotScheduleResult> {
		private SnapvaultSecondarySnapshotScheduleInfo SnapshotScheduleField;

		[XmlElement("snapshot-schedule")]
		[Required()]
		public SnapvaultSecondarySnapshotScheduleInfo SnapshotSchedule {
			get { return SnapshotScheduleField; }
			set { SnapshotScheduleField = value; }
		}

	} // SnapvaultSecondarySetSnapshotSchedule

} // namespace GaldaLor.Ontapi.Filer.Snapvault
