using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Cf
{
	///<remarks/>
	[XmlRoot("results")]
	public class CfTakeoverResult : ApiResult
	{
	}
}
