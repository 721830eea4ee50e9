/*
 * Maps cf-negotiated-failover-enable to XML: the request serializes to a root of that name with
 * one module child, and the reply reads into an empty results type.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Cf
{
#region cf-negotiated-failover-enable
	/// <summary>
	/// cf-negotiated-failover-enable
    /// </summary>

	[XmlRoot("cf-negotiated-failover-enable")]
	public class CfNegotiatedFailoverEnable : NaApi<CfNegotiatedFailoverEnableResult>
	{
		/// <summary>
		/// Required, unlike optional strings elsewhere; a null string is simply omitted by
		/// XmlSerializer.
		/// </summary>
		private string ModuleField;
		/// <summary>
		/// module
		/// </summary>
		[XmlElement("module")]
		[Required()]
		public string Module 
		{
			get{ return this.ModuleField; }
			set{ this.ModuleField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// cf-negotiated-failover-enable Results.
	/// </summary>
	[XmlRoot("results")]
	public class CfNegotiatedFailoverEnableResult : ApiResult
	{
	}
#endregion

}
