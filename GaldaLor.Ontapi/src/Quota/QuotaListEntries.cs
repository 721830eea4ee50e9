/*
 * Models the quota-list-entries call: the request has one optional flag, and the results return a
 * required list of QuotaEntry items.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Quota
/// </summary>
namespace GaldaLor.Ontapi.Filer.Quota 
{
	/// <remarks/>
	[XmlRoot("quota-list-entries")]
	public class QuotaListEntries : NaApi<QuotaListEntriesResult> 
	{
		private bool? IncludeOutputEntryField;

		/// <remarks/>
		[XmlElement("include-output-entry")]
		public bool? IncludeOutputEntry {
			get {
				return this.IncludeOutputEntryField;
			}
			set {
				this.IncludeOutputEntryField = value;
				// The flag is written only after its setter has run, because the setter turns on
				// IncludeOutputEntrySpecified, which XmlSerializer checks before emitting
				// include-output-entry.
				this.IncludeOutputEntrySpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool IncludeOutputEntrySpecified;
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class QuotaListEntriesResult : ApiResult {
		private QuotaEntry[] QuotaEntriesField;

		/// <remarks/>
		[Validate.Required]
		[XmlArray("quota-entries")]
		[XmlArrayItem("quota-entry")]
		public QuotaEntry[] QuotaEntries {
			get {
				return this.QuotaEntriesField;
			}
			set {
				this.QuotaEntriesField = value;
			}
		}
	}
}
