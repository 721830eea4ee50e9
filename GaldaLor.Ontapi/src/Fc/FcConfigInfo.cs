using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fc
{
	/// <summary>
	/// Specific configuration information for a Fibre Channel adapter.
	/// </summary>
	/// <remarks/>
	[XmlRoot("fc-config-info")]
	public class FcConfigInfo : NaSerializable
	{
		///<remarks/>
		[XmlElement("adapter-name"), Required]
		public string AdapterName { get; set; }

		///<remarks/>
		[XmlElement("adapter-state"), Required]
		public string AdapterState { get; set; }

		///<remarks/>
		[XmlElement("adapter-status"), Required]
		public string AdapterStatus { get; set; }

		///<remarks/>
		[XmlElement("adapter-type"), Required]
		public string AdapterType { get; set; }

		///<remarks/>
		[XmlElement("pending-fc-type")]
		public string PendingFcType { get; set; }
	}
}
