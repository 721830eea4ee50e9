using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	///<remarks/>
	[XmlRoot("results")]
	public class CifsShareListIterNextResult : ApiResult
	{
		///<remarks/>
		[XmlArray("cifs-shares"), Required, XmlArrayItem("cifs-share-info")]
		public CifsShareInfo[] CifsShares { get; set; }

		///<remarks/>
		[XmlElement("records"), Required]
		public long? Records { get; set; }
	}
}
