using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
	/// <remarks/>
	[XmlRoot("iscsi-received-stats-info")]
	public class IscsiReceivedStatsInfo : NaSerializable
	{
		///<remarks/>
		[XmlElement("data-out"), Required]
		public long? DataOut { get; set; }

		///<remarks/>
		[XmlElement("login-req"), Required]
		public long? LoginReq { get; set; }

		///<remarks/>
		[XmlElement("logout-req"), Required]
		public long? LogoutReq { get; set; }

		///<remarks/>
		[XmlElement("nop-out"), Required]
		public long? NopOut { get; set; }

		///<remarks/>
		[XmlElement("scsi-cmd"), Required]
		public long? ScsiCmd { get; set; }

		///<remarks/>
		[XmlElement("scsi-task-mgt-cmd"), Required]
		public long? ScsiTaskMgtCmd { get; set; }

		///<remarks/>
		[XmlElement("snack"), Required]
		public long? Snack { get; set; }

		///<remarks/>
		[XmlElement("text-req"), Required]
		public long? TextReq { get; set; }

		///<remarks/>
		[XmlElement("total"), Required]
		public long? Total { get; set; }

		///<remarks/>
		[XmlElement("unknown"), Required]
		public long? Unknown { get; set; }
	}
}
