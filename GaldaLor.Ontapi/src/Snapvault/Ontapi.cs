using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Resources;
using GaldaLor.Ontapi.Validate;
using log4net;
using GaldaLor.Exceptions;
namespace GaldaLor.Ontapi.Filer.Snapvault {
	/// <summary>
	/// Snapvault primary restore
	/// </summary>
	[XmlRoot("snapvault-primary-initiate-restore-transfer")]
	public class SnapvaultPrimaryInitiateRestoreTransfer : NaApi<SnapvaultPrimaryInitiateRestoreTransferResult> {
		
		/// <summary>
		/// Nullable so that an unset rate can be told apart from a real value; the Range attribute
		/// allows 1 up to 4294967295, the largest unsigned 32-bit number, which is why a long is
		/// used rather than an int.
		/// </summary>
		private System.Nullable<long> MaxTransferRateField;
		
		/// <summary>
		/// Required, as are SecondaryPath and SecondarySystem; SecondarySnapshot is optional.
		/// </summary>
		private string PrimaryPathField;
		
		private string SecondaryPathField;
		
		/// <summary>
		/// Optional; when null the secondary-snapshot element is not written.
		/// </summary>
		private string SecondarySnapshotField;
		
		private string SecondarySystemField;

		/// <summary>
		/// Maximum transfer rate in kilobytes per second
		/// </summary>
		[XmlElement("max-transfer-rate")]
		[Range(1, 4294967295)]
		public System.Nullable<long> MaxTransferRate {
			get {
				return this.MaxTransferRateField;
			}
			set {
				this.MaxTransferRateField = value;
				// Setting the property, even to null, marks the element as supplied, so the
				// serializer writes max-transfer-rate; clearing the flag is the only way to leave
				// it out again.
				MaxTransferRateSpecified = true;
			}
		}

		/// <summary>
		/// Follows the XmlSerializer "Specified" pattern: when false, max-transfer-rate is not
		/// written even if a value is held, so code that sets the field directly must also set this
		/// flag.
		/// </summary>
		[XmlIgnore()]
		public bool MaxTransferRateSpecified;

		/// <summary>
		/// The primary path
		/// </summary>
		[XmlElement("primary-path")]
		[Required()]
		public string PrimaryPath {
			get {
				return this.PrimaryPathField;
			}
			set {
				this.PrimaryPathField = value;
			}
		}

		/// <summary>
		/// The secondary path
		/// </summary>
		[Required()]
		[XmlElement("secondary-path")]
		public string SecondaryPath {
			get {
				return this.SecondaryPathField;
			}
			set {
				this.SecondaryPathField = value;
			}
		}

		/// <summary>
		/// Secondary snapshot
		/// </summary>
		[XmlElement("secondary-snapshot")]
		public string SecondarySnapshot {
			get {
				return this.SecondarySnapshotField;
			}
			set {
				this.SecondarySnapshotField = value;
			}
		}

		/// <summary>
		/// Secondary system
		/// </summary>
		[Required()]
		[XmlElement("secondary-system")]
		public string SecondarySystem {
			get {
				return this.SecondarySystemField;
			}
			set {
				this.SecondarySystemField = value;
			}
		}
	}
	/// <summary>
	/// Every result class here uses the root name "results", so the request type given to NaApi,
	/// not the XML root, decides which result class a response is read into.
	/// </summary>
	[XmlRoot("results")]
	public class SnapvaultPrimaryInitiateRestoreTransferResult : ApiResult {
	}
}
namespace GaldaLor.Ontapi.Filer.Snapshot {
	/// <summary>
	/// obtains a space reserve list of all snapshots and space being used by snapshots for specified volumes
	/// </summary>
	[XmlRoot("snapshot-reserve-list-info")]
	public class SnapshotReserveListInfo : NaApi<SnapshotReserveListInfoResult> {
		
		/// <summary>
		/// One string holding a comma-separated list of volume names, sent as a single volume
		/// element rather than as one element per volume.
		/// </summary>
		private string VolumeField;

