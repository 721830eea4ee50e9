using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ic
{
	/// <summary>
	/// Information about a single counter.
	/// </summary>
	[XmlRoot("ic-counter")]
	public class IcCounter : NaSerializable
	{
		/// <summary>
		/// Identifies the object and counter being displayed.
		/// &lt;object-name&gt;.&lt;counter-name&gt;
		/// For example, 'system.cpu_elapsed_time'
		/// </summary>
		[XmlElement("counter-name")]
		[Required]
		public string CounterName { get; set; }

		/// <summary>
		/// Actual numeric value of the counter.
		/// </summary>
		[XmlElement("counter-value")]
		[Required]
		[Range(0d, 18446744073709551615d)]
		public decimal? CounterValue { get; set; }
	}
}
