using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fcp
{
	/// <summary>
	/// The fcp-adapter-config-media-type API is used to program the hardware device associated
	/// with the named FCP adapter with respect to the SFP (Small Form-Factor Pluggable) media type
	/// used in the device from the values listed under the media-type parameter. The results of this
	/// configuration change will take effect only after the filer is rebooted. The list of devices
	/// can be viewed using the command
	/// "system node run sysconfig -ac". In addition, the negotiated speed for adapter &lt;X&gt; device-handle &lt;Y&gt;
	/// (the hardware device associated with the named FCP adapter)
	/// can be discovered with the command &lt;emphasis role="bold"&gt;"fcp status - d &lt;Y&gt;".
	/// </summary>
	/// <remarks/>
	[XmlRoot("fcp-adapter-config-media-type")]
	public class FcpAdapterConfigMediaType : NaApi<FcpAdapterConfigMediaTypeResult>
	{
		/// <remarks>
		/// Name of the FCP adapter.
		/// </remarks>
		[XmlElement("fcp-adapter"), Required]
		public string FcpAdapter { get; set; }

		/// <remarks>
		/// SFP media type.
		/// Possible values:
		///     "auto-config" - configure automatically.
		///     "8G" - configure for 8 Gbit/s operation.
		///     "16G" - configure for 16 Gbit/s operation.
		/// </remarks>
		[XmlElement("media-type"), Required]
		public string MediaType { get; set; }
	}
}
