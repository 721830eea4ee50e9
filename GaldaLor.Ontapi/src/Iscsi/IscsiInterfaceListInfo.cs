using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
	/// <summary>
	/// Display iSCSI interface configuration
	/// </summary>
	/// <remarks/>
	[XmlRoot("iscsi-interface-list-info")]
	public class IscsiInterfaceListInfo : NaApi<IscsiInterfaceListInfoResult>
	{
		///<remarks/>
		[XmlElement("interface-name")]
		public string InterfaceName { get; set; }
	}

	///<remarks/>
	[XmlRoot("results")]
	public class IscsiInterfaceListInfoResult : ApiResult
	{
		///<remarks/>
		[XmlArray("iscsi-interface-list-entries"), Required, XmlArrayItem("iscsi-interface-list-entry-info")]
		public IscsiInterfaceListEntryInfo[] IscsiInterfaceListEntries { get; set; }
	}
}
