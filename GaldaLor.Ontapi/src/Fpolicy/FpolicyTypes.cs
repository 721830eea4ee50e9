namespace GaldaLor.Ontapi.Filer.Fpolicy {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Fpolicy;
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/fpolicy/fpolicy-enable"/>
	/// </summary>
	[XmlRoot("fpolicy-enable")]
	public class FpolicyEnable : NaApi<FpolicyEnableResult> {
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/fpolicy/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class FpolicyEnableResult : ApiResult {
	}
}