		/// <summary>
		/// comma seperated list of volumes
		/// </summary>
		[XmlElement("volume")]
		public string Volume {
			get {
				return this.VolumeField;
			}
			set {
				this.VolumeField = value;
			}
		}
	}
	/// <summary>
	/// Deserialized from the reply to snapshot-reserve-list-info; each snapshot-reserve-detail-info
	/// element becomes one array entry.
	/// </summary>
	[XmlRoot("results")]
	public class SnapshotReserveListInfoResult : ApiResult {
		
		/// <summary>
		/// Null when the reply has no snapshot-reserve-details element, although the property is
		/// marked Required.
		/// </summary>
		private SnapshotReserveDetailInfo[] SnapshotReserveDetailsField;

		/// <summary>
		/// Snapshot Space utilization for the specified volumes
		/// </summary>
		[XmlArray("snapshot-reserve-details")]
		[XmlArrayItem("snapshot-reserve-detail-info")]
		[Required()]
		public SnapshotReserveDetailInfo[] SnapshotReserveDetails {
			get {
				return this.SnapshotReserveDetailsField;
			}
			set {
				this.SnapshotReserveDetailsField = value;
			}
		}
	}
	/// <summary>
	/// Names snapshot owner object types Snapshot owner must be less than 48 characters
	/// </summary>
	[XmlRoot("snapshot-owner")]
	public class SnapshotOwner : NaSerializable {
		
		/// <summary>
		/// The type's summary limits the owner to fewer than 48 characters, but no attribute here
		/// enforces that limit.
		/// </summary>
		private string OwnerField;

		/// <summary>
		/// Snapshot owner id
		/// </summary>
		[XmlElement("owner")]
		[Required()]
		public string Owner {
			get {
				return this.OwnerField;
			}
			set {
				this.OwnerField = value;
			}
		}
	}
}
namespace GaldaLor.Ontapi.Filer.Snapmirror {
	/// <summary>
	/// Enable asynchronous control messages for snapmirror operations.
	/// Note that when snapmirror-on/snapmirror-enable is invoked on destination, SnapMirror will automatically continue updating secondary until operator issues the snapmirror-off/snapmirror-disable.  Thus if automatic updates are not desired then snapmirror-off/snapmirror-disable must be issuedbefore snapmirror-on/snapmirror-disable.
	/// </summary>
	[XmlRoot("snapmirror-on")]
	public class SnapmirrorOn : NaApi<SnapmirrorOnResult> {
	}

	/// <summary>
	/// Carries no fields; a successful reply with an empty results element is enough.
	/// </summary>
	[XmlRoot("results")]
	public class SnapmirrorOnResult : ApiResult {
	}
}

namespace GaldaLor.Ontapi.Filer.Snapmirror {
	/// <summary>
	/// Obtain a list of destinations
	/// </summary>
	[XmlRoot("snapmirror-list-destinations")]
	public class SnapmirrorListDestinations : NaApi<SnapmirrorListDestinationsResult> {
		
		/// <summary>
		/// Same location format as the destination in SnapmirrorBreak, with an optional qtree
		/// added.
		/// </summary>
		private string SourceLocationField;

		/// <summary>
		/// The source path in form of [[&lt;system&gt;:]&lt;volume&gt;[/&lt;qtree&gt;]
		/// </summary>
		[XmlElement("source-location")]
		public string SourceLocation {
			get {
				return this.SourceLocationField;
			}
			set {
				this.SourceLocationField = value;
			}
		}
	}
	/// <summary>
	/// SnapMirror destinations
	/// </summary>
	[XmlRoot("results")]
	public class SnapmirrorListDestinationsResult : ApiResult {
		
		/// <summary>
		/// Null when the reply has no destinations element; callers should check before looping.
		/// </summary>
		private DestinationInfo[] DestinationsField;

		/// <summary>
		/// Snapmirror destinations
		/// </summary>
		[XmlArray("destinations")]
		[XmlArrayItem("destination-info")]
		[Required()]
		public DestinationInfo[] Destinations {
			get {
				return this.DestinationsField;
			}
			set {
				this.DestinationsField = value;
			}
		}
	}
}
namespace GaldaLor.Ontapi.Filer.Snapmirror {
	/// <summary>
	/// Make secondary read-writeable.
	/// Fails if snapmirror-update is ongoing.
	/// </summary>
	[XmlRoot("snapmirror-break")]
	public class SnapmirrorBreak : NaApi<SnapmirrorBreakResult> {
		
