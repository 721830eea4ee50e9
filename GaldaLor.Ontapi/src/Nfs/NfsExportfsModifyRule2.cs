/*
 * Request that sends a whole ExportsRuleInfo2 object as a nested rule element, together with a
 * persistent flag; both are marked Required.
 */
namespace GaldaLor.Ontapi.Filer.Nfs {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("nfs-exportfs-modify-rule-2")]
	public class NfsExportfsModifyRule2 : NaApi<NfsExportfsModifyRule2Result> {
		private bool? PersistentField;
		private ExportsRuleInfo2 RuleField;

		/// <summary>
		/// Nullable with no Specified flag, so leaving it unset gives null rather than false.
		/// </summary>
		[XmlElement("persistent")]
		[Required()]
		public bool? Persistent {
			get { return PersistentField; }
			set { PersistentField = value; }
		}

		[XmlElement("rule")]
		[Required()]
		public ExportsRuleInfo2 Rule {
			get { return RuleField; }
			set { RuleField = value; }
		}

	} // NfsExportfsModifyRule2

} // namespace GaldaLor.Ontapi.Filer.Nfs
