/*
 * Holds XML types for the vfiler-disallow-protocol and vfiler-add-ipaddress calls, each taking two
 * required strings and paired with an empty results type, plus an ipbinding-info record of
 * interface, address and netmask. The requests reach their reply types through the NaApi type
 * argument. The results classes have no members because the reply carries nothing beyond
 * ApiResult.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Vfiler
{
#region vfiler-disallow-protocol
	/// <summary>
	/// vfiler-disallow-protocol
    /// </summary>

	[XmlRoot("vfiler-disallow-protocol")]
	public class VfilerDisallowProtocol : NaApi<VfilerDisallowProtocolResult>
	{
		/// <summary>
		/// The protocol name is plain text; no fixed list of values is enforced here.
		/// </summary>
		private string ProtocolField;
		/// <summary>
		/// protocol
		/// </summary>
		[XmlElement("protocol")]
		[Required()]
		public string Protocol 
		{
			get{ return this.ProtocolField; }
			set{ this.ProtocolField = value; }
		}

		/// <summary>
		/// The same vfiler element appears in VfilerAddIpaddress, so both requests send the target
		/// as &lt;vfiler&gt;name&lt;/vfiler&gt;.
		/// </summary>
		private string VfilerField;
		/// <summary>
		/// vfiler
		/// </summary>
		[XmlElement("vfiler")]
		[Required()]
		public string Vfiler 
		{
			get{ return this.VfilerField; }
			set{ this.VfilerField = value; }
		}
	}
#endregion
#region start Result Mode
	/// <summary>
	/// vfiler-disallow-protocol Results.
	/// </summary>
	[XmlRoot("results")]
	public class VfilerDisallowProtocolResult : ApiResult
	{
	}
#endregion

#region vfiler-add-ipaddress
	/// <summary>
	/// vfiler-add-ipaddress
    /// </summary>

	[XmlRoot("vfiler-add-ipaddress")]
	public class VfilerAddIpaddress : NaApi<VfilerAddIpaddressResult>
	{
		/// <summary>
		/// Kept as a string, so no address parsing or format check happens before the request is
		/// serialized.
		/// </summary>
		private string IpaddressField;
		/// <summary>
		/// ipaddress
		/// </summary>
		[XmlElement("ipaddress")]
		[Required()]
		public string Ipaddress 
		{
			get{ return this.IpaddressField; }
			set{ this.IpaddressField = value; }
		}

		private string VfilerField;
		/// <summary>
		/// vfiler
		/// </summary>
		[XmlElement("vfiler")]
		[Required()]
		public string Vfiler 
		{
			get{ return this.VfilerField; }
			set{ this.VfilerField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// vfiler-add-ipaddress Results.
	/// </summary>
	[XmlRoot("results")]
	public class VfilerAddIpaddressResult : ApiResult
	{
	}
#endregion

#region ipbinding-info
	/// <summary>
	/// ipbinding-info
    /// </summary>

	[XmlRoot("ipbinding-info")]
	public class IpbindingInfo : NaSerializable
	{
		/// <summary>
		/// The property can be called Interface because C# reserves only the lower-case keyword.
		/// </summary>
		private string InterfaceField;
		/// <summary>
		/// interface
		/// </summary>
		[XmlElement("interface")]
		[Required()]
		public string Interface 
		{
			get{ return this.InterfaceField; }
			set{ this.InterfaceField = value; }
		}

		/// <summary>
		/// Address and netmask stay separate strings; nothing here checks or combines them.
		/// </summary>
		private string IpaddressField;
		/// <summary>
		/// ipaddress
		/// </summary>
		[XmlElement("ipaddress")]
		[Required()]
		public string Ipaddress 
		{
			get{ return this.IpaddressField; }
			set{ this.IpaddressField = value; }
		}

		private string NetmaskField;
		/// <summary>
		/// netmask
		/// </summary>
		[XmlElement("netmask")]
		[Required()]
		public string Netmask 
		{
			get{ return this.NetmaskField; }
			set{ this.NetmaskField = value; }
		}

	}
#endregion

}
