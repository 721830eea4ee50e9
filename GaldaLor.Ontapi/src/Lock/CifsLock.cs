using System;
using System.Xml;
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;
using GaldaLor.Ontapi.Filer.Vfiler;

namespace GaldaLor.Ontapi.Filer.Lock
{
	/// <summary>
	/// Information about a CIFS lock.
	/// </summary>
	[XmlRoot("cifs-lock")]
	public class CifsLock : NaSerializable
	{
		/// <summary>
		/// Each optional numeric or bool field is backed so its setter can flip the matching
		/// Specified flag.
		/// </summary>
		private Int64? bytelockLength;
		private Int64? bytelockOffset;
		private Int64? fileid;
		private Int64? fsid;
		private bool? isBytelockExclusive;
		private Int64? pid;

		/// <summary>
		/// Absolute path within the global namespace:
		/// /vol/[/...]
		/// </summary>
		[XmlElement("absolute-path")]
		public string AbsolutePath { get; set; }

		/// <summary>
		/// Length of locked byte range
		/// </summary>
		[XmlElement("bytelock-length")]
		public Int64? BytelockLength
		{
			get { return bytelockLength; }
			set
			{
				bytelockLength = value;
				// Setting the value, even to null, turns on emission of bytelock-length.
				BytelockLengthSpecified = true;
			}
		}

		/// <summary>
		/// When false, XmlSerializer skips bytelock-length; a locked range reads only when this and
		/// the offset flag are both set.
		/// </summary>
		[XmlIgnore]
		public bool BytelockLengthSpecified;

		/// <summary>
		/// Starting offset of locked byte range
		/// </summary>
		[XmlElement("bytelock-offset")]
		public Int64? BytelockOffset
		{
			get { return bytelockOffset; }
			set
			{
				bytelockOffset = value;
				// Offset and length describe one range, so both flags are normally set together.
				BytelockOffsetSpecified = true;
			}
		}

		[XmlIgnore]
		public bool BytelockOffsetSpecified;

		/// <summary>
		/// File identifier
		/// </summary>
		[XmlElement("fileid")]
		public Int64? Fileid
		{
			get { return fileid; }
			set
			{
				fileid = value;
				// Assignment marks fileid for serialization, so leaving it unset keeps the element
				// off the wire.
				FileidSpecified = true;
			}
		}

		[XmlIgnore]
		public bool FileidSpecified;

		/// <summary>
		/// File system identifier
		/// </summary>
		[XmlElement("fsid")]
		public Int64? Fsid
		{
			get { return fsid; }
			set
			{
				fsid = value;
				// Assignment marks fsid for serialization; fileid and fsid together identify the
				// file.
				FsidSpecified = true;
			}
		}

		[XmlIgnore]
		public bool FsidSpecified;

		/// <summary>
		/// Host's IP address
		/// </summary>
		[XmlElement("host-ip")]
		[Required]
		public IpAddress HostIp { get; set; }

		/// <summary>
		/// Host's name
		/// </summary>
		[XmlElement("host-name")]
		public string HostName { get; set; }

		/// <summary>
		/// Non-zero if byte range lock is exclusive
		/// </summary>
		[XmlElement("is-bytelock-exclusive")]
		public bool? IsBytelockExclusive
		{
			get { return isBytelockExclusive; }
			set
			{
				isBytelockExclusive = value;
				// Set by any assignment, so a deserialized false still reaches output when
				// re-serialized.
				IsBytelockExclusiveSpecified = true;
			}
		}

		/// <summary>
		/// False by default, so a new CifsLock omits is-bytelock-exclusive until the property is
		/// assigned.
		/// </summary>
		[XmlIgnore]
		public bool IsBytelockExclusiveSpecified;

		/// <summary>
		/// Failure code if range lock failed
		/// </summary>
		[XmlElement("lock-error")]
		public string LockError { get; set; }

		/// <summary>
		/// Type of range lock: read or write
		/// </summary>
		[XmlElement("mode")]
		public string Mode { get; set; }

		/// <summary>
		/// Type of oplock granted: batch, batch_r_downd, exclusive, level, level2, none, stale
		/// </summary>
		[XmlElement("oplock-level")]
		public string OplockLevel { get; set; }

		/// <summary>
		/// Lock owner
		/// </summary>
		[XmlElement("owner")]
		public string Owner { get; set; }

		/// <summary>
		/// Relative path from the export point of the volume:
		/// path/file.ext
		/// </summary>
		[XmlElement("path")]
		public string Path { get; set; }

		/// <summary>
		/// Lock owner's process identifier
		/// </summary>
		[XmlElement("pid")]
		public Int64? Pid
		{
			get { return pid; }
			set
			{
				pid = value;
				// Marks pid as present once assigned, including when the value assigned is null.
				PidSpecified = true;
			}
		}

		/// <summary>
		/// XmlSerializer checks this flag before writing pid; it is independent of the nullable
		/// value.
		/// </summary>
		[XmlIgnore]
		public bool PidSpecified;

		/// <summary>
		/// Current state of oplock request: granted, revoked
		/// </summary>
		[XmlElement("state")]
		[Required]
		public string State { get; set; }

		/// <summary>
		/// Type of lock the client is requesting
		/// Byte-range locks have multiple modes (exclusive, read-only, and read-write)
		/// Oplock types are
		///  batch - A base lock type, batch oplock
		///  batch_r_dowld - A base lock type,  batch oplock with batch_r_dowld
		///  exclusive - A base lock type, exclusive oplock
		///  level - Indicates client supports LEVEL2 oplock
		///  level2 - Indicates client capable of Level2 Oplocks (lock_op_level_2)
		///  none - specified when client do not want oplock for a given request	
		/// </summary>
		[XmlElement("type")]
		public string Type { get; set; }
	}
}
