using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fc
{
	///<remarks/>
	[XmlRoot("results")]
	public class FcConfigListIterNextResult : ApiResult
	{
		///<remarks/>
		[XmlArray("adapter-info"), Required, XmlArrayItem("fc-config-info")]
		public FcConfigInfo[] AdapterInfo { get; set; }

		///<remarks/>
		[XmlElement("records"), Required]
		public long? Records { get; set; }
	}
}
