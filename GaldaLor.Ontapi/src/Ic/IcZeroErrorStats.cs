using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Ic
{
	/// <summary>
	/// Sets all statistics as zero stored in the cluster interconnect data structure.
	/// </summary>
	/// <remarks/>
	[XmlRoot("ic-zero-error-stats")]
	public class IcZeroErrorStats : NaApi<IcZeroErrorStatsResult>
	{
	}
}
