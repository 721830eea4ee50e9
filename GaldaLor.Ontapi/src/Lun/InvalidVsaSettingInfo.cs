using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
	/// <summary>
	/// Information about VSA initiator set with the name of the iscsi igroup
	/// </summary>
	[XmlRoot("invalid-vsa-setting-info")]
	public class InvalidVsaSettingInfo : NaSerializable
	{
		/// <summary>
		/// Name of the initiator group with which the initiator is associated
		/// </summary>
		[XmlElement("initiator-group-name")]
		[Required]
		public string InitiatorGroupName { get; set; }

		/// <summary>
		/// Operating system type of the initiators in this initiator group
		/// </summary>
		[XmlElement("initiator-group-os-type")]
		[Required]
		public string InitiatorGroupOsType { get; set; }

		/// <summary>
		/// Indicates whether VSA is enabled
		/// </summary>
		[XmlElement("is-vsa-enabled")]
		[Required]
		public bool? IsVsaEnabled { get; set; }
	}
}
