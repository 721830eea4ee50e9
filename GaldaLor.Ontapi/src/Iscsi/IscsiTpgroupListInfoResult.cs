/*
 * Reply to the tpgroup list request, read from a results root element, that holds the returned
 * entries.
 */
namespace GaldaLor.Ontapi.Filer.Iscsi {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class IscsiTpgroupListInfoResult : ApiResult {
		private IscsiTpgroupListEntryInfo[] IscsiTpgroupListEntriesField;

		/// <summary>
		/// Each entry arrives as an iscsi-tpgroup-list-entry-info item inside the
		/// iscsi-tpgroup-list-entries wrapper element.
		/// </summary>
		[XmlArray("iscsi-tpgroup-list-entries")]
		[XmlArrayItem("iscsi-tpgroup-list-entry-info")]
		[Required()]
		public IscsiTpgroupListEntryInfo[] IscsiTpgroupListEntries {
			get { return IscsiTpgroupListEntriesField; }
			set { IscsiTpgroupListEntriesField = value; }
		}

	} // IscsiTpgroupListInfoResult

} // namespace GaldaLor.Ontapi.Filer.Iscsi
