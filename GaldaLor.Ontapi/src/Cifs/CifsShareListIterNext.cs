using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	/// <summary>
	/// Returns specified number of shares from an iterator pointed to by &lt;tag&gt;.
	/// </summary>
	/// <remarks/>
	[XmlRoot("cifs-share-list-iter-next")]
	public class CifsShareListIterNext : NaApi<CifsShareListIterNextResult>
	{
		///<remarks/>
		[XmlElement("maximum"), Required]
		public long? Maximum { get; set; }

		///<remarks/>
		[XmlElement("tag"), Required]
		public string Tag { get; set; }
	}
}
