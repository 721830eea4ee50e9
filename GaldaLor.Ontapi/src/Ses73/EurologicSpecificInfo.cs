using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
	/// <summary>
	/// SES 7.3 Eurologic Diskshelf specific information.
	/// </summary>
	[XmlRoot("eurologic-specific-info")]
	public class EurologicSpecificInfo : NaSerializable
	{
		/// <summary>
		/// Application version.
		/// </summary>
		[XmlElement("eurologic-application-version")]
		[Required]
		public string EurologicApplicationVersion { get; set; }

		/// <summary>
		/// Backplane byte.
		/// </summary>
		[XmlElement("eurologic-backplane-byte")]
		[Required]
		public string EurologicBackplaneByte { get; set; }

		/// <summary>
		/// Backplane function.
		/// </summary>
		[XmlElement("eurologic-backplane-function")]
		[Required]
		public string EurologicBackplaneFunction { get; set; }

		/// <summary>
		/// Backplane id.
		/// </summary>
		[XmlElement("eurologic-backplane-id")]
		[Required]
		public string EurologicBackplaneId { get; set; }

		/// <summary>
		/// Cabinet id.
		/// </summary>
		[XmlElement("eurologic-cabinet-id")]
		[Required]
		public string EurologicCabinetId { get; set; }

		/// <summary>
		/// Kernel version.
		/// </summary>
		[XmlElement("eurologic-kernel-version")]
		[Required]
		public string EurologicKernelVersion { get; set; }

		/// <summary>
		/// Eurologic shelf serial number.
		/// </summary>
		[XmlElement("eurologic-serial-no")]
		public string EurologicSerialNo { get; set; }
	}
}
