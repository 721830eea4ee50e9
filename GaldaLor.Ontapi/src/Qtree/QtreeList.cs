/*
 * Request to list qtrees, whose reply holds QtreeInfo items; volume is its only parameter and is
 * not marked Required.
 */
namespace GaldaLor.Ontapi.Filer.Qtree {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("qtree-list")]
	public class QtreeList : NaApi<QtreeListResult> {
		private string VolumeField;

		[XmlElement("volume")]
		public string Volume {
			get { return VolumeField; }
			set { VolumeField = value; }
		}

	} // QtreeList

} // namespace GaldaLor.Ontapi.Filer.Qtree
