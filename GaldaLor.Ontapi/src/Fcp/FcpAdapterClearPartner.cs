/*
 * Describes the fcp-adapter-clear-partner request, which carries one fcp-adapter name, and its
 * empty results type; each XmlRoot names the element its class reads or writes.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
#region fcp-adapter-clear-partner
	/// <summary>
	/// fcp-adapter-clear-partner
    /// </summary>

	[XmlRoot("fcp-adapter-clear-partner")]
	public class FcpAdapterClearPartner : NaApi<FcpAdapterClearPartnerResult>
	{
		/// <summary>
		/// Required here, while the stats request in this namespace leaves the same element
		/// optional.
		/// </summary>
		private string FcpAdapterField;
		/// <summary>
		/// fcp-adapter
		/// </summary>
		[XmlElement("fcp-adapter")]
		[Required()]
		public string FcpAdapter 
		{
			get{ return this.FcpAdapterField; }
			set{ this.FcpAdapterField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// fcp-adapter-clear-partner Results.
	/// </summary>
	[XmlRoot("results")]
	public class FcpAdapterClearPartnerResult : ApiResult
	{
	}
#endregion

}
