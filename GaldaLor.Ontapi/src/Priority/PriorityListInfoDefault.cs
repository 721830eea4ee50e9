/*
 * Models the priority-list-info-default call, an empty request whose results give five nullable
 * long settings. Four are marked required; level alone is optional and uses the Specified-field
 * pattern.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Priority
/// </summary>
namespace GaldaLor.Ontapi.Filer.Priority 
{
	/// <remarks/>
	[XmlRoot("priority-list-info-default")]
	public class PriorityListInfoDefault : NaApi<PriorityListInfoDefaultResult> 
	{
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class PriorityListInfoDefaultResult : ApiResult {
		private long? LevelField;
		private long? NvlogLimitField;
		/// <summary>
		/// A member named System hides the System namespace inside this class, so framework types
		/// referenced here must be written as global::System.
		/// </summary>
		private long? SystemField;
		private long? SystemReadLimitField;
		private long? UserReadLimitField;

		/// <remarks/>
		[XmlElement("level")]
		public long? Level {
			get {
				return this.LevelField;
			}
			set {
				this.LevelField = value;
				// Marks level as present so XmlSerializer writes it; the serializer also sets
				// LevelSpecified when it reads a level element, so callers can check the flag to
				// tell absent from present.
				this.LevelSpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool LevelSpecified;
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("nvlog-limit")]
		public long? NvlogLimit {
			get {
				return this.NvlogLimitField;
			}
			set {
				this.NvlogLimitField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("system")]
		public long? System {
			get {
				return this.SystemField;
			}
			set {
				this.SystemField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("system-read-limit")]
		public long? SystemReadLimit {
			get {
				return this.SystemReadLimitField;
			}
			set {
				this.SystemReadLimitField = value;
			}
		}
		
		/// <remarks/>
		[Validate.Required]
		[XmlElement("user-read-limit")]
		public long? UserReadLimit {
			get {
				return this.UserReadLimitField;
			}
			set {
				this.UserReadLimitField = value;
			}
		}
	}
}
