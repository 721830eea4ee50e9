using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fpolicy
{
	/// <summary>
	/// Registers one or more secondary servers which will service file requests delegated
	/// from the given fpolicy. The previously registered secondary servers will be overwritten.
	/// The policy returns an error if the named fpolicy does not exist. Also, The policy returns
	/// an error if the named fpolicy is enabled.
	/// </summary>
	/// <remarks/>
	[XmlRoot("fpolicy-set-secondary-servers")]
	public class FpolicySetSecondaryServers : NaApi<FpolicySetSecondaryServersResult>
	{
		///<remarks/>
		[XmlElement("policy-name"), Required]
		public string PolicyName { get; set; }

		///<remarks/>
		[XmlArray("secondary-servers"), Required, XmlArrayItem("secondary-server-info")]
		public SecondaryServerInfo[] SecondaryServers { get; set; }
	}
}
