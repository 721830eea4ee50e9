using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Iscsi
{
	/// <summary>
	/// Send update DCP to iSNS server(s).
	/// </summary>
	[XmlRoot("iscsi-isns-update")]
	public class IscsiIsnsUpdate : NaApi<IscsiIsnsUpdateResult>
	{
	}


	/// <summary>
	/// Carries no data beyond the status held in ApiResult.
	/// </summary>
	[XmlRoot("results")]
	public class IscsiIsnsUpdateResult : ApiResult
	{
	}
	
}
