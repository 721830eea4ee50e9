using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.File
{
	/// <summary>
	/// Retrieve the next set of batched items from the given iterator context. 
	/// </summary>
	[XmlRoot("file-list-directory-iter-next")]
	public class FileListDirectoryIterNext : NaApi<FileListDirectoryIterNextResult>
	{
		/// <summary>
		/// Maximum number of file-info entries to be returned.
		/// </summary>
		[XmlElement("maximum")]
		[Required]
		public Int64? Maximum { get; set; }

		/// <summary>
		/// Tag-id of  the iterator.
		/// </summary>
		[XmlElement("tag")]
		[Required]
		public string Tag { get; set; }
	}


	/// <summary>
	/// Results for file-list-directory-iter-next.
	/// </summary>
	[XmlRoot("results")]
	public class FileListDirectoryIterNextResult : ApiResult
	{
		/// <summary>
		/// Returns the actual list of file-info entries.
		/// </summary>
		[XmlArray("files"),
			XmlArrayItem("file-info"),
			Required]
		public FileInfo[] Files { get; set; }

		/// <summary>
		/// Number of file-info entries in the output response.
		/// </summary>
		[XmlElement("records")]
		[Required]
		public Int64? Records { get; set; }
	}
}