		/// <summary>
		/// Required; the break fails on the storage system while a snapmirror update is running on
		/// this destination.
		/// </summary>
		private string DestinationLocationField;

		/// <summary>
		/// The location of the destination snapmirror enabled volume in the form of [[&lt;system&gt;:]&lt;volume&gt;.
		/// </summary>
		[Required()]
		[XmlElement("destination-location")]
		public string DestinationLocation {
			get {
				return this.DestinationLocationField;
			}
			set {
				this.DestinationLocationField = value;
			}
		}
	}

	/// <summary>
	/// Empty result: the break call reports only success or failure.
	/// </summary>
	[XmlRoot("results")]
	public class SnapmirrorBreakResult : ApiResult {
	}
}
namespace GaldaLor.Ontapi.Filer.Ses73 {
	[XmlRoot("shelf-environ-channel-address-map")]
	public class ShelfEnvironChannelAddressMap : NaSerializable {
		
		/// <summary>
		/// Sent as a single string; it is not parsed or checked here, so its format is left to the
		/// caller.
		/// </summary>
		private string AddressMapField;
		
		/// <summary>
		/// Held as a long although ShelfInfo.ShelfId is an int; both carry a shelf address, and the
		/// ShelfInfo range of 0 to 16777215 (2^24 - 1) fits either type.
		/// </summary>
		private System.Nullable<long> ShelfIdField;

		/// <summary>
		/// Specifies a list of 64 four-nibble hex values starting with the channel&apos;s own ALPA, followed by 63 high order ALPAS. The value at offset[n] contains the low-order ALPA in the lower half (offset 31:16) and the high-order ALPA in the upper half (offset 15:0). Leading zeroes are not needed or necessary.
		/// </summary>
		[Required()]
		[XmlElement("address-map")]
		public string AddressMap {
			get {
				return this.AddressMapField;
			}
			set {
				this.AddressMapField = value;
			}
		}

		/// <summary>
		/// Specifies the logical address of the shelf from 0-16777215
		/// </summary>
		[XmlElement("shelf-id")]
		[Required()]
		public System.Nullable<long> ShelfId {
			get {
				return this.ShelfIdField;
			}
			set {
				this.ShelfIdField = value;
			}
		}
	}
}
namespace GaldaLor.Ontapi.Filer.Ses {
	/// <summary>
	/// Shelf Info
	/// </summary>
	[XmlRoot("shelf-info")]
	public class ShelfInfo : NaSerializable {
		
		/// <summary>
		/// The Range attribute limits this to 0 to 16777215, which is 2^24 - 1, so an int is wide
		/// enough.
		/// </summary>
		private System.Nullable<int> ShelfIdField;

		/// <summary>
		/// Shelf logical address
		/// </summary>
		[XmlElement("shelf-id")]
		[Required()]
		[Range(0, 16777215)]
		public System.Nullable<int> ShelfId {
			get {
				return this.ShelfIdField;
			}
			set {
				this.ShelfIdField = value;
			}
		}
	}
	/// <summary>
	/// Bay Info
	/// </summary>
	[XmlRoot("bay-info")]
	public class BayInfo : NaSerializable {
		
		/// <summary>
		/// Optional, unlike ShelfBay; both are limited to the range 0 to 255.
		/// </summary>
		private System.Nullable<int> LunField;
		
		private System.Nullable<int> ShelfBayField;

		/// <summary>
		/// Logical Unit Number
		/// </summary>
		[XmlElement("lun")]
		[Range(0, 255)]
		public System.Nullable<int> Lun {
			get {
				return this.LunField;
			}
			set {
				this.LunField = value;
				// Any assignment, null included, turns LunSpecified on, so lun is written out from
				// then on; clear LunSpecified to drop it.
				LunSpecified = true;
			}
		}

		/// <summary>
		/// When false, the serializer skips lun entirely; only the Lun setter turns it on in this
		/// class.
		/// </summary>
		[XmlIgnore()]
		public bool LunSpecified;

