/*
 * Request that carries a Required file path and an optional retention time, which is written only
 * once its setter has run.
 */
namespace GaldaLor.Ontapi.Filer.Snaplock {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("file-set-snaplock-retention-time")]
	public class FileSetSnaplockRetentionTime : NaApi<FileSetSnaplockRetentionTimeResult> {
		private string PathField;
		private decimal? RetentionTimeField;

		[XmlIgnore]
		public bool RetentionTimeSpecified;

		[XmlElement("path")]
		[Required()]
		public string Path {
			get { return PathField; }
			set { PathField = value; }
		}

		/// <summary>
		/// The bound 18446744073709551615 is 2^64 - 1, larger than a long can hold, so a decimal is
		/// used. Any assignment, null included, raises RetentionTimeSpecified.
		/// </summary>
		[XmlElement("retention-time")]
		[Range(0, 18446744073709551615)]
		public decimal? RetentionTime {
			get { return RetentionTimeField; }
			set { RetentionTimeField = value; RetentionTimeSpecified = true; }
		}

	} // FileSetSnaplockRetentionTime

} // namespace GaldaLor.Ontapi.Filer.Snaplock
