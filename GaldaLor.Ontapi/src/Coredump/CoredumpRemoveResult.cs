using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Coredump
{
	///<remarks/>
	[XmlRoot("results")]
	public class CoredumpRemoveResult : ApiResult
	{
	}
}