		/// <summary>
		/// The bay number within the shelf. This value ranges from zero to 255.
		/// </summary>
		[Required()]
		[XmlElement("shelf-bay")]
		[Range(0, 255)]
		public System.Nullable<int> ShelfBay {
			get {
				return this.ShelfBayField;
			}
			set {
				this.ShelfBayField = value;
			}
		}
	}
}
namespace GaldaLor.Ontapi.Filer.Reallocate {
	/// <summary>
	/// Stop an ongoing reallocation.
	/// </summary>
	[XmlRoot("reallocate-stop")]
	public class ReallocateStop : NaApi<ReallocateStopResult> {
		
		/// <summary>
		/// Required; the comment asks for a path inside a mounted volume, but this class does not
		/// check that.
		/// </summary>
		private string PathField;

		/// <summary>
		/// A valid path within a mounted volume.
		/// </summary>
		[Required()]
		[XmlElement("path")]
		public string Path {
			get {
				return this.PathField;
			}
			set {
				this.PathField = value;
			}
		}
	}

	/// <summary>
	/// Empty result: stopping reallocation returns nothing beyond the status that ApiResult
	/// carries.
	/// </summary>
	[XmlRoot("results")]
	public class ReallocateStopResult : ApiResult {
	}
}

namespace GaldaLor.Ontapi.Filer.Quota {
	/// <summary>
	/// Quota entry
	/// </summary>
	[XmlRoot("quota-entry")]
	public class QuotaEntry : NaSerializable {
		
		/// <summary>
		/// None of the QuotaEntry members is marked Required, so any of them may come back null.
		/// </summary>
		private string LineField;
		
		private string QtreeField;
		
		/// <summary>
		/// The quota-error element maps to a QuotaError object; it is left null when the entry has
		/// no error.
		/// </summary>
		private QuotaError QuotaErrorField;
		
		private string QuotaTargetField;
		
		private string QuotaTypeField;
		
		private string VolumeField;

		[XmlElement("line")]
		public string Line {
			get {
				return this.LineField;
			}
			set {
				this.LineField = value;
			}
		}

		[XmlElement("qtree")]
		public string Qtree {
			get {
				return this.QtreeField;
			}
			set {
				this.QtreeField = value;
			}
		}

		[XmlElement("quota-error")]
		public QuotaError QuotaError {
			get {
				return this.QuotaErrorField;
			}
			set {
				this.QuotaErrorField = value;
			}
		}

		[XmlElement("quota-target")]
		public string QuotaTarget {
			get {
				return this.QuotaTargetField;
			}
			set {
				this.QuotaTargetField = value;
			}
		}

		[XmlElement("quota-type")]
		public string QuotaType {
			get {
				return this.QuotaTypeField;
			}
			set {
				this.QuotaTypeField = value;
			}
		}

		[XmlElement("volume")]
		public string Volume {
			get {
				return this.VolumeField;
			}
			set {
				this.VolumeField = value;
			}
		}
	}
}
namespace GaldaLor.Ontapi.Filer.Priority {
	/// <summary>
	/// Set priority params
	/// </summary>
	[XmlRoot("priority-set")]
	public class PrioritySet : NaApi<PrioritySetResult> {
		
		private System.Nullable<long> IoConcurrencyField;

		/// <summary>
		/// Resource io-concurrency
		/// </summary>
		[XmlElement("io-concurrency")]
		public System.Nullable<long> IoConcurrency {
			get {
				return this.IoConcurrencyField;
			}
			set {
				this.IoConcurrencyField = value;
				// Assigning IoConcurrency, even null, sets the flag that makes io-concurrency
				// appear in the request.
				IoConcurrencySpecified = true;
			}
		}

		/// <summary>
		/// io-concurrency is sent only while this is true; a fresh PrioritySet therefore sends an
		/// empty priority-set element.
		/// </summary>
		[XmlIgnore()]
		public bool IoConcurrencySpecified;
	}
	/// <summary>
	/// Empty result: the reply to priority-set holds no data of its own.
	/// </summary>
	[XmlRoot("results")]
	public class PrioritySetResult : ApiResult {
	}
}
namespace GaldaLor.Ontapi.Filer.Perf {
	/// <summary>
	/// Label info
	/// </summary>
	[XmlRoot("label-info")]
	public class LabelInfo : NaSerializable {
	}
	/// <summary>
	/// Instance data
	/// </summary>
	[XmlRoot("instance-data")]
	public class InstanceData : NaSerializable {
		
