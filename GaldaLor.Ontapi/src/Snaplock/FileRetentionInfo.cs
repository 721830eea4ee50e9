/*
 * Holds one file-retention-info element describing the retention state of a path. Only pathname is
 * marked required; is-wraparound and retention-time use Specified fields that their setters turn
 * on, while the string and error members are left out when null.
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
	[XmlRoot("file-retention-info")]
	public class FileRetentionInfo : NaSerializable 
	{
		private string FormattedRetentionTimeField;
		private bool? IsWraparoundField;
		private string PathnameField;
		/// <summary>
		/// Range-checked from 0 to about 1.8e19, beyond what a long can hold, hence decimal;
		/// FileGetSnaplockRetentionTimeResult uses the same bound.
		/// </summary>
		private decimal? RetentionTimeField;
		/// <summary>
		/// Nested snaplock-error child, parsed with the SnaplockError type's own XML mapping.
		/// </summary>
		private SnaplockError SnaplockErrorField;
		private string SnaplockTypeField;

		/// <remarks/>
		[XmlElement("formatted-retention-time")]
		public string FormattedRetentionTime {
			get {
				return this.FormattedRetentionTimeField;
			}
			set {
				this.FormattedRetentionTimeField = value;
			}
		}
		
		/// <remarks/>
		[XmlElement("is-wraparound")]
		public bool? IsWraparound {
			get {
				return this.IsWraparoundField;
			}
			set {
				this.IsWraparoundField = value;
				this.IsWraparoundSpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool IsWraparoundSpecified;
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("pathname")]
		public string Pathname {
			get {
				return this.PathnameField;
			}
			set {
				this.PathnameField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Range(0.0, 18446744073709552000.0)]
		[XmlElement("retention-time")]
		public decimal? RetentionTime {
			get {
				return this.RetentionTimeField;
			}
			set {
				this.RetentionTimeField = value;
				// Turning on RetentionTimeSpecified makes the element get written, so a
				// FileRetentionInfo built in code carries no retention-time until this setter
				// runs.
				this.RetentionTimeSpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool RetentionTimeSpecified;
		
		/// <remarks/>
		[XmlElement("snaplock-error")]
		public SnaplockError SnaplockError {
			get {
				return this.SnaplockErrorField;
			}
			set {
				this.SnaplockErrorField = value;
			}
		}
		
		/// <remarks/>
		[XmlElement("snaplock-type")]
		public string SnaplockType {
			get {
				return this.SnaplockTypeField;
			}
			set {
				this.SnaplockTypeField = value;
			}
		}
	}
}
