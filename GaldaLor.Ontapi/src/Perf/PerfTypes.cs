/*
 * Describes a request and its reply as XML-serializable objects: the request carries one object
 * name written as the objectname element, and the reply is read from a results root whose counters
 * element holds a sequence of counter-info items, each mapped to a CounterInfo.
 */
namespace GaldaLor.Ontapi.Filer.Perf {
	using System.Xml.Serialization;

    using GaldaLor.Ontapi.Filer.Perf;
    using GaldaLor.Ontapi.Validate;

	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/perf/perf-object-counter-list-info"/>
	/// </summary>
	[XmlRoot("perf-object-counter-list-info")]
	public class PerfObjectCounterListInfo : NaApi<PerfObjectCounterListInfoResult> {
		
		private string ObjectnameField;
		
		[XmlElement("objectname")]
        [Required]
		public string Objectname {
			get {
				return this.ObjectnameField;
			}
			set {
				this.ObjectnameField = value;
			}
		}
	}
	
	/// <summary>
    /// More details here: <see href="https://<filer>/na_admin/api/perf/results"/>
	/// </summary>
	[XmlRoot("results")]
	public class PerfObjectCounterListInfoResult : ApiResult {
		
		/// <summary>
		/// Backing store for Counters; the property adds no checks, so it returns exactly what was
		/// last assigned.
		/// </summary>
		private CounterInfo[] CountersField;
		
		[XmlArray("counters")]
		[XmlArrayItem("counter-info")]
        [Required]
		public CounterInfo[] Counters {
			get {
				return this.CountersField;
			}
			set {
				this.CountersField = value;
			}
		}
	}
}
