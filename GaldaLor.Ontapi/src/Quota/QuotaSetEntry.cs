/*
 * Request that sets one quota entry, identified by four Required strings: volume, qtree, quota
 * target and quota type. The limit and threshold values are optional strings with no Specified
 * flags. Whether one of them is sent depends only on null, because XmlSerializer leaves out an
 * element whose string is null. Each property passes straight through to its backing field, so
 * assignment order does not matter.
 */
namespace GaldaLor.Ontapi.Filer.Quota {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("quota-set-entry")]
	public class QuotaSetEntry : NaApi<QuotaSetEntryResult> {
		/// <summary>
		/// Limits and the threshold are held as strings, not numbers, so this class does no
		/// parsing, unit handling or range check on them.
		/// </summary>
		private string DiskLimitField;
		private string FileLimitField;
		private string QtreeField;
		private string QuotaTargetField;
		private string QuotaTypeField;
		private string SoftDiskLimitField;
		private string SoftFileLimitField;
		private string ThresholdField;
		private string VolumeField;

		[XmlElement("disk-limit")]
		public string DiskLimit {
			get { return DiskLimitField; }
			set { DiskLimitField = value; }
		}

		[XmlElement("file-limit")]
		public string FileLimit {
			get { return FileLimitField; }
			set { FileLimitField = value; }
		}

		/// <summary>
		/// Qtree, quota target, quota type and volume are the four Required members; the other five
		/// may stay null.
		/// </summary>
		[XmlElement("qtree")]
		[Required()]
		public string Qtree {
			get { return QtreeField; }
			set { QtreeField = value; }
		}

		[XmlElement("quota-target")]
		[Required()]
		public string QuotaTarget {
			get { return QuotaTargetField; }
			set { QuotaTargetField = value; }
		}

		[XmlElement("quota-type")]
		[Required()]
		public string QuotaType {
			get { return QuotaTypeField; }
			set { QuotaTypeField = value; }
		}

		[XmlElement("soft-disk-limit")]
		public string SoftDiskLimit {
			get { return SoftDiskLimitField; }
			set { SoftDiskLimitField = value; }
		}

		[XmlElement("soft-file-limit")]
		public string SoftFileLimit {
			get { return SoftFileLimitField; }
			set { SoftFileLimitField = value; }
		}

		[XmlElement("threshold")]
		public string Threshold {
			get { return ThresholdField; }
			set { ThresholdField = value; }
		}

		[XmlElement("volume")]
		[Required()]
		public string Volume {
			get { return VolumeField; }
			set { VolumeField = value; }
		}

	} // QuotaSetEntry

} // namespace GaldaLor.Ontapi.Filer.Quota
