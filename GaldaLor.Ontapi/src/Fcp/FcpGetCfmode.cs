/*
 * Maps fcp-get-cfmode: the request has no members and serializes to a bare root, while the reply
 * carries one required fcp-cfmode string.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
#region fcp-get-cfmode
	/// <summary>
	/// fcp-get-cfmode
    /// </summary>

	[XmlRoot("fcp-get-cfmode")]
	public class FcpGetCfmode : NaApi<FcpGetCfmodeResult>
	{
	}
#endregion
#region start Result Mode
	/// <summary>
	/// fcp-get-cfmode Results.
	/// </summary>
	[XmlRoot("results")]
	public class FcpGetCfmodeResult : ApiResult
	{
		/// <summary>
		/// Kept as raw text; no parsing or range check applies to it here.
		/// </summary>
		private string FcpCfmodeField;
		/// <summary>
		/// fcp-cfmode
		/// </summary>
		[XmlElement("fcp-cfmode")]
		[Required()]
		public string FcpCfmode 
		{
			get{ return this.FcpCfmodeField; }
			set{ this.FcpCfmodeField = value; }
		}

	}
#endregion

}
