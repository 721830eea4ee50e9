/*
 * Models the perf-object-instance-list-info call: the request names one object and the results
 * list its instances. InstanceInfo, declared in the same file, is the item type and carries each
 * instance's name.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Perf
/// </summary>
namespace GaldaLor.Ontapi.Filer.Perf 
{
	/// <remarks/>
	[XmlRoot("perf-object-instance-list-info")]
	public class PerfObjectInstanceListInfo : NaApi<PerfObjectInstanceListInfoResult> 
	{
		private string ObjectnameField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("objectname")]
		public string Objectname {
			get {
				return this.ObjectnameField;
			}
			set {
				this.ObjectnameField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("results")]
	public class PerfObjectInstanceListInfoResult : ApiResult {
		/// <summary>
		/// Each instance-info child under the instances wrapper becomes one InstanceInfo, of which
		/// only the name element is mapped.
		/// </summary>
		private InstanceInfo[] InstancesField;

		/// <remarks/>
		[Validate.Required]
		[XmlArray("instances")]
		[XmlArrayItem("instance-info")]
		public InstanceInfo[] Instances {
			get {
				return this.InstancesField;
			}
			set {
				this.InstancesField = value;
			}
		}
	}
	
	/// <remarks/>
	[XmlRoot("instance-info")]
	public class InstanceInfo : NaSerializable {
		private string NameField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("name")]
		public string Name {
			get {
				return this.NameField;
			}
			set {
				this.NameField = value;
			}
		}
	}
}
