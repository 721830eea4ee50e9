/*
 * Reply to one iteration step, holding the returned instance-data items and a records count; both
 * are marked Required.
 */
namespace GaldaLor.Ontapi.Filer.Perf {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class PerfObjectGetInstancesIterNextResult : ApiResult {
		private InstanceData[] InstancesField;
		private int? RecordsField;

		[XmlArray("instances")]
		[XmlArrayItem("instance-data")]
		[Required()]
		public InstanceData[] Instances {
			get { return InstancesField; }
			set { InstancesField = value; }
		}

		/// <summary>
		/// Records is stored exactly as sent, and nothing here checks it against Instances.Length.
		/// </summary>
		[XmlElement("records")]
		[Required()]
		[Range(0, 2147483647)]
		public int? Records {
			get { return RecordsField; }
			set { RecordsField = value; }
		}

	} // PerfObjectGetInstancesIterNextResult

} // namespace GaldaLor.Ontapi.Filer.Perf
