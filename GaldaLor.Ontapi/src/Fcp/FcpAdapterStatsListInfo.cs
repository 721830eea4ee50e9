/*
 * Pairs the fcp-adapter-stats-list-info request, which has an optional adapter name, with a reply
 * holding a required array of per-adapter stats records.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
#region fcp-adapter-stats-list-info
	/// <summary>
	/// fcp-adapter-stats-list-info
    /// </summary>

	[XmlRoot("fcp-adapter-stats-list-info")]
	public class FcpAdapterStatsListInfo : NaApi<FcpAdapterStatsListInfoResult>
	{
		/// <summary>
		/// With no Required mark, null is allowed; XmlSerializer then omits the element and the
		/// root goes out empty.
		/// </summary>
		private string FcpAdapterField;
		/// <summary>
		/// fcp-adapter
		/// </summary>
		[XmlElement("fcp-adapter")]
		public string FcpAdapter 
		{
			get{ return this.FcpAdapterField; }
			set{ this.FcpAdapterField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// fcp-adapter-stats-list-info Results.
	/// </summary>
	[XmlRoot("results")]
	public class FcpAdapterStatsListInfoResult : ApiResult
	{
		/// <summary>
		/// One array entry per fcp-adapter-stats-info child inside the fcp-adapter-stats wrapper.
		/// </summary>
		private FcpAdapterStatsInfo[] FcpAdapterStatsField;
		/// <summary>
		/// fcp-adapter-stats
		/// </summary>
		[XmlArray("fcp-adapter-stats")]
		[XmlArrayItem("fcp-adapter-stats-info")]
		[Required()]
		public FcpAdapterStatsInfo[] FcpAdapterStats 
		{
			get{ return this.FcpAdapterStatsField; }
			set{ this.FcpAdapterStatsField = value; }
		}

	}
#endregion

}
