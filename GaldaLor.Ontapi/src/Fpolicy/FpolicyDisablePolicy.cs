using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fpolicy
{
	/// <summary>
	/// Disables the specified fpolicy. The fpolicy configuration remains in memory.
	/// Once an fpolicy has been disabled it will no longer effect the operation of the filer.
	/// This call is idempotent.
	/// </summary>
	/// <remarks/>
	[XmlRoot("fpolicy-disable-policy")]
	public class FpolicyDisablePolicy : NaApi<FpolicyDisablePolicyResult>
	{
		/// <remarks>
		/// Name of the policy as defined by fpolicy-create-policy. The policy-name is restricted to 256 characters in length.
		/// </remarks>
		[XmlElement("policy-name"), Required]
		public string PolicyName { get; set; }
	}
}
