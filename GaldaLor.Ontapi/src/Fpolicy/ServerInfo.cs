using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
using GaldaLor.Ontapi.Filer.Vfiler;

namespace GaldaLor.Ontapi.Filer.Fpolicy
{
	/// <summary>
	/// Information about a server in an fpolicy group.
	/// </summary>
	[XmlRoot("server-info")]
	public class ServerInfo : NaSerializable
	{
		/// <summary>
		/// Backs IsAsynchronous so its setter can set IsAsynchronousSpecified.
		/// </summary>
		private bool? isAsynchronous;

		/// <summary>
		/// Whether fpolicy is asynchronous
		/// </summary>
		[XmlElement("is-asynchronous")]
		public bool? IsAsynchronous
		{
			get { return isAsynchronous; }
			set
			{
				isAsynchronous = value;
				// Any assignment turns on emission of is-asynchronous, so responses that never set
				// it serialize without it.
				IsAsynchronousSpecified = true;
			}
		}

		/// <summary>
		/// XmlSerializer omits is-asynchronous while this remains false.
		/// </summary>
		[XmlIgnore]
		public bool IsAsynchronousSpecified;

		/// <summary>
		/// Number of screened files
		/// </summary>
		[XmlElement("number-of-screened-files")]
		[Required]
		public Int64? NumberOfScreenedFiles { get; set; }

		/// <summary>
		/// Offline file filter
		/// </summary>
		[XmlElement("offline-filter-bit")]
		public string OfflineFilterBit { get; set; }

		/// <summary>
		/// Server's IP address
		/// </summary>
		[XmlElement("server-ip")]
		[Required]
		public IpAddress ServerIp { get; set; }
	}
}