		/// <summary>
		/// Each counter-data element inside counters maps to one CounterData entry; null if the
		/// element is missing.
		/// </summary>
		private CounterData[] CountersField;
		
		private string NameField;

		/// <summary>
		/// Counter data
		/// </summary>
		[XmlArray("counters")]
		[XmlArrayItem("counter-data")]
		[Required()]
		public CounterData[] Counters {
			get {
				return this.CountersField;
			}
			set {
				this.CountersField = value;
			}
		}

		/// <summary>
		/// Instance name
		/// </summary>
		[XmlElement("name")]
		[Required()]
		public string Name {
			get {
				return this.NameField;
			}
			set {
				this.NameField = value;
			}
		}
	}
}
namespace GaldaLor.Ontapi.Filer.Nfs {
	/// <summary>
	/// Security rule info
	/// </summary>
	[XmlRoot("security-rule-info")]
	public class SecurityRuleInfo : NaSerializable {
		
		/// <summary>
		/// anon is written out as plain text with no check on its format.
		/// </summary>
		private string AnonField;
		
		private System.Nullable<bool> NosuidField;
		
		/// <summary>
		/// Null arrays are not serialized, so an unset list leaves its read-only, read-write or
		/// root element out of the rule instead of sending an empty one.
		/// </summary>
		private ExportsHostnameInfo[] ReadOnlyField;
		
		private ExportsHostnameInfo[] ReadWriteField;
		
		private ExportsHostnameInfo[] RootField;
		
		/// <summary>
		/// Each sec-flavor-info element inside sec-flavor is one entry; none of the lists in this
		/// rule is required.
		/// </summary>
		private SecFlavorInfo[] SecFlavorField;
		[XmlElement("anon")]
		public string Anon {
			get {
				return this.AnonField;
			}
			set {
				this.AnonField = value;
			}
		}

		/// <summary>
		/// Disable/enable suid/sgid access permission bits from being used from this client
		/// </summary>
		[XmlElement("nosuid")]
		public System.Nullable<bool> Nosuid {
			get {
				return this.NosuidField;
			}
			set {
				this.NosuidField = value;
				// Assigning Nosuid, even null, makes nosuid part of the serialized rule from then
				// on.
				NosuidSpecified = true;
			}
		}

		/// <summary>
		/// When false, nosuid is left out of security-rule-info even if Nosuid holds a value.
		/// </summary>
		[XmlIgnore()]
		public bool NosuidSpecified;

		/// <summary>
		/// client read only list
		/// </summary>
		[XmlArray("read-only")]
		[XmlArrayItem("exports-hostname-info")]
		public ExportsHostnameInfo[] ReadOnly {
			get {
				return this.ReadOnlyField;
			}
			set {
				this.ReadOnlyField = value;
			}
		}

		/// <summary>
		/// client read-write list
		/// </summary>
		[XmlArray("read-write")]
		[XmlArrayItem("exports-hostname-info")]
		public ExportsHostnameInfo[] ReadWrite {
			get {
				return this.ReadWriteField;
			}
			set {
				this.ReadWriteField = value;
			}
		}

		/// <summary>
		/// Client list with root access
		/// </summary>
		[XmlArray("root")]
		[XmlArrayItem("exports-hostname-info")]
		public ExportsHostnameInfo[] Root {
			get {
				return this.RootField;
			}
			set {
				this.RootField = value;
			}
		}

		[XmlArray("sec-flavor")]
		[XmlArrayItem("sec-flavor-info")]
		public SecFlavorInfo[] SecFlavor {
			get {
				return this.SecFlavorField;
			}
			set {
				this.SecFlavorField = value;
			}
		}
	}
	/// <summary>
	/// NFS version 3 stas
	/// </summary>
	[XmlRoot("nfsv3-client-stats-info")]
	public class Nfsv3ClientStatsInfo : NaSerializable {
		
		/// <summary>
		/// Counters are decimals because the Range attribute goes up to about
		/// 1.8446744073709552E+19, near 2^64; that is past long.MaxValue (about 9.22E+18), so a
		/// long could not hold the top of the range.
		/// </summary>
		private System.Nullable<decimal> AccessOpsField;
		
		private System.Nullable<decimal> CommitOpsField;
		
		private System.Nullable<decimal> CreateOpsField;
		
		private System.Nullable<decimal> FsinfoOpsField;
		
