/*
 * Names a client host and a client host pid, both marked Required, stored as strings under an
 * owner-info element.
 */
namespace GaldaLor.Ontapi.Filer.Nfs {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("owner-info")]
	public class OwnerInfo : NaSerializable {
		private string ClientHostField;
		/// <summary>
		/// The pid is held as a string, so no numeric parsing or range check happens here.
		/// </summary>
		private string ClientHostPidField;

		[XmlElement("client-host")]
		[Required()]
		public string ClientHost {
			get { return ClientHostField; }
			set { ClientHostField = value; }
		}

		[XmlElement("client-host-pid")]
		[Required()]
		public string ClientHostPid {
			get { return ClientHostPidField; }
			set { ClientHostPidField = value; }
		}

	} // OwnerInfo

} // namespace GaldaLor.Ontapi.Filer.Nfs
