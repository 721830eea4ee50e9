using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.File
{
	///<remarks/>
	[XmlRoot("results")]
	public class FileCreateDirectoryResult : ApiResult
	{
	}
}
