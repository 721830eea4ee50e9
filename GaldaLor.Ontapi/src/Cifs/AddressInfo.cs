/*
 * Holds one address entry for XML serialization: a hostname, the IP address as text and four
 * nullable flags. Each flag's setter also sets its XmlIgnore Specified field, which XmlSerializer
 * reads to decide whether to write that element.
 */
using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	///<remarks/>
	[XmlRoot("address-info")]
	public class AddressInfo : NaSerializable
	{
		/// <summary>
		/// Only the setters touch the Specified markers; reading a value through its getter leaves
		/// them unchanged.
		/// </summary>
		private bool? _hasNossl;
		private bool? _isBroken;
		private bool? _isMultihomed;
		private bool? _isPrimary;

		///<remarks/>
		[XmlElement("has-nossl")]
		public bool? HasNossl
		{
			get { return _hasNossl; }
			set
			{
				_hasNossl = value;
				// This runs even when value is null, so assigning null still marks the element as
				// specified, and nothing here sets the marker back to false.
				HasNosslSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool HasNosslSpecified;

		///<remarks/>
		[XmlElement("hostname")]
		public string Hostname { get; set; }

		///<remarks/>
		[XmlElement("ip-address")]
		public string IpAddress { get; set; }

		///<remarks/>
		[XmlElement("is-broken")]
		public bool? IsBroken
		{
			get { return _isBroken; }
			set
			{
				_isBroken = value;
				IsBrokenSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool IsBrokenSpecified;

		///<remarks/>
		[XmlElement("is-multihomed")]
		public bool? IsMultihomed
		{
			get { return _isMultihomed; }
			set
			{
				_isMultihomed = value;
				IsMultihomedSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool IsMultihomedSpecified;

		///<remarks/>
		[XmlElement("is-primary")]
		public bool? IsPrimary
		{
			get { return _isPrimary; }
			set
			{
				_isPrimary = value;
				IsPrimarySpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool IsPrimarySpecified;
	}
}
