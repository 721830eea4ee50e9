using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lock
{
	/// <summary>
	/// Terminate the lock status iterator.
	/// </summary>
	[XmlRoot("lock-status-iter-end")]
	public class LockStatusIterEnd : NaApi<LockStatusIterEndResult>
	{
		/// <summary>
		/// Tag returned by the lock-status-iter-start
		/// </summary>
		[XmlElement("tag")]
		[Required]
		public string Tag { get; set; }
	}


	/// <summary>
	/// Results for lock-status-iter-end.
	/// </summary>
	[XmlRoot("results")]
	public class LockStatusIterEndResult : ApiResult
	{
	}
	
}
