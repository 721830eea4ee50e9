/*
 * Models the file-delete-file request with a single required path element; its paired results
 * class declares no members of its own beyond the ApiResult base.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.File
/// </summary>
namespace GaldaLor.Ontapi.Filer.File 
{
	/// <remarks/>
	[XmlRoot("file-delete-file")]
	public class FileDeleteFile : NaApi<FileDeleteFileResult> 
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
	public class FileDeleteFileResult : ApiResult {
	}
}
