using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
using GaldaLor.Ontapi.Filer.Lun;

namespace GaldaLor.Ontapi.Filer.Igroup
{
	/// <summary>
	/// Lists all initiator groups.
	/// </summary>
	[XmlRoot("igroup-list-info")]
	public class IgroupListInfo : NaApi<IgroupListInfoResult>
	{
		/// <summary>
		/// Name of the group whose information you want to receive.
		/// </summary>
		[XmlElement("initiator-group-name")]
		public string InitiatorGroupName { get; set; }
	}


	/// <summary>
	/// Results for igroup-list-info.
	/// </summary>
	[XmlRoot("results")]
	public class IgroupListInfoResult : ApiResult
	{
		/// <summary>
		/// A list of all the initiator groups.
		/// </summary>
		[XmlArray("initiator-groups"),
			XmlArrayItem("initiator-group-info"),
			Required]
		public InitiatorGroupInfo[] InitiatorGroups { get; set; }
	}
}
