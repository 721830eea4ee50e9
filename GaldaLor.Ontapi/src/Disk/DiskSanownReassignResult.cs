using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Disk
{
	///<remarks/>
	[XmlRoot("results")]
	public class DiskSanownReassignResult : ApiResult
	{
	}
}
