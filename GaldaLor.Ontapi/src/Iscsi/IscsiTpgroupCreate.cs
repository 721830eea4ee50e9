/*
 * Builds the iscsi-tpgroup-create request, which needs a group name and may carry a numeric tag,
 * and reads back a required tag from the results.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Iscsi
/// </summary>
namespace GaldaLor.Ontapi.Filer.Iscsi 
{
	/// <remarks/>
	[XmlRoot("iscsi-tpgroup-create")]
	public class IscsiTpgroupCreate : NaApi<IscsiTpgroupCreateResult> 
	{
		private string TpgroupNameField;
		private long? TpgroupTagField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("tpgroup-name")]
		public string TpgroupName {
			get {
				return this.TpgroupNameField;
			}
			set {
				this.TpgroupNameField = value;
			}
		}
		
		/// <remarks/>
		[XmlElement("tpgroup-tag")]
		public long? TpgroupTag {
			get {
				return this.TpgroupTagField;
			}
			set {
				this.TpgroupTagField = value;
				// Assigning the tag, even to null, turns on TpgroupTagSpecified, which
				// XmlSerializer checks before writing tpgroup-tag; if the setter is never called,
				// the element is left out of the request.
				this.TpgroupTagSpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool TpgroupTagSpecified;
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class IscsiTpgroupCreateResult : ApiResult {
		private long? TpgroupTagField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("tpgroup-tag")]
		public long? TpgroupTag {
			get {
				return this.TpgroupTagField;
			}
			set {
				this.TpgroupTagField = value;
			}
		}
	}
}
