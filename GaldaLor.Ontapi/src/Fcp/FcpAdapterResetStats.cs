using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Fcp
{
	/// <summary>
	/// Reset specified Fibre Channel adapter statistics.
	/// </summary>
	/// <remarks/>
	[XmlRoot("fcp-adapter-reset-stats")]
	public class FcpAdapterResetStats : NaApi<FcpAdapterResetStatsResult>
	{
		///<remarks/>
		[XmlElement("fcp-adapter")]
		public string FcpAdapter { get; set; }
	}
}
