/*
 * Request that names one licensed service, as a Required string, for deletion; its reply type
 * LicenseDeleteResult declares no fields of its own.
 */
namespace GaldaLor.Ontapi.Filer.License {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("license-delete")]
	public class LicenseDelete : NaApi<LicenseDeleteResult> {
		private string ServiceField;

		[XmlElement("service")]
		[Required()]
		public string Service {
			get { return ServiceField; }
			set { ServiceField = value; }
		}

	} // LicenseDelete

} // namespace GaldaLor.Ontapi.Filer.License
