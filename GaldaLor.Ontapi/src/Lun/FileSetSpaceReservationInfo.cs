using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
	/// <summary>
	/// Change LUN space reservation based on is-space-reservation-ehabled argument.
	/// </summary>
	[XmlRoot("file-set-space-reservation-info")]
	public class FileSetSpaceReservationInfo : NaApi<FileSetSpaceReservationInfoResult>
	{
		/// <summary>
		/// Backs IsOverwriteEnabled so the setter can also raise IsOverwriteEnabledSpecified; a
		/// null here alone does not omit the element.
		/// </summary>
		private bool? isOverwriteEnabled;

		/// <summary>
		/// This parameter forces LUN to be configured lost writes protection. 
		/// If parameter is not used, the system will configure the LUN 
		/// based on the system option standard.space_reservation.force_fractional_reserve
		/// </summary>
		[XmlElement("is-fill-enabled")]
		public string IsFillEnabled { get; set; }

		/// <summary>
		/// Set this parameter to false only when reserving space for LUN, 
		/// but LUN is not actually part of LUN group (used for root volume 
		/// and vol0 in the filer. If parameter is set to True, 
		/// then fractional overwrite reserve will be set.
		/// </summary>
		[XmlElement("is-overwrite-enabled")]
		public bool? IsOverwriteEnabled
		{
			get { return isOverwriteEnabled; }
			set
			{
				isOverwriteEnabled = value;
				// Any assignment, even null, marks the value as specified, so XmlSerializer emits
				// is-overwrite-enabled once set.
				IsOverwriteEnabledSpecified = true;
			}
		}

		/// <summary>
		/// XmlSerializer reads the NameSpecified pattern; false leaves the element out of the
		/// request.
		/// </summary>
		[XmlIgnore]
		public bool IsOverwriteEnabledSpecified;

		/// <summary>
		/// The path to LUN for which to change space reservation.
		/// </summary>
		[Required, XmlElement("path")]
		public string Path { get; set; }
	}


	/// <summary>
	/// Empty result: the call reports only success or failure through ApiResult.
	/// </summary>
	[XmlRoot("results")]
	public class FileSetSpaceReservationInfoResult : ApiResult
	{
	}
	
}
