using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Igroup
{
	/// <summary>
	/// Destroy an initiator Group.
	/// </summary>
	[XmlRoot("igroup-destroy")]
	public class IgroupDestroy : NaApi<IgroupDestroyResult>
	{
		/// <summary>
		/// Backs Force so that assigning it also sets ForceSpecified.
		/// </summary>
		private bool? force;

		/// <summary>
		/// If true, remove the mapping for LUNs (logical unit numbers) that are mapped to this initiator group. The default is false. If false, the system does not destroy the initiator group if it has any LUNs mapped to it.
		/// </summary>
		[XmlElement("force")]
		public bool? Force
		{
			get { return force; }
			set
			{
				force = value;
				// Once set, force is sent explicitly; otherwise the element is omitted and the
				// appliance default applies.
				ForceSpecified = true;
			}
		}

		/// <summary>
		/// Stays false until Force is assigned, keeping a plain destroy request free of the force
		/// element.
		/// </summary>
		[XmlIgnore]
		public bool ForceSpecified;

		/// <summary>
		/// Name of the initiator group to destroy.
		/// </summary>
		[XmlElement("initiator-group-name")]
		[Required]
		public string InitiatorGroupName { get; set; }
	}

	
	/// <summary>
	/// No payload; success or error comes through ApiResult.
	/// </summary>
	[XmlRoot("results")]
	public class IgroupDestroyResult : ApiResult
	{
	}
}
