using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Fc
{
	/// <summary>
	/// Returns list of all the Fibre Channel adapters on the filer, along with their configuration,
	/// current operational states and pending operational states.
	/// If pending states is different from the current states, you must reboot the system
	/// to make pending states as current.
	/// Fibre Channel adapters are referred to as adapters in the API.
	/// The Fibre Channel functionality is not supported on E2800 storage controllers from GaldaLor.
	/// </summary>
	/// <remarks/>
	[XmlRoot("fc-config-list-iter-next")]
	public class FcConfigListIterNext : NaApi<FcConfigListIterNextResult>
	{
		///<remarks/>
		[XmlElement("maximum"), Required]
		public long? Maximum { get; set; }

		///<remarks/>
		[XmlElement("tag"), Required]
		public string Tag { get; set; }
	}
}
