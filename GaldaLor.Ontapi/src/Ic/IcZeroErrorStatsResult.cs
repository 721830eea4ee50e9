using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ic
{
	///<remarks/>
	[XmlRoot("results")]
	public class IcZeroErrorStatsResult : ApiResult
	{
	}
}
