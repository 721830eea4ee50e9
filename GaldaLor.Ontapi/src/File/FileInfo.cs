/*
 * Describes one file-info record read from or written to XML, with every member marked required.
 * Timestamps, ids, link count, inode number and perm are int? bounded by 0 and 2147483647
 * (int.MaxValue), so negatives fall outside the declared range. The size is a decimal bounded by
 * about 9.22E+18, the Int64 maximum, because it can exceed what int holds. Nullable types let a
 * missing element stay null instead of reading as zero.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;

namespace GaldaLor.Ontapi.Filer.File
{
	#region file-info
	/// <summary>
	/// file-info
	/// </summary>

	[XmlRoot("file-info")]
	public class FileInfo : NaSerializable
	{
		/// <summary>
		/// Null means the element was absent; 0 is a real value and lies inside the range.
		/// </summary>
		private int? AccessedTimestampField;
		/// <summary>
		/// accessed-timestamp
		/// </summary>
		[XmlElement("accessed-timestamp")]
		[Required()]
		[Range(0, 2147483647)]
		public int? AccessedTimestamp 
		{
			get{ return this.AccessedTimestampField; }
			set{ this.AccessedTimestampField = value; }
		}

		/// <summary>
		/// Text members such as this one carry no Range mark; only Required applies.
		/// </summary>
		private string AclTypeField;
		/// <summary>
		/// acl-type
		/// </summary>
		[XmlElement("acl-type")]
		[Required()]
		public string AclType 
		{
			get{ return this.AclTypeField; }
			set{ this.AclTypeField = value; }
		}

		private int? ChangedTimestampField;
		/// <summary>
		/// changed-timestamp
		/// </summary>
		[XmlElement("changed-timestamp")]
		[Required()]
		[Range(0, 2147483647)]
		public int? ChangedTimestamp 
		{
			get{ return this.ChangedTimestampField; }
			set{ this.ChangedTimestampField = value; }
		}

		private int? CreationTimestampField;
		/// <summary>
		/// creation-timestamp
		/// </summary>
		[XmlElement("creation-timestamp")]
		[Required()]
		[Range(0, 2147483647)]
		public int? CreationTimestamp 
		{
			get{ return this.CreationTimestampField; }
			set{ this.CreationTimestampField = value; }
		}

		/// <summary>
		/// The bound 9.2233720368547758E+18 is long.MaxValue written as a double, and decimal holds
		/// every whole number up to it exactly.
		/// </summary>
		private decimal? FileSizeField;
		/// <summary>
		/// file-size
		/// </summary>
		[XmlElement("file-size")]
		[Required()]
		[Range(0, 9.2233720368547758E+18)]
		public decimal? FileSize 
		{
			get{ return this.FileSizeField; }
			set{ this.FileSizeField = value; }
		}

		private string FileTypeField;
		/// <summary>
		/// file-type
		/// </summary>
		[XmlElement("file-type")]
		[Required()]
		public string FileType 
		{
			get{ return this.FileTypeField; }
			set{ this.FileTypeField = value; }
		}

		private int? GroupIdField;
		/// <summary>
		/// group-id
		/// </summary>
		[XmlElement("group-id")]
		[Required()]
		[Range(0, 2147483647)]
		public int? GroupId 
		{
			get{ return this.GroupIdField; }
			set{ this.GroupIdField = value; }
		}

		private int? HardLinksCountField;
		/// <summary>
		/// hard-links-count
		/// </summary>
		[XmlElement("hard-links-count")]
		[Required()]
		[Range(0, 2147483647)]
		public int? HardLinksCount 
		{
			get{ return this.HardLinksCountField; }
			set{ this.HardLinksCountField = value; }
		}

		/// <summary>
		/// Parsed as int, so a value above 2147483647 in the XML makes XmlSerializer fail while
		/// reading.
		/// </summary>
		private int? InodeNumberField;
		/// <summary>
		/// inode-number
		/// </summary>
		[XmlElement("inode-number")]
		[Required()]
		[Range(0, 2147483647)]
		public int? InodeNumber 
		{
			get{ return this.InodeNumberField; }
			set{ this.InodeNumberField = value; }
		}

		private int? ModifiedTimestampField;
		/// <summary>
		/// modified-timestamp
		/// </summary>
		[XmlElement("modified-timestamp")]
		[Required()]
		[Range(0, 2147483647)]
		public int? ModifiedTimestamp 
		{
			get{ return this.ModifiedTimestampField; }
			set{ this.ModifiedTimestampField = value; }
		}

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

		private int? OwnerIdField;
		/// <summary>
		/// owner-id
		/// </summary>
		[XmlElement("owner-id")]
		[Required()]
		[Range(0, 2147483647)]
		public int? OwnerId 
		{
			get{ return this.OwnerIdField; }
			set{ this.OwnerIdField = value; }
		}

		/// <summary>
		/// Stored as a plain int: &lt;perm&gt;420&lt;/perm&gt; reads back as 420, and no other base
		/// is applied here.
		/// </summary>
		private int? PermField;
		/// <summary>
		/// perm
		/// </summary>
		[XmlElement("perm")]
		[Required()]
		[Range(0, 2147483647)]
		public int? Perm 
		{
			get{ return this.PermField; }
			set{ this.PermField = value; }
		}

	}
	#endregion
}
