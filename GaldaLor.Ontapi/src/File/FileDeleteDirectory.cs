/*
 * Models the file-delete-directory request, whose only content is a required path element; the
 * NaApi generic argument pairs it with a results class that declares no members.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.File
/// </summary>
namespace GaldaLor.Ontapi.Filer.File 
{
	/// <remarks/>
	[XmlRoot("file-delete-directory")]
	public class FileDeleteDirectory : NaApi<FileDeleteDirectoryResult> 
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
	public class FileDeleteDirectoryResult : ApiResult {
	}
}
