using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cifs
{
	/// <summary>
	/// Verifies that provided data can be used to configure CIFS on node.
	/// The &lt;login-user&gt; and &lt;login-password&gt; parameters can be used as credentials
	/// for connecting to domain controller in non-secure mode. In secure mode this parameter is ignored.
	/// </summary>
	/// <remarks/>
	[XmlRoot("cifs-setup-verify-name")]
	public class CifsSetupVerifyName : NaApi<CifsSetupVerifyNameResult>
	{
		///<remarks/>
		[XmlElement("auth-type"), Required]
		public string AuthType { get; set; }

		///<remarks/>
		[XmlElement("domain-name"), Required]
		public string DomainName { get; set; }

		///<remarks/>
		[XmlElement("login-password")]
		public string LoginPassword { get; set; }

		///<remarks/>
		[XmlElement("login-user")]
		public string LoginUser { get; set; }

		///<remarks/>
		[XmlElement("pdc-ip-address")]
		public string PdcIpAddress { get; set; }

		///<remarks/>
		[XmlElement("server-name"), Required]
		public string ServerName { get; set; }
	}

	///<remarks/>
	[XmlRoot("results")]
	public class CifsSetupVerifyNameResult : ApiResult
	{
		///<remarks/>
		[XmlElement("is-in-domain"), Required]
		public bool? IsInDomain { get; set; }

		///<remarks/>
		[XmlElement("is-in-use"), Required]
		public bool? IsInUse { get; set; }
	}
}
