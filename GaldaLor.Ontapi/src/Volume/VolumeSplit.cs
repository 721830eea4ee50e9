/*
 * Groups volume calls: split, scrub stop, start and list, and offline, each a request serialized
 * under its call's root with a matching results class, plus a clone-child-info record. Scrub
 * requests take an optional name, so a null name drops the element and sends a bare root. Optional
 * bools and longs use the Specified pattern: the setter marks the value for output, and
 * XmlSerializer skips it until then. Most results classes are empty; only the scrub listing
 * returns data, as a required array of detail records.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Volume
{
#region volume-split
	/// <summary>
	/// volume-split
    /// </summary>

	[XmlRoot("volume-split")]
	public class VolumeSplit : NaApi<VolumeSplitResult>
	{
		/// <summary>
		/// Both new-volume-name and plex are required children of volume-split.
		/// </summary>
		private string NewVolumeNameField;
		/// <summary>
		/// new-volume-name
		/// </summary>
		[XmlElement("new-volume-name")]
		[Required()]
		public string NewVolumeName 
		{
			get{ return this.NewVolumeNameField; }
			set{ this.NewVolumeNameField = value; }
		}

		private string PlexField;
		/// <summary>
		/// plex
		/// </summary>
		[XmlElement("plex")]
		[Required()]
		public string Plex 
		{
			get{ return this.PlexField; }
			set{ this.PlexField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// volume-split Results.
	/// </summary>
	[XmlRoot("results")]
	public class VolumeSplitResult : ApiResult
	{
	}
#endregion

#region volume-scrub-stop
	/// <summary>
	/// volume-scrub-stop
    /// </summary>

	[XmlRoot("volume-scrub-stop")]
	public class VolumeScrubStop : NaApi<VolumeScrubStopResult>
	{
		/// <summary>
		/// Optional: when Name is null, XmlSerializer omits the name element and volume-scrub-stop
		/// goes out empty.
		/// </summary>
		private string NameField;
		/// <summary>
		/// name
		/// </summary>
		[XmlElement("name")]
		public string Name 
		{
			get{ return this.NameField; }
			set{ this.NameField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// volume-scrub-stop Results.
	/// </summary>
	[XmlRoot("results")]
	public class VolumeScrubStopResult : ApiResult
	{
	}
#endregion

#region volume-scrub-start
	/// <summary>
	/// volume-scrub-start
    /// </summary>

	[XmlRoot("volume-scrub-start")]
	public class VolumeScrubStart : NaApi<VolumeScrubStartResult>
	{
		/// <summary>
		/// Same optional name as the stop request, with the same empty-root result when it is null.
		/// </summary>
		private string NameField;
		/// <summary>
		/// name
		/// </summary>
		[XmlElement("name")]
		public string Name 
		{
			get{ return this.NameField; }
			set{ this.NameField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// volume-scrub-start Results.
	/// </summary>
	[XmlRoot("results")]
	public class VolumeScrubStartResult : ApiResult
	{
	}
#endregion

#region volume-scrub-list-info
	/// <summary>
	/// volume-scrub-list-info
    /// </summary>

	[XmlRoot("volume-scrub-list-info")]
	public class VolumeScrubListInfo : NaApi<VolumeScrubListInfoResult>
	{
		private string NameField;
		/// <summary>
		/// name
		/// </summary>
		[XmlElement("name")]
		public string Name 
		{
			get{ return this.NameField; }
			set{ this.NameField = value; }
		}

		/// <summary>
		/// Unset sends no verbose element; setting false sends
		/// &lt;verbose&gt;false&lt;/verbose&gt;.
		/// </summary>
		private bool? VerboseField;
		/// <summary>
		/// verbose
		/// </summary>
		[XmlElement("verbose")]
		public bool? Verbose 
		{
			get{ return this.VerboseField; }
			set{ this.VerboseField = value; VerboseSpecified = true; }
		}

		/// <summary>
		/// XmlSerializer also sets this to true when it reads a verbose element back.
		/// </summary>
		[XmlIgnore]
		public bool VerboseSpecified;

	}
#endregion
#region start Result Mode
	/// <summary>
	/// volume-scrub-list-info Results.
	/// </summary>
	[XmlRoot("results")]
	public class VolumeScrubListInfoResult : ApiResult
	{
		/// <summary>
		/// Two scrub-detail-info children inside scrub-details give a two-entry array.
		/// </summary>
		private ScrubDetailInfo[] ScrubDetailsField;
		/// <summary>
		/// scrub-details
		/// </summary>
		[XmlArray("scrub-details")]
		[XmlArrayItem("scrub-detail-info")]
		[Required()]
		public ScrubDetailInfo[] ScrubDetails 
		{
			get{ return this.ScrubDetailsField; }
			set{ this.ScrubDetailsField = value; }
		}

	}
#endregion

#region volume-offline
	/// <summary>
	/// volume-offline
    /// </summary>

	[XmlRoot("volume-offline")]
	public class VolumeOffline : NaApi<VolumeOfflineResult>
	{
		/// <summary>
		/// No Range is declared, so any long value is sent as given.
		/// </summary>
		private long? CifsDelayField;
		/// <summary>
		/// cifs-delay
		/// </summary>
		[XmlElement("cifs-delay")]
		public long? CifsDelay 
		{
			get{ return this.CifsDelayField; }
			set{ this.CifsDelayField = value; CifsDelaySpecified = true; }
		}

		/// <summary>
		/// Gates cifs-delay, so a new VolumeOffline sends only the name until CifsDelay is
		/// assigned.
		/// </summary>
		[XmlIgnore]
		public bool CifsDelaySpecified;

		private string NameField;
		/// <summary>
		/// name
		/// </summary>
		[XmlElement("name")]
		[Required()]
		public string Name 
		{
			get{ return this.NameField; }
			set{ this.NameField = value; }
		}

	}
#endregion
#region start Result Mode
	/// <summary>
	/// volume-offline Results.
	/// </summary>
	[XmlRoot("results")]
	public class VolumeOfflineResult : ApiResult
	{
	}
#endregion

#region clone-child-info
	/// <summary>
	/// clone-child-info
    /// </summary>

	[XmlRoot("clone-child-info")]
	public class CloneChildInfo : NaSerializable
	{
		/// <summary>
		/// Each clone-child-info holds just the required child name.
		/// </summary>
		private string CloneChildNameField;
		/// <summary>
		/// clone-child-name
		/// </summary>
		[XmlElement("clone-child-name")]
		[Required()]
		public string CloneChildName 
		{
			get{ return this.CloneChildNameField; }
			set{ this.CloneChildNameField = value; }
		}

	}
#endregion

}
