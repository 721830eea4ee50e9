/*
 * Models the file-get-snaplock-retention-time call: the request sends a required path, and the
 * results hold the retention time as a required decimal.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Snaplock
/// </summary>
namespace GaldaLor.Ontapi.Filer.Snaplock 
{
	/// <remarks/>
	[XmlRoot("file-get-snaplock-retention-time")]
	public class FileGetSnaplockRetentionTime : NaApi<FileGetSnaplockRetentionTimeResult> 
	{
		private string PathField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("path")]
		public string Path {
			get {
				return this.PathField;
			}
			set {
				this.PathField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class FileGetSnaplockRetentionTimeResult : ApiResult {
		/// <summary>
		/// Decimal rather than long because the allowed range reaches about 1.8e19, past long's
		/// maximum of about 9.2e18.
		/// </summary>
		private decimal? RetentionTimeField;

		/// <remarks/>
		[Validate.Required]
		[Validate.Range(0.0, 18446744073709552000.0)]
		[XmlElement("retention-time")]
		public decimal? RetentionTime {
			get {
				return this.RetentionTimeField;
			}
			set {
				this.RetentionTimeField = value;
			}
		}
	}
}
