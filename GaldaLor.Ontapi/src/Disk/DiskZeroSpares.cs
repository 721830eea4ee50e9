using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Disk
/// </summary>
namespace GaldaLor.Ontapi.Filer.Disk 
{
	/// <remarks/>
	[XmlRoot("disk-zero-spares")]
	public class DiskZeroSpares : NaApi<DiskZeroSparesResult> 
	{
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class DiskZeroSparesResult : ApiResult {
	}
}
