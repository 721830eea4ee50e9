/*
 * Pairs the local and partner fcp cfmode values, both marked Required, read from an
 * invalid-cfmode-setting-info element.
 */
namespace GaldaLor.Ontapi.Filer.Lun {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("invalid-cfmode-setting-info")]
	public class InvalidCfmodeSettingInfo : NaSerializable {
		/// <summary>
		/// Both values stay raw strings, and nothing here compares them or checks what they
		/// contain.
		/// </summary>
		private string LocalFcpCfmodeField;
		private string PartnerFcpCfmodeField;

		[XmlElement("local-fcp-cfmode")]
		[Required()]
		public string LocalFcpCfmode {
			get { return LocalFcpCfmodeField; }
			set { LocalFcpCfmodeField = value; }
		}

		[XmlElement("partner-fcp-cfmode")]
		[Required()]
		public string PartnerFcpCfmode {
			get { return PartnerFcpCfmodeField; }
			set { PartnerFcpCfmodeField = value; }
		}

	} // InvalidCfmodeSettingInfo

} // namespace GaldaLor.Ontapi.Filer.Lun
