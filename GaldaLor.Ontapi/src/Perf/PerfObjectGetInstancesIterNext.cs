/*
 * Request for the next batch in an instance iteration, identified by a Required tag and capped by
 * a Required maximum.
 */
namespace GaldaLor.Ontapi.Filer.Perf {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("perf-object-get-instances-iter-next")]
	public class PerfObjectGetInstancesIterNext : NaApi<PerfObjectGetInstancesIterNextResult> {
		private int? MaximumField;
		private string TagField;

		/// <summary>
		/// The upper bound 2147483647 equals int.MaxValue, so only the lower bound of 0 narrows
		/// what an int already allows.
		/// </summary>
		[XmlElement("maximum")]
		[Required()]
		[Range(0, 2147483647)]
		public int? Maximum {
			get { return MaximumField; }
			set { MaximumField = value; }
		}

		[XmlElement("tag")]
		[Required()]
		public string Tag {
			get { return TagField; }
			set { TagField = value; }
		}

	} // PerfObjectGetInstancesIterNext

} // namespace GaldaLor.Ontapi.Filer.Perf
