using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ic
{
	/// <remarks/>
	[XmlRoot("per-link-parameters-info")]
	public class PerLinkParametersInfo : NaSerializable
	{
		///<remarks/>
		[XmlElement("link-number"), Range(0, 4294967295), Required]
		public long? LinkNumber { get; set; }

		///<remarks/>
		[XmlElement("link-state"), Required]
		public string LinkState { get; set; }

		///<remarks/>
		[XmlElement("num-mad-received"), Range(0, 4294967295), Required]
		public long? NumMadReceived { get; set; }

		///<remarks/>
		[XmlElement("num-mad-sent"), Range(0, 4294967295), Required]
		public long? NumMadSent { get; set; }

		///<remarks/>
		[XmlElement("num-recv-desc"), Range(0, 4294967295), Required]
		public long? NumRecvDesc { get; set; }

		///<remarks/>
		[XmlElement("port-mtu"), Range(0, 4294967295), Required]
		public long? PortMtu { get; set; }

		///<remarks/>
		[XmlElement("port-state"), Required]
		public string PortState { get; set; }
	}
}
