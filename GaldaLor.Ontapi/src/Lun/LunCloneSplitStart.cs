/*
 * Request to start a LUN clone split that carries only the Required path; its matching result
 * class is empty.
 */
namespace GaldaLor.Ontapi.Filer.Lun {

	#pragma warning disable 1591

	using System.Xml.Serialization;
	using GaldaLor.Ontapi.Validate;

	[XmlRoot("lun-clone-split-start")]
	public class LunCloneSplitStart : NaApi<LunCloneSplitStartResult> {
		private string PathField;

		[XmlElement("path")]
		[Required()]
		public string Path {
			get { return PathField; }
			set { PathField = value; }
		}

	} // LunCloneSplitStart

} // namespace GaldaLor.Ontapi.Filer.Lun
