/*
 * Reply to the qtree list request, holding QtreeInfo items inside a qtrees wrapper element, each
 * item named qtree-info.
 */
namespace GaldaLor.Ontapi.Filer.Qtree {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("results")]
	public class QtreeListResult : ApiResult {
		private QtreeInfo[] QtreesField;

		[XmlArray("qtrees")]
		[XmlArrayItem("qtree-info")]
		[Required()]
		public QtreeInfo[] Qtrees {
			get { return QtreesField; }
			set { QtreesField = value; }
		}

	} // QtreeListResult

} // namespace GaldaLor.Ontapi.Filer.Qtree
