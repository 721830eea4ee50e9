/*
 * Builds the nfs-exportfs-delete-rules request and reads its results. Every request member is
 * optional: each of the three flags has a Specified field that its setter switches on, and the
 * pathname list is written as a pathnames wrapper of pathname-info items. The results return two
 * optional lists of the same PathnameInfo type.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Nfs
/// </summary>
namespace GaldaLor.Ontapi.Filer.Nfs 
{
	/// <remarks/>
	[XmlRoot("nfs-exportfs-delete-rules")]
	public class NfsExportfsDeleteRules : NaApi<NfsExportfsDeleteRulesResult> 
	{
		private bool? AllPathnamesField;
		private PathnameInfo[] PathnamesField;
		private bool? PersistentField;
		private bool? VerboseField;

		/// <remarks/>
		[XmlElement("all-pathnames")]
		public bool? AllPathnames {
			get {
				return this.AllPathnamesField;
			}
			set {
				this.AllPathnamesField = value;
				// A new request writes no all-pathnames element; XmlSerializer honours
				// AllPathnamesSpecified, and only this setter sets it, so the element appears once
				// AllPathnames is assigned. Persistent and Verbose work the same way.
				this.AllPathnamesSpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool AllPathnamesSpecified;
		
		/// <remarks/>
		[XmlArray("pathnames")]
		[XmlArrayItem("pathname-info")]
		public PathnameInfo[] Pathnames {
			get {
				return this.PathnamesField;
			}
			set {
				this.PathnamesField = value;
			}
		}
		
		/// <remarks/>
		[XmlElement("persistent")]
		public bool? Persistent {
			get {
				return this.PersistentField;
			}
			set {
				this.PersistentField = value;
				this.PersistentSpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool PersistentSpecified;
		
		/// <remarks/>
		[XmlElement("verbose")]
		public bool? Verbose {
			get {
				return this.VerboseField;
			}
			set {
				this.VerboseField = value;
				this.VerboseSpecified = true;
			}
		}
		
		/// <remarks/>
		[XmlIgnore]
		public bool VerboseSpecified;
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class NfsExportfsDeleteRulesResult : ApiResult {
		/// <summary>
		/// Both result lists reuse the pathname-info item shape, so callers can compare deleted and
		/// unexported entries by Name.
		/// </summary>
		private PathnameInfo[] DeletedPathnamesField;
		private PathnameInfo[] UnexportedPathnamesField;

		/// <remarks/>
		[XmlArray("deleted-pathnames")]
		[XmlArrayItem("pathname-info")]
		public PathnameInfo[] DeletedPathnames {
			get {
				return this.DeletedPathnamesField;
			}
			set {
				this.DeletedPathnamesField = value;
			}
		}
		
		/// <remarks/>
		[XmlArray("unexported-pathnames")]
		[XmlArrayItem("pathname-info")]
		public PathnameInfo[] UnexportedPathnames {
			get {
				return this.UnexportedPathnamesField;
			}
			set {
				this.UnexportedPathnamesField = value;
			}
		}
	}
}
