using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	/// <remarks/>
	[XmlRoot("cifs-session-list-iter-end")]
	public class CifsSessionListIterEnd : NaApi<CifsSessionListIterEndResult>
	{
		///<remarks/>
		[XmlElement("tag"), Required]
		public string Tag { get; set; }
	}

	///<remarks/>
	[XmlRoot("results")]
	public class CifsSessionListIterEndResult : ApiResult
	{
	}
}
