using System.Xml.Serialization;

namespace GaldaLor.Ontapi.Filer.Cf
{
	/// <summary>
	/// Attempts to take over the specified partner.
	/// </summary>
	/// <remarks/>
	[XmlRoot("cf-takeover")]
	public class CfTakeover : NaApi<CfTakeoverResult>
	{
		private bool? _force;

		///<remarks/>
		[XmlElement("force")]
		public bool? Force
		{
			get { return _force; }
			// Assigning Force, even false, marks ForceSpecified, so the force element counts as
			// given.
			set
			{
				_force = value;
				ForceSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool ForceSpecified;
	}
}
