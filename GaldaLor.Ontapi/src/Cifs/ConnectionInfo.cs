/*
 * Holds XML shapes in the Cifs namespace: a connection-info record with four address lists, an
 * empty cifs-setup-ou element, and the cifs-homedir-paths-get request with its reply. The request
 * has no members, so it serializes to a bare root element, and only the reply carries data. Each
 * list is an array wrapped in its own element, with its items named by XmlArrayItem.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	#region connection-info
	/// <summary>
	/// connection-info
	/// </summary>

	[XmlRoot("connection-info")]
	public class ConnectionInfo : NaSerializable
	{
		/// <summary>
		/// Reads as
		/// &lt;connected-address&gt;&lt;address-info&gt;…&lt;/address-info&gt;…&lt;/connected-address&gt;;
		/// two address-info children give a two-element array, and a missing wrapper leaves the
		/// field null.
		/// </summary>
		private AddressInfo[] ConnectedAddressField;
		/// <summary>
		/// connected-address
		/// </summary>
		[XmlArray("connected-address")]
		[XmlArrayItem("address-info")]
		public AddressInfo[] ConnectedAddress 
		{
			get{ return this.ConnectedAddressField; }
			set{ this.ConnectedAddressField = value; }
		}

		/// <summary>
		/// Same wrapper-and-item layout as ConnectedAddress, under favored-address; the other lists
		/// repeat it, so each is filled on its own.
		/// </summary>
		private AddressInfo[] FavoredAddressField;
		/// <summary>
		/// favored-address
		/// </summary>
		[XmlArray("favored-address")]
		[XmlArrayItem("address-info")]
		public AddressInfo[] FavoredAddress 
		{
			get{ return this.FavoredAddressField; }
			set{ this.FavoredAddressField = value; }
		}

		private AddressInfo[] OtherAddressField;
		/// <summary>
		/// other-address
		/// </summary>
		[XmlArray("other-address")]
		[XmlArrayItem("address-info")]
		public AddressInfo[] OtherAddress 
		{
			get{ return this.OtherAddressField; }
			set{ this.OtherAddressField = value; }
		}

		private AddressInfo[] PreferredAddressField;
		/// <summary>
		/// preferred-address
		/// </summary>
		[XmlArray("preferred-address")]
		[XmlArrayItem("address-info")]
		public AddressInfo[] PreferredAddress 
		{
			get{ return this.PreferredAddressField; }
			set{ this.PreferredAddressField = value; }
		}

	}
	#endregion

#region cifs-setup-ou
	/// <summary>
	/// cifs-setup-ou
    /// </summary>

	[XmlRoot("cifs-setup-ou")]
	public class CifsSetupOu : NaSerializable
	{
	}
#endregion
#region cifs-homedir-paths-get
	/// <summary>
	/// cifs-homedir-paths-get
    /// </summary>

	[XmlRoot("cifs-homedir-paths-get")]
	public class CifsHomedirPathsGet : NaApi<CifsHomedirPathsGetResult>
	{
	}
#endregion
#region start Result Mode
	/// <summary>
	/// cifs-homedir-paths-get Results.
	/// </summary>
	[XmlRoot("results")]
	public class CifsHomedirPathsGetResult : ApiResult
	{
		/// <summary>
		/// Each homedir-path-info child is read as one plain string, so three such children inside
		/// homedir-paths give a three-item array in document order.
		/// </summary>
		private string[] HomedirPathsField;
		/// <summary>
		/// homedir-paths
		/// </summary>
		[XmlArray("homedir-paths")]
		[XmlArrayItem("homedir-path-info")]
		public string[] HomedirPaths 
		{
			get{ return this.HomedirPathsField; }
			set{ this.HomedirPathsField = value; }
		}

	}
#endregion

}
