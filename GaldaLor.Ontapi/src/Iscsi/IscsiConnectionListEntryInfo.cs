using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
	/// <remarks/>
	[XmlRoot("iscsi-connection-list-entry-info")]
	public class IscsiConnectionListEntryInfo : NaSerializable
	{
		///<remarks/>
		[XmlElement("connection-id"), Required]
		public long? ConnectionId { get; set; }

		///<remarks/>
		[XmlElement("connection-state"), Required]
		public string ConnectionState { get; set; }

		///<remarks/>
		[XmlElement("has-session"), Required]
		public bool? HasSession { get; set; }

		///<remarks/>
		[XmlElement("interface-name"), Required]
		public string InterfaceName { get; set; }

		///<remarks/>
		[XmlElement("local-ip-address"), Required]
		public string LocalIpAddress { get; set; }

		///<remarks/>
		[XmlElement("local-ip-port"), Required]
		public long? LocalIpPort { get; set; }

		///<remarks/>
		[XmlElement("remote-ip-address"), Required]
		public string RemoteIpAddress { get; set; }

		///<remarks/>
		[XmlElement("remote-ip-port"), Required]
		public long? RemoteIpPort { get; set; }

		///<remarks/>
		[XmlElement("session-id"), Required]
		public long? SessionId { get; set; }
	}
}
