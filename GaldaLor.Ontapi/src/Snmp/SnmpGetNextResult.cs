/*
 * Reply to a get-next step that gives the next object id and its value as Required strings, plus
 * an optional hexadecimal flag.
 */
namespace GaldaLor.Ontapi.Filer.Snmp {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class SnmpGetNextResult : ApiResult {
		private bool? IsValueHexadecimalField;
		private string NextObjectIdField;
		private string ValueField;

		/// <summary>
		/// On reading, XmlSerializer sets this to true only when is-value-hexadecimal is present,
		/// so false here means the reply left that element out.
		/// </summary>
		[XmlIgnore]
		public bool IsValueHexadecimalSpecified;

		[XmlElement("is-value-hexadecimal")]
		public bool? IsValueHexadecimal {
			get { return IsValueHexadecimalField; }
			set { IsValueHexadecimalField = value; IsValueHexadecimalSpecified = true; }
		}

		[XmlElement("next-object-id")]
		[Required()]
		public string NextObjectId {
			get { return NextObjectIdField; }
			set { NextObjectIdField = value; }
		}

		[XmlElement("value")]
		[Required()]
		public string Value {
			get { return ValueField; }
			set { ValueField = value; }
		}

	} // SnmpGetNextResult

} // namespace GaldaLor.Ontapi.Filer.Snmp
