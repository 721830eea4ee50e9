using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
	/// <summary>
	/// Returns a list of active iSCSI connections.
	/// </summary>
	[XmlRoot("iscsi-connection-list-info")]
	public class IscsiConnectionListInfo : NaApi<IscsiConnectionListInfoResult>
	{
	}


	/// <summary>
	/// Results for iscsi-connection-list-info.
	/// </summary>
	[XmlRoot("results")]
	public class IscsiConnectionListInfoResult : ApiResult
	{
		/// <summary>
		/// Marked Required, so a response lacking this array fails validation even when there are
		/// no connections.
		/// </summary>
		[XmlArray("iscsi-connection-list-entries"),
			XmlArrayItem("iscsi-connection-list-entry-info")]
		[Required]
		public IscsiConnectionListEntryInfo[] IscsiConnectionListEntries { get; set; }
	}
	
}
