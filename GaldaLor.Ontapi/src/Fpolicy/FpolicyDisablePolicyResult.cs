using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Fpolicy
{
	///<remarks/>
	[XmlRoot("results")]
	public class FpolicyDisablePolicyResult : ApiResult
	{
	}
}
