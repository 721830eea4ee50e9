namespace GaldaLor.Ontapi.Filer.Ipspace {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Ipspace;
    using GaldaLor.Ontapi.Validate;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/ipspace/ipspace-list-info"/>
	/// </summary>
	[XmlRoot("ipspace-list-info")]
	public class IpspaceListInfo : NaApi<IpspaceListInfoResult> {
		
		/// <summary>
		/// Left null, the element is left out and the call returns every ipspace.
		/// </summary>
		private string IpspaceField;

        /// <summary>
        /// Optional: Name of the ipspace for which information is requested. If not specified, information about all ipspaces, that are created in the system, are returned.
        /// </summary>
		[XmlElement("ipspace")]
		public string Ipspace {
			get {
				return this.IpspaceField;
			}
			set {
				this.IpspaceField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/ipspace/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class IpspaceListInfoResult : ApiResult {
		
		/// <summary>
		/// Required in the reply even when only one ipspace was asked for.
		/// </summary>
		private IpspaceInfo[] IpspacesField;
		
		[XmlArray("ipspaces")]
		[XmlArrayItem("ipspace-info")]
        [Required]
		public IpspaceInfo[] Ipspaces {
			get {
				return this.IpspacesField;
			}
			set {
				this.IpspacesField = value;
			}
		}
	}
}
