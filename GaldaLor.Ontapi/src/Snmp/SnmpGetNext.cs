/*
 * Defines the snmp-get-next request, which serializes one required object-id string under its root
 * element.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Snmp
{
#region snmp-get-next
	/// <summary>
	/// snmp-get-next
    /// </summary>

	[XmlRoot("snmp-get-next")]
	public class SnmpGetNext : NaApi<SnmpGetNextResult>
	{
		/// <summary>
		/// Sent as the text given; nothing here parses or checks its format.
		/// </summary>
		private string ObjectIdField;
		/// <summary>
		/// object-id
		/// </summary>
		[XmlElement("object-id")]
		[Required()]
		public string ObjectId 
		{
			get{ return this.ObjectIdField; }
			set{ this.ObjectIdField = value; }
		}

	}
#endregion

}
