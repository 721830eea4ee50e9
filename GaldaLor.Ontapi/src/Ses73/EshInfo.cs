using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
	/// <remarks/>
	[XmlRoot("esh-info")]
	public class EshInfo : NaSerializable
	{
		///<remarks/>
		[XmlElement("esh-element-no"), Required]
		public long? EshElementNo { get; set; }

		///<remarks/>
		[XmlElement("esh-is-error"), Required]
		public string EshIsError { get; set; }
	}
}