		private System.Nullable<decimal> FsstatOpsField;
		
		private System.Nullable<decimal> GetattrOpsField;
		
		private System.Nullable<decimal> LinkOpsField;
		
		private System.Nullable<decimal> LookupOpsField;
		
		private System.Nullable<decimal> MkdirOpsField;
		
		private System.Nullable<decimal> MknodOpsField;
		
		private System.Nullable<decimal> NullOpsField;
		
		private System.Nullable<decimal> PathconfOpsField;
		
		private System.Nullable<decimal> ReadOpsField;
		
		private System.Nullable<decimal> ReaddirOpsField;
		
		private System.Nullable<decimal> ReaddirplusOpsField;
		
		private System.Nullable<decimal> ReadlinkOpsField;
		
		private System.Nullable<decimal> RemoveOpsField;
		
		private System.Nullable<decimal> RenameOpsField;
		
		private System.Nullable<decimal> RmdirOpsField;
		
		private System.Nullable<decimal> SetattrOpsField;
		
		private System.Nullable<decimal> SymlinkOpsField;
		
		private System.Nullable<decimal> WriteOpsField;

		/// <summary>
		/// Number of Access Ops
		/// </summary>
		[XmlElement("access-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> AccessOps {
			get {
				return this.AccessOpsField;
			}
			set {
				this.AccessOpsField = value;
			}
		}

		/// <summary>
		/// Number of commit Ops
		/// </summary>
		[XmlElement("commit-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> CommitOps {
			get {
				return this.CommitOpsField;
			}
			set {
				this.CommitOpsField = value;
			}
		}

		/// <summary>
		/// Number of Create Ops
		/// </summary>
		[XmlElement("create-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> CreateOps {
			get {
				return this.CreateOpsField;
			}
			set {
				this.CreateOpsField = value;
			}
		}

		/// <summary>
		/// Number of Fsinfo Ops
		/// </summary>
		[XmlElement("fsinfo-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> FsinfoOps {
			get {
				return this.FsinfoOpsField;
			}
			set {
				this.FsinfoOpsField = value;
			}
		}

		/// <summary>
		/// Number of FSStat Ops
		/// </summary>
		[XmlElement("fsstat-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> FsstatOps {
			get {
				return this.FsstatOpsField;
			}
			set {
				this.FsstatOpsField = value;
			}
		}

		/// <summary>
		/// Number of Getattr Ops
		/// </summary>
		[Required()]
		[XmlElement("getattr-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> GetattrOps {
			get {
				return this.GetattrOpsField;
			}
			set {
				this.GetattrOpsField = value;
			}
		}

		/// <summary>
		/// Number of Link Ops
		/// </summary>
		[XmlElement("link-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> LinkOps {
			get {
				return this.LinkOpsField;
			}
			set {
				this.LinkOpsField = value;
			}
		}

		/// <summary>
		/// Number of Lookup Ops
		/// </summary>
		[Required()]
		[XmlElement("lookup-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> LookupOps {
			get {
				return this.LookupOpsField;
			}
			set {
				this.LookupOpsField = value;
			}
		}

		/// <summary>
		/// Number of Mkdir Ops
		/// </summary>
		[XmlElement("mkdir-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> MkdirOps {
			get {
				return this.MkdirOpsField;
			}
			set {
				this.MkdirOpsField = value;
			}
		}

		/// <summary>
		/// Number of Mknod Ops
		/// </summary>
		[XmlElement("mknod-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> MknodOps {
			get {
				return this.MknodOpsField;
			}
			set {
				this.MknodOpsField = value;
			}
		}

		/// <summary>
		/// Number of Null Ops
		/// </summary>
		[XmlElement("null-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> NullOps {
			get {
				return this.NullOpsField;
			}
			set {
				this.NullOpsField = value;
			}
		}

		/// <summary>
		/// Number of Pathconf Ops
		/// </summary>
		[Required()]
		[XmlElement("pathconf-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> PathconfOps {
			get {
				return this.PathconfOpsField;
			}
			set {
				this.PathconfOpsField = value;
			}
		}

		/// <summary>
		/// Number of Read Ops
		/// </summary>
		[XmlElement("read-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> ReadOps {
			get {
				return this.ReadOpsField;
			}
			set {
				this.ReadOpsField = value;
			}
		}

		/// <summary>
		/// Number of Readdir Ops
		/// </summary>
		[XmlElement("readdir-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> ReaddirOps {
			get {
				return this.ReaddirOpsField;
			}
			set {
				this.ReaddirOpsField = value;
			}
		}

		/// <summary>
		/// Number of Readdirplus Ops
		/// </summary>
		[XmlElement("readdirplus-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> ReaddirplusOps {
			get {
				return this.ReaddirplusOpsField;
			}
			set {
				this.ReaddirplusOpsField = value;
			}
		}

		/// <summary>
		/// Number of Readlinks Ops
		/// </summary>
		[XmlElement("readlink-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> ReadlinkOps {
			get {
				return this.ReadlinkOpsField;
			}
			set {
				this.ReadlinkOpsField = value;
			}
		}

		/// <summary>
		/// Number of Remove Ops
		/// </summary>
		[XmlElement("remove-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> RemoveOps {
			get {
				return this.RemoveOpsField;
			}
			set {
				this.RemoveOpsField = value;
			}
		}

		/// <summary>
		/// Number of Rename Ops
		/// </summary>
		[Required()]
		[XmlElement("rename-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> RenameOps {
			get {
				return this.RenameOpsField;
			}
			set {
				this.RenameOpsField = value;
			}
		}

		/// <summary>
		/// Number of Rmdir Ops
		/// </summary>
		[Required()]
		[XmlElement("rmdir-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> RmdirOps {
			get {
				return this.RmdirOpsField;
			}
			set {
				this.RmdirOpsField = value;
			}
		}

		/// <summary>
		/// Number of Setattr Ops
		/// </summary>
		[Required()]
		[XmlElement("setattr-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> SetattrOps {
			get {
				return this.SetattrOpsField;
			}
			set {
				this.SetattrOpsField = value;
			}
		}

		/// <summary>
		/// Number of  Symlink Ops
		/// </summary>
		[XmlElement("symlink-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> SymlinkOps {
			get {
				return this.SymlinkOpsField;
			}
			set {
				this.SymlinkOpsField = value;
			}
		}

		/// <summary>
		/// Number Write Ops
		/// </summary>
		[XmlElement("write-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> WriteOps {
			get {
				return this.WriteOpsField;
			}
			set {
				this.WriteOpsField = value;
			}
		}
	}
	/// <summary>
	/// NFS version 2 calls
	/// </summary>
	[XmlRoot("nfsv2-client-stats-info")]
	public class Nfsv2ClientStatsInfo : NaSerializable {
		
		/// <summary>
		/// Decimal for the same reason as the version 3 counters: the allowed range goes up to
		/// about 2^64, which a long cannot hold.
		/// </summary>
		private System.Nullable<decimal> CreateOpsField;
		
		private System.Nullable<decimal> GetattrOpsField;
		
		private System.Nullable<decimal> LinkOpsField;
		
		private System.Nullable<decimal> LookupOpsField;
		
		private System.Nullable<decimal> MkdirOpsField;
		
		private System.Nullable<decimal> NullOpsField;
		
		private System.Nullable<decimal> ReadOpsField;
		
		private System.Nullable<decimal> ReaddirOpsField;
		
		private System.Nullable<decimal> ReadlinkOpsField;
		
		private System.Nullable<decimal> RemoveOpsField;
		
		private System.Nullable<decimal> RenameOpsField;
		
		private System.Nullable<decimal> RmdirOpsField;
		
		private System.Nullable<decimal> RootOpsField;
		
		private System.Nullable<decimal> SetattrOpsField;
		
		private System.Nullable<decimal> StatfsOpsField;
		
		private System.Nullable<decimal> SymlinkOpsField;
		
		private System.Nullable<decimal> WrcacheOpsField;
		
		private System.Nullable<decimal> WriteOpsField;

		/// <summary>
		/// Number of Create Ops
		/// </summary>
		[Required()]
		[XmlElement("create-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> CreateOps {
			get {
				return this.CreateOpsField;
			}
			set {
				this.CreateOpsField = value;
			}
		}

		/// <summary>
		/// Number of Getattr Ops
		/// </summary>
		[Required()]
		[XmlElement("getattr-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> GetattrOps {
			get {
				return this.GetattrOpsField;
			}
			set {
				this.GetattrOpsField = value;
			}
		}

		/// <summary>
		/// Number of Link Ops
		/// </summary>
		[XmlElement("link-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> LinkOps {
			get {
				return this.LinkOpsField;
			}
			set {
				this.LinkOpsField = value;
			}
		}

		/// <summary>
		/// Number of Lookup Ops
		/// </summary>
		[XmlElement("lookup-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> LookupOps {
			get {
				return this.LookupOpsField;
			}
			set {
				this.LookupOpsField = value;
			}
		}

		/// <summary>
		/// Number of Mkdir Ops
		/// </summary>
		[Required()]
		[XmlElement("mkdir-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> MkdirOps {
			get {
				return this.MkdirOpsField;
			}
			set {
				this.MkdirOpsField = value;
			}
		}

		/// <summary>
		/// Number of Null Ops
		/// </summary>
		[XmlElement("null-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> NullOps {
			get {
				return this.NullOpsField;
			}
			set {
				this.NullOpsField = value;
			}
		}

		/// <summary>
		/// Number of Read Ops
		/// </summary>
		[Required()]
		[XmlElement("read-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> ReadOps {
			get {
				return this.ReadOpsField;
			}
			set {
				this.ReadOpsField = value;
			}
		}

		/// <summary>
		/// Number of Readdir Ops
		/// </summary>
		[XmlElement("readdir-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> ReaddirOps {
			get {
				return this.ReaddirOpsField;
			}
			set {
				this.ReaddirOpsField = value;
			}
		}

		/// <summary>
		/// Number of Readlink Ops
		/// </summary>
		[XmlElement("readlink-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> ReadlinkOps {
			get {
				return this.ReadlinkOpsField;
			}
			set {
				this.ReadlinkOpsField = value;
			}
		}

		/// <summary>
		/// Number of Remove Ops
		/// </summary>
		[XmlElement("remove-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> RemoveOps {
			get {
				return this.RemoveOpsField;
			}
			set {
				this.RemoveOpsField = value;
			}
		}

		/// <summary>
		/// Number of Rename Ops
		/// </summary>
		[Required()]
		[XmlElement("rename-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> RenameOps {
			get {
				return this.RenameOpsField;
			}
			set {
				this.RenameOpsField = value;
			}
		}

		/// <summary>
		/// Number of Rmdir Ops
		/// </summary>
		[Required()]
		[XmlElement("rmdir-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> RmdirOps {
			get {
				return this.RmdirOpsField;
			}
			set {
				this.RmdirOpsField = value;
			}
		}

		/// <summary>
		/// Number of Root ops
		/// </summary>
		[Required()]
		[XmlElement("root-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> RootOps {
			get {
				return this.RootOpsField;
			}
			set {
				this.RootOpsField = value;
			}
		}

		/// <summary>
		/// Number of Setattr Ops
		/// </summary>
		[Required()]
		[XmlElement("setattr-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> SetattrOps {
			get {
				return this.SetattrOpsField;
			}
			set {
				this.SetattrOpsField = value;
			}
		}

		/// <summary>
		/// Number of Statfs Ops
		/// </summary>
		[XmlElement("statfs-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> StatfsOps {
			get {
				return this.StatfsOpsField;
			}
			set {
				this.StatfsOpsField = value;
			}
		}

		/// <summary>
		/// Number of Symlink Ops
		/// </summary>
		[XmlElement("symlink-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> SymlinkOps {
			get {
				return this.SymlinkOpsField;
			}
			set {
				this.SymlinkOpsField = value;
			}
		}

		/// <summary>
		/// Number of Wrcache Ops
		/// </summary>
		[Required()]
		[XmlElement("wrcache-ops")]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> WrcacheOps {
			get {
				return this.WrcacheOpsField;
			}
			set {
				this.WrcacheOpsField = value;
			}
		}

		/// <summary>
		/// Number of Write Ops
		/// </summary>
		[XmlElement("write-ops")]
		[Required()]
		[Range(0, 1.8446744073709552E+19)]
		public System.Nullable<decimal> WriteOps {
			get {
				return this.WriteOpsField;
			}
			set {
				this.WriteOpsField = value;
			}
		}
	}
}
