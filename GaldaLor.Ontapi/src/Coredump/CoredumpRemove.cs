using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Coredump
{
	/// <summary>
	/// This API is no longer supported at the node level.
	/// </summary>
	/// <remarks/>
	[XmlRoot("coredump-remove")]
	public class CoredumpRemove : NaApi<CoredumpRemoveResult>
	{
		private decimal? _coreid;
		private bool? _removeSaved;

		///<remarks/>
		[XmlElement("coreid"), Range(0.0, 9.22337203685478E+18)]
		public decimal? Coreid
		{
			// Coreid is a decimal limited to 0 through about 9.22e18, roughly the signed 64-bit
			// maximum, so ids past long range are refused by validation.
			get { return _coreid; }
			// Setting Coreid, even to null, flips CoreidSpecified to true; reset the flag by hand
			// to drop the field again.
			set
			{
				_coreid = value;
				CoreidSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool CoreidSpecified;

		///<remarks/>
		[XmlElement("remove-saved")]
		public bool? RemoveSaved
		{
			get { return _removeSaved; }
			set
			{
				_removeSaved = value;
				RemoveSavedSpecified = true;
			}
		}
		///<remarks/>
		[XmlIgnore]
		public bool RemoveSavedSpecified;
	}
}
