/*
 * Wraps an ariodata-specific-info XML element that carries one required serial-number string.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
	#region ariodata-specific-info
	/// <summary>
	/// ariodata-specific-info
	/// </summary>

	[XmlRoot("ariodata-specific-info")]
	public class AriodataSpecificInfo : NaSerializable
	{
		/// <summary>
		/// Kept as text, so leading zeros or letters survive unchanged.
		/// </summary>
		private string AriodataSerialNoField;
		/// <summary>
		/// ariodata-serial-no
		/// </summary>
		[XmlElement("ariodata-serial-no")]
		[Required()]
		public string AriodataSerialNo 
		{
			get{ return this.AriodataSerialNoField; }
			set{ this.AriodataSerialNoField = value; }
		}

	}
	#endregion
}
