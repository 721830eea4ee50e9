using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Fcp
{
	///<remarks/>
	[XmlRoot("results")]
	public class FcpAdapterConfigMediaTypeResult : ApiResult
	{
	}
}
