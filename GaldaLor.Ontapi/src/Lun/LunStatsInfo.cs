using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.Lun
{
	/// <summary>
	/// Lun attribute information.
	/// </summary>
	[XmlRoot("lun-stats-info")]
	public class LunStatsInfo : NaSerializable
	{
		/// <summary>
		/// Size of LUN's block
		/// </summary>
		[XmlElement("block-size")]
		[Required]
		public Int64? BlockSize { get; set; }

		/// <summary>
		/// Time when the LUN' statistics were last reset (in secs since epoch)
		/// </summary>
		[XmlElement("last-zeroed")]
		[Required]
		public Int64? LastZeroed { get; set; }

		/// <summary>
		/// Number of non-read/write operations serviced by this LUN
		/// </summary>
		[XmlElement("other-ops")]
		[Required]
		public Int64? OtherOps { get; set; }
		
		/// <summary>
		/// Path of the LUN being queried
		/// </summary>
		[XmlElement("path")]
		[Required]
		public string Path { get; set; }
		
		/// <summary>
		/// Number of blocks read by the LUN
		/// </summary>
		[XmlElement("read-blocks")]
		[Required]
		public Int64? ReadBlocks { get; set; }

		/// <summary>
		/// Number of read operations serviced by this LUN
		/// </summary>
		[XmlElement("read-ops")]
		[Required]
		public Int64? ReadOps { get; set; }
		
		/// <summary>
		/// Number of blocks written by the LUN
		/// </summary>
		[XmlElement("write-blocks")]
		[Required]
		public Int64?  WriteBlocks { get; set; }
		
		/// <summary>
		/// Number of write operations serviced by this LUN
		/// </summary>
		[XmlElement("write-ops")]
		[Required]
		public Int64?  WriteOps { get; set; }
	}
}
