/*
 * Models coredump-list-info: a request with no parameters and a reply with config and progress
 * detail objects, a free-space count and a required state string. The free-space value follows the
 * Specified pattern.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Coredump
{
#region coredump-list-info
	/// <summary>
	/// coredump-list-info
    /// </summary>

	[XmlRoot("coredump-list-info")]
	public class CoredumpListInfo : NaApi<CoredumpListInfoResult>
	{
	}
#endregion
#region start Result Mode
	/// <summary>
	/// coredump-list-info Results.
	/// </summary>
	[XmlRoot("results")]
	public class CoredumpListInfoResult : ApiResult
	{
		private ConfigDetailInfo ConfigDetailsField;
		/// <summary>
		/// config-details
		/// </summary>
		[XmlElement("config-details")]
		public ConfigDetailInfo ConfigDetails 
		{
			get{ return this.ConfigDetailsField; }
			set{ this.ConfigDetailsField = value; }
		}

		/// <summary>
		/// A decimal, so the whole Int64 span fits; the lower bound is -1 rather than 0, so -1
		/// passes the range check.
		/// </summary>
		private decimal? FsAvailBytesField;
		/// <summary>
		/// fs-avail-bytes
		/// </summary>
		[XmlElement("fs-avail-bytes")]
		[Range(-1, 9.2233720368547758E+18)]
		public decimal? FsAvailBytes 
		{
			get{ return this.FsAvailBytesField; }
			set{ this.FsAvailBytesField = value; FsAvailBytesSpecified = true; }
		}

		/// <summary>
		/// XmlSerializer reads this flag to decide whether to write fs-avail-bytes; XmlIgnore keeps
		/// the flag itself out of the XML.
		/// </summary>
		[XmlIgnore]
		public bool FsAvailBytesSpecified;

		private ProgressDetailInfo ProgressDetailsField;
		/// <summary>
		/// progress-details
		/// </summary>
		[XmlElement("progress-details")]
		public ProgressDetailInfo ProgressDetails 
		{
			get{ return this.ProgressDetailsField; }
			set{ this.ProgressDetailsField = value; }
		}

		private string StateField;
		/// <summary>
		/// state
		/// </summary>
		[XmlElement("state")]
		[Required()]
		public string State 
		{
			get{ return this.StateField; }
			set{ this.StateField = value; }
		}

	}
#endregion

}
