/*
 * Describes one cooling-element-info record: a required element number and two optional flags.
 * Each flag pairs with a Specified field, so XmlSerializer writes the flag only once it is set and
 * records on read whether it appeared.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Ses73
{
	#region cooling-element-info
	/// <summary>
	/// cooling-element-info
	/// </summary>

	[XmlRoot("cooling-element-info")]
	public class CoolingElementInfo : NaSerializable
	{
		/// <summary>
		/// Null or unset means no error element was sent, which is not the same as false.
		/// </summary>
		private bool? CoolingElementIsErrorField;
		/// <summary>
		/// cooling-element-is-error
		/// </summary>
		[XmlElement("cooling-element-is-error")]
		public bool? CoolingElementIsError 
		{
			get{ return this.CoolingElementIsErrorField; }
			set{ this.CoolingElementIsErrorField = value; CoolingElementIsErrorSpecified = true; }
		}

		/// <summary>
		/// XmlIgnore keeps this flag out of the XML; it only controls whether
		/// cooling-element-is-error is written.
		/// </summary>
		[XmlIgnore]
		public bool CoolingElementIsErrorSpecified;

		private bool? CoolingElementIsNotInstalledField;
		/// <summary>
		/// cooling-element-is-not-installed
		/// </summary>
		[XmlElement("cooling-element-is-not-installed")]
		public bool? CoolingElementIsNotInstalled 
		{
			get{ return this.CoolingElementIsNotInstalledField; }
			set{ this.CoolingElementIsNotInstalledField = value; CoolingElementIsNotInstalledSpecified = true; }
		}

		[XmlIgnore]
		public bool CoolingElementIsNotInstalledSpecified;

		/// <summary>
		/// A long? with no Range mark, so no bounds are declared for it.
		/// </summary>
		private long? CoolingElementNumberField;
		/// <summary>
		/// cooling-element-number
		/// </summary>
		[XmlElement("cooling-element-number")]
		[Required()]
		public long? CoolingElementNumber 
		{
			get{ return this.CoolingElementNumberField; }
			set{ this.CoolingElementNumberField = value; }
		}

	}
	#endregion
}
