/*
 * Wraps a single required name in a pathname-info element; it is the item type for the path lists
 * in NfsExportfsDeleteRules.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Nfs
/// </summary>
namespace GaldaLor.Ontapi.Filer.Nfs 
{
	/// <remarks/>
	[XmlRoot("pathname-info")]
	public class PathnameInfo : NaSerializable 
	{
		private string NameField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("name")]
		public string Name {
			get {
				return this.NameField;
			}
			set {
				this.NameField = value;
			}
		}
		
	}
}
