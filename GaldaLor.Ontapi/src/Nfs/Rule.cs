/*
 * Wraps one required exports-rule-info child in a rule element, so the serializer nests that
 * object's own mapping inside rule.
 */
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Functions for Ontapi.Filer.Nfs
/// </summary>
namespace GaldaLor.Ontapi.Filer.Nfs 
{
	/// <remarks/>
	[XmlRoot("rule")]
	public class Rule : NaSerializable 
	{
		private ExportsRuleInfo ExportsRuleInfoField;

		/// <remarks/>
		[Validate.Required]
		[XmlElement("exports-rule-info")]
		public ExportsRuleInfo ExportsRuleInfo {
			get {
				return this.ExportsRuleInfoField;
			}
			set {
				this.ExportsRuleInfoField = value;
			}
		}
		
	}
}
