/*
 * Request for the tpgroup list, tied through NaApi to IscsiTpgroupListInfoResult, whose one
 * optional filter is sent only after it is set.
 */
namespace GaldaLor.Ontapi.Filer.Iscsi {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("iscsi-tpgroup-list-info")]
	public class IscsiTpgroupListInfo : NaApi<IscsiTpgroupListInfoResult> {
		private long? TpgroupTagField;

		/// <summary>
		/// XmlSerializer writes tpgroup-tag only while this is true, and the setter raises it even
		/// when null is assigned.
		/// </summary>
		[XmlIgnore]
		public bool TpgroupTagSpecified;

		[XmlElement("tpgroup-tag")]
		public long? TpgroupTag {
			get { return TpgroupTagField; }
			set { TpgroupTagField = value; TpgroupTagSpecified = true; }
		}

	} // IscsiTpgroupListInfo

} // namespace GaldaLor.Ontapi.Filer.Iscsi
