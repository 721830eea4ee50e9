/*
 * Holds request and reply types for four calls: lun-resize, lun-port-has-scsi-reservations,
 * lun-get-vdisk-attributes and lun-get-minsize. Each request serializes to its call's root element
 * and is tied to its reply through the NaApi type argument, while every reply reads from the
 * shared results root. The resize request's optional force flag follows the Specified pattern, so
 * it is written only after being set. Sizes are decimals bounded by the Int64 maximum.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun73
{
#region lun-resize
	/// <summary>
	/// lun-resize
    /// </summary>

	[XmlRoot("lun-resize")]
	public class LunResize : NaApi<LunResizeResult>
	{
		/// <summary>
		/// Setting false still sends &lt;force&gt;false&lt;/force&gt;, because the setter marks it
		/// specified; leaving it unset sends no force element.
		/// </summary>
		private bool? ForceField;
		/// <summary>
		/// force
		/// </summary>
		[XmlElement("force")]
		public bool? Force 
		{
			get{ return this.ForceField; }
			set{ this.ForceField = value; ForceSpecified = true; }
		}

		/// <summary>
		/// Read by XmlSerializer before writing force and set by it when reading; it must be public
		/// for the serializer to see it.
		/// </summary>
		[XmlIgnore]
		public bool ForceSpecified;

		private string PathField;
		/// <summary>
		/// path
		/// </summary>
		[XmlElement("path")]
		[Required()]
		public string Path 
		{
			get{ return this.PathField; }
			set{ this.PathField = value; }
		}

		/// <summary>
		/// The range runs from 0 to the Int64 maximum: 1073741824 fits, and -1 falls outside it.
		/// </summary>
		private decimal? SizeField;
		/// <summary>
		/// size
		/// </summary>
		[XmlElement("size")]
		[Required()]
		[Range(0, 9.2233720368547758E+18)]
		public decimal? Size 
		{
			get{ return this.SizeField; }
			set{ this.SizeField = value; }
		}

	}
#endregion

#region start Result Mode
	/// <summary>
	/// lun-resize Results.
	/// </summary>
	[XmlRoot("results")]
	public class LunResizeResult : ApiResult
	{
		/// <summary>
		/// The reply reports its own size here, separate from the requested Size.
		/// </summary>
		private decimal? ActualSizeField;
		/// <summary>
		/// actual-size
		/// </summary>
		[XmlElement("actual-size")]
		[Required()]
		[Range(0, 9.2233720368547758E+18)]
		public decimal? ActualSize 
		{
			get{ return this.ActualSizeField; }
			set{ this.ActualSizeField = value; }
		}

	}
#endregion

#region lun-port-has-scsi-reservations
	/// <summary>
	/// lun-port-has-scsi-reservations
    /// </summary>

	[XmlRoot("lun-port-has-scsi-reservations")]
	public class LunPortHasScsiReservations : NaApi<LunPortHasScsiReservationsResult>
	{
		/// <summary>
		/// Both path and portname are required, and each becomes one child element of
		/// lun-port-has-scsi-reservations.
		/// </summary>
		private string PathField;
		/// <summary>
		/// path
		/// </summary>
		[XmlElement("path")]
		[Required()]
		public string Path 
		{
			get{ return this.PathField; }
			set{ this.PathField = value; }
		}

		private string PortnameField;
		/// <summary>
		/// portname
		/// </summary>
		[XmlElement("portname")]
		[Required()]
		public string Portname 
		{
			get{ return this.PortnameField; }
			set{ this.PortnameField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// lun-port-has-scsi-reservations Results.
	/// </summary>
	[XmlRoot("results")]
	public class LunPortHasScsiReservationsResult : ApiResult
	{
		/// <summary>
		/// Nullable, so a reply without the element leaves null, which is distinct from false.
		/// </summary>
		private bool? IsReservationHeldField;
		/// <summary>
		/// is-reservation-held
		/// </summary>
		[XmlElement("is-reservation-held")]
		[Required()]
		public bool? IsReservationHeld 
		{
			get{ return this.IsReservationHeldField; }
			set{ this.IsReservationHeldField = value; }
		}

	}
#endregion

#region lun-get-vdisk-attributes
	/// <summary>
	/// lun-get-vdisk-attributes
    /// </summary>

	[XmlRoot("lun-get-vdisk-attributes")]
	public class LunGetVdiskAttributes : NaApi<LunGetVdiskAttributesResult>
	{
		/// <summary>
		/// The lookup key; the reply returns filer-name, path and vdisk-snapshot-name strings for
		/// it.
		/// </summary>
		private string SerialNumberField;
		/// <summary>
		/// serial-number
		/// </summary>
		[XmlElement("serial-number")]
		[Required()]
		public string SerialNumber 
		{
			get{ return this.SerialNumberField; }
			set{ this.SerialNumberField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// lun-get-vdisk-attributes Results.
	/// </summary>
	[XmlRoot("results")]
	public class LunGetVdiskAttributesResult : ApiResult
	{
		private string FilerNameField;
		/// <summary>
		/// filer-name
		/// </summary>
		[XmlElement("filer-name")]
		[Required()]
		public string FilerName 
		{
			get{ return this.FilerNameField; }
			set{ this.FilerNameField = value; }
		}

		private string PathField;
		/// <summary>
		/// path
		/// </summary>
		[XmlElement("path")]
		[Required()]
		public string Path 
		{
			get{ return this.PathField; }
			set{ this.PathField = value; }
		}

		private string VdiskSnapshotNameField;
		/// <summary>
		/// vdisk-snapshot-name
		/// </summary>
		[XmlElement("vdisk-snapshot-name")]
		[Required()]
		public string VdiskSnapshotName 
		{
			get{ return this.VdiskSnapshotNameField; }
			set{ this.VdiskSnapshotNameField = value; }
		}

	}
#endregion

#region lun-get-minsize
	/// <summary>
	/// lun-get-minsize
    /// </summary>

	[XmlRoot("lun-get-minsize")]
	public class LunGetMinsize : NaApi<LunGetMinsizeResult>
	{
		/// <summary>
		/// Sent as free text; this class enforces no list of allowed values.
		/// </summary>
		private string TypeField;
		/// <summary>
		/// type
		/// </summary>
		[XmlElement("type")]
		[Required()]
		public string Type 
		{
			get{ return this.TypeField; }
			set{ this.TypeField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// lun-get-minsize Results.
	/// </summary>
	[XmlRoot("results")]
	public class LunGetMinsizeResult : ApiResult
	{
		/// <summary>
		/// Same decimal type and Int64 bound as the resize sizes.
		/// </summary>
		private decimal? MinSizeField;
		/// <summary>
		/// min-size
		/// </summary>
		[XmlElement("min-size")]
		[Required()]
		[Range(0, 9.2233720368547758E+18)]
		public decimal? MinSize 
		{
			get{ return this.MinSizeField; }
			set{ this.MinSizeField = value; }
		}

	}
#endregion

}
