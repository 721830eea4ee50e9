using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.File
{
	/// <summary>
	/// Create a new directory in the default qtree,
	/// or provide a full path name for directory creation within a qtree.
	/// </summary>
	/// <remarks/>
	[XmlRoot("file-create-directory")]
	public class FileCreateDirectory : NaApi<FileCreateDirectoryResult>
	{
		///<remarks/>
		[XmlElement("path"), Required]
		public string Path { get; set; }

		///<remarks/>
		[XmlElement("perm"), Required]
		public long? Perm { get; set; }
	}
}
