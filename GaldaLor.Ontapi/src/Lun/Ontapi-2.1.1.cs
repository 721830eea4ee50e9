/*
 * Defines request and reply classes that XmlSerializer writes to and reads from XML elements,
 * grouped into one namespace per area. Each request derives from NaApi<TResult>, and its type
 * argument pairs it with the result class its reply is read into. Each result derives from
 * ApiResult and is rooted at an element named results. Nested records derive from NaSerializable.
 * Every getter returns its private backing field and every setter stores into it, so the element
 * names in the attributes carry the whole mapping. Optional value-type members add a public bool
 * named after the member plus Specified, which XmlSerializer checks to decide whether to write the
 * element.
 */
namespace GaldaLor.Ontapi.Filer.Lun {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class LunStatsListInfoResult : ApiResult {
        
        /// <summary>
        /// Holds the items found under the lun-stats wrapper. It stays null when the reply has no
        /// lun-stats element at all, and becomes an empty array when the wrapper is present with no
        /// lun-stats-info children.
        /// </summary>
        private LunStatsInfo[] LunStatsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("lun-stats")]
        [System.Xml.Serialization.XmlArrayItemAttribute("lun-stats-info")]
        [GaldaLor.Ontapi.Validate.Required]
        public LunStatsInfo[] LunStats {
            // Returns the stored array by reference, so an edit to one of its elements shows up in
            // every later read of this result.
            get {
                return this.LunStatsField;
            }
            set {
                this.LunStatsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("lun-create-from-snapshot")]
    public class LunCreateFromSnapshot : NaApi<LunCreateFromSnapshotResult> {
        
        /// <summary>
        /// Written as the path element. A null string is left out of the output by XmlSerializer
        /// rather than written as an empty element.
        /// </summary>
        private string PathField;
        
        /// <summary>
        /// Kept apart from Path: this names the LUN inside the snapshot, while Path names the one
        /// being created. Both must be filled before the request is useful.
        /// </summary>
        private string SnapshotLunPathField;
        
        /// <summary>
        /// Holds the tri-state value only. Whether the space-reservation-enabled element is written
        /// is decided by SpaceReservationEnabledSpecified, not by this field being null.
        /// </summary>
        private bool? SpaceReservationEnabledField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpaceReservationEnabledSpecified;
        
        /// <summary>
        /// A string member, so it needs no Specified flag: leaving it null alone keeps the type
        /// element out of the request.
        /// </summary>
        private string TypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Path {
            // Returns the raw string with no trimming or checks; any validation is left to the
            // Required attribute's consumer.
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("snapshot-lun-path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string SnapshotLunPath {
            // Read back exactly as assigned, so a caller can inspect the request before it is
            // sent.
            get {
                return this.SnapshotLunPathField;
            }
            set {
                this.SnapshotLunPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("space-reservation-enabled")]
        public bool? SpaceReservationEnabled {
            // Returns null when the property was never set, even though the flag then also reads
            // false.
            get {
                return this.SpaceReservationEnabledField;
            }
            set {
                this.SpaceReservationEnabledField = value;
                // Raised on every assignment, including an assignment of null, and the setter
                // never clears it. For example, SpaceReservationEnabled = false writes the element
                // with value false, and never touching the property omits it. To drop the element
                // after a set, SpaceReservationEnabledSpecified must be set back to false
                // afterwards.
                this.SpaceReservationEnabledSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("type")]
        public string Type {
            // Type has no Required attribute, so a request with only Path and SnapshotLunPath set
            // is complete by this class's own markings.
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class LunCreateFromSnapshotResult : ApiResult {
        
        /// <summary>
        /// Stays null when the reply carries no actual-size element, so a missing size can be told
        /// apart from a size of 0.
        /// </summary>
        private long? ActualSizeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("actual-size")]
        [GaldaLor.Ontapi.Validate.Required]
        public long? ActualSize {
            get {
                // The getter passes the nullable through unchanged; callers must check HasValue
                // before reading the number.
                return this.ActualSizeField;
            }
            set {
                this.ActualSizeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("lun-config-check-info")]
    public class LunConfigCheckInfo : NaApi<LunConfigCheckInfoResult> {
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class LunConfigCheckInfoResult : ApiResult {
        
        /// <summary>
        /// None of the five arrays in this result is marked Required, unlike LunStats above, so any
        /// of them may come back null. Treat null and empty the same when checking whether a
        /// category reported anything.
        /// </summary>
        private AluaSettingMismatchInitiatorGroup[] AluaSettingMismatchInfoField;
        
        /// <summary>
        /// Maps the fcp-down-hbas wrapper, with one FcpDownHbaInfo per fcp-down-hba-info child,
        /// kept in document order.
        /// </summary>
        private FcpDownHbaInfo[] FcpDownHbasField;
        
        /// <summary>
        /// Filled from invalid-vsa-settings; an absent wrapper leaves it null rather than empty.
        /// </summary>
        private InvalidVsaSettingInfo[] InvalidVsaSettingsField;
        
        /// <summary>
        /// Filled from mixed-ostype-initiators, one MixedOstypeInitiatorInfo per child element.
        /// </summary>
        private MixedOstypeInitiatorInfo[] MixedOstypeInitiatorsField;
        
        /// <summary>
        /// Filled from mixed-vsa-initiators; like the other four arrays it is independent, so one
        /// category being empty says nothing about the others.
        /// </summary>
        private MixedVsaInitiatorInfo[] MixedVsaInitiatorsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("alua-setting-mismatch-info")]
        [System.Xml.Serialization.XmlArrayItemAttribute("alua-setting-mismatch-initiator-group")]
        public AluaSettingMismatchInitiatorGroup[] AluaSettingMismatchInfo {
            get {
                // Returns the same array instance that XmlSerializer assigned while reading the
                // reply.
                return this.AluaSettingMismatchInfoField;
            }
            set {
                this.AluaSettingMismatchInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("fcp-down-hbas")]
        [System.Xml.Serialization.XmlArrayItemAttribute("fcp-down-hba-info")]
        public FcpDownHbaInfo[] FcpDownHbas {
            get {
                // No copy is made here, so sorting or replacing elements changes what later
                // readers see.
                return this.FcpDownHbasField;
            }
            set {
                this.FcpDownHbasField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("invalid-vsa-settings")]
        [System.Xml.Serialization.XmlArrayItemAttribute("invalid-vsa-setting-info")]
        public InvalidVsaSettingInfo[] InvalidVsaSettings {
            get {
                // May be null when the reply lacked the wrapper element.
                return this.InvalidVsaSettingsField;
            }
            set {
                this.InvalidVsaSettingsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("mixed-ostype-initiators")]
        [System.Xml.Serialization.XmlArrayItemAttribute("mixed-ostype-initiator-info")]
        public MixedOstypeInitiatorInfo[] MixedOstypeInitiators {
            get {
                // May be null when the reply lacked the wrapper element; an empty array means the
                // wrapper was present but had no items.
                return this.MixedOstypeInitiatorsField;
            }
            set {
                this.MixedOstypeInitiatorsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("mixed-vsa-initiators")]
        [System.Xml.Serialization.XmlArrayItemAttribute("mixed-vsa-initiator-info")]
        public MixedVsaInitiatorInfo[] MixedVsaInitiators {
            get {
                // Last of the five arrays; same null-versus-empty rule as the others.
                return this.MixedVsaInitiatorsField;
            }
            set {
                this.MixedVsaInitiatorsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("conflicting-initiator-info")]
    public class ConflictingInitiatorInfo : NaSerializable {
        
        /// <summary>
        /// This record derives from NaSerializable rather than ApiResult and has no request type
        /// paired with it. All three of its strings are marked Required.
        /// </summary>
        private string InitiatorLocalOsTypeField;
        
        /// <summary>
        /// Rooted at initiator-name inside conflicting-initiator-info; the value is stored exactly
        /// as read.
        /// </summary>
        private string InitiatorNameField;
        
        /// <summary>
        /// Read independently of InitiatorLocalOsType; nothing here compares the two values.
        /// </summary>
        private string InitiatorPartnerOsTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("initiator-local-os-type")]
        [GaldaLor.Ontapi.Validate.Required]
        public string InitiatorLocalOsType {
            get {
                // Returns null if the element was absent, despite the Required marking, because
                // XmlSerializer does not enforce it.
                return this.InitiatorLocalOsTypeField;
            }
            set {
                this.InitiatorLocalOsTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("initiator-name")]
        [GaldaLor.Ontapi.Validate.Required]
        public string InitiatorName {
            get {
                return this.InitiatorNameField;
            }
            set {
                this.InitiatorNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("initiator-partner-os-type")]
        [GaldaLor.Ontapi.Validate.Required]
        public string InitiatorPartnerOsType {
            get {
                return this.InitiatorPartnerOsTypeField;
            }
            set {
                this.InitiatorPartnerOsTypeField = value;
            }
        }
    }
}

namespace GaldaLor.Ontapi.Filer.Lock {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("nfsv4-lock")]
    public class Nfsv4Lock : NaSerializable {
        
        /// <summary>
        /// Each value-type member of this record (length, offset, fileid, fsid, exclusivity, pid
        /// and state index) is paired with a Specified flag. Any subset of them can therefore be
        /// written. The string and IpAddress members rely on null instead.
        /// </summary>
        private long? BytelockLengthField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BytelockLengthSpecified;
        
        /// <summary>
        /// For example, setting BytelockOffset = 4096 and BytelockLength = 1024 writes both
        /// elements. If only Fileid is set, the other six value flags stay false and those elements
        /// are omitted.
        /// </summary>
        private long? BytelockOffsetField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BytelockOffsetSpecified;
        
        /// <summary>
        /// Part of the same flag scheme; assigning Fileid raises FileidSpecified.
        /// </summary>
        private long? FileidField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FileidSpecified;
        
        /// <summary>
        /// Fsid follows the same pattern: the setter raises FsidSpecified.
        /// </summary>
        private long? FsidField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FsidSpecified;
        
        /// <summary>
        /// Typed with IpAddress from the Vfiler namespace, so the inner layout of host-ip is
        /// defined by that class, not here.
        /// </summary>
        private GaldaLor.Ontapi.Filer.Vfiler.IpAddress HostIpField;
        
        /// <summary>
        /// A bool? with its own flag, so false and absent stay distinct when the record is written.
        /// </summary>
        private bool? IsBytelockExclusiveField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsBytelockExclusiveSpecified;
        
        /// <summary>
        /// Plain string; null means the lock-error element is omitted on write and was absent on
        /// read.
        /// </summary>
        private string LockErrorField;
        
        private string ModeField;
        
        private string OwnerField;
        
        private string PathField;
        
        /// <summary>
        /// Pid has its own Specified flag, like the other numeric members.
        /// </summary>
        private long? PidField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PidSpecified;
        
        /// <summary>
        /// State is the only member of this record marked Required.
        /// </summary>
        private string StateField;
        
        /// <summary>
        /// StateIndexTable is the last of the seven flagged value members.
        /// </summary>
        private long? StateIndexTableField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StateIndexTableSpecified;
        
        /// <summary>
        /// Type is optional and, as a string, needs no flag.
        /// </summary>
        private string TypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bytelock-length")]
        public long? BytelockLength {
            get {
                return this.BytelockLengthField;
            }
            set {
                this.BytelockLengthField = value;
                // Raised even when null is assigned, and only cleared by writing false to
                // BytelockLengthSpecified directly.
                this.BytelockLengthSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("bytelock-offset")]
        public long? BytelockOffset {
            get {
                return this.BytelockOffsetField;
            }
            set {
                this.BytelockOffsetField = value;
                // Raised on every set, including null; the setter never clears it.
                this.BytelockOffsetSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fileid")]
        public long? Fileid {
            get {
                return this.FileidField;
            }
            set {
                this.FileidField = value;
                // Setting Fileid to null still raises the flag; clear FileidSpecified afterwards
                // to omit the element.
                this.FileidSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fsid")]
        public long? Fsid {
            get {
                return this.FsidField;
            }
            set {
                this.FsidField = value;
                // Because the setter is also used while reading, a flag left false after
                // deserialization means fsid was absent from the input.
                this.FsidSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("host-ip")]
        public GaldaLor.Ontapi.Filer.Vfiler.IpAddress HostIp {
            get {
                return this.HostIpField;
            }
            set {
                // No flag: a null HostIp simply leaves host-ip out.
                this.HostIpField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("is-bytelock-exclusive")]
        public bool? IsBytelockExclusive {
            get {
                return this.IsBytelockExclusiveField;
            }
            set {
                this.IsBytelockExclusiveField = value;
                // Raised on every set; a false value is still written once the flag is true.
                this.IsBytelockExclusiveSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("lock-error")]
        public string LockError {
            get {
                return this.LockErrorField;
            }
            set {
                this.LockErrorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("mode")]
        public string Mode {
            get {
                return this.ModeField;
            }
            set {
                this.ModeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("owner")]
        public string Owner {
            get {
                return this.OwnerField;
            }
            set {
                this.OwnerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("path")]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("pid")]
        public long? Pid {
            get {
                return this.PidField;
            }
            set {
                this.PidField = value;
                // Same rule as the other flagged members: any assignment marks the pid element for
                // output.
                this.PidSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("state")]
        [GaldaLor.Ontapi.Validate.Required]
        public string State {
            get {
                return this.StateField;
            }
            set {
                this.StateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("state-index-table")]
        public long? StateIndexTable {
            get {
                return this.StateIndexTableField;
            }
            set {
                this.StateIndexTableField = value;
                // Raised on assignment; the flag and the value are kept separately, so they can
                // disagree if the flag is edited by hand.
                this.StateIndexTableSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("type")]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
}

namespace GaldaLor.Ontapi.Filer.Iscsi {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("iscsi-tpgroup-destroy")]
    public class IscsiTpgroupDestroy : NaApi<IscsiTpgroupDestroyResult> {
        
        /// <summary>
        /// Held as long? so an unset tag stays distinguishable from a tag of 0; it has no Specified
        /// flag.
        /// </summary>
        private long? TpgroupTagField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tpgroup-tag")]
        [GaldaLor.Ontapi.Validate.Required]
        public long? TpgroupTag {
            get {
                // Returns the stored tag unchanged; no range is declared for it.
                return this.TpgroupTagField;
            }
            set {
                this.TpgroupTagField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class IscsiTpgroupDestroyResult : ApiResult {
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("iscsi-target-alias-get-alias")]
    public class IscsiTargetAliasGetAlias : NaApi<IscsiTargetAliasGetAliasResult> {
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class IscsiTargetAliasGetAliasResult : ApiResult {
        
        /// <summary>
        /// AliasName is not marked Required, so a reply without alias-name leaves it null.
        /// IsAliasAssigned is the member carrying the Required attribute.
        /// </summary>
        private string AliasNameField;
        
        /// <summary>
        /// A bool? so a reply that omits is-alias-assigned leaves null, separate from an explicit
        /// false.
        /// </summary>
        private bool? IsAliasAssignedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("alias-name")]
        public string AliasName {
            get {
                return this.AliasNameField;
            }
            set {
                this.AliasNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("is-alias-assigned")]
        [GaldaLor.Ontapi.Validate.Required]
        public bool? IsAliasAssigned {
            get {
                return this.IsAliasAssignedField;
            }
            set {
                this.IsAliasAssignedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("iscsi-adapter-config-down")]
    public class IscsiAdapterConfigDown : NaApi<IscsiAdapterConfigDownResult> {
        
        /// <summary>
        /// Sole member of this request, written as the iscsi-adapter element; a null value writes
        /// an empty request root.
        /// </summary>
        private string IscsiAdapterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("iscsi-adapter")]
        [GaldaLor.Ontapi.Validate.Required]
        public string IscsiAdapter {
            get {
                return this.IscsiAdapterField;
            }
            set {
                this.IscsiAdapterField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class IscsiAdapterConfigDownResult : ApiResult {
        
    }
}

namespace GaldaLor.Ontapi.Filer.File {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("file-list-directory-iter-start")]
    public class FileListDirectoryIterStart : NaApi<FileListDirectoryIterStartResult> {
        
        /// <summary>
        /// The directory path written into the start request; nothing here checks its form.
        /// </summary>
        private string PathField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class FileListDirectoryIterStartResult : ApiResult {
        
        /// <summary>
        /// Count returned alongside Tag; a nullable long so a missing records element reads as null
        /// rather than 0.
        /// </summary>
        private long? RecordsField;
        
        /// <summary>
        /// Returned as an opaque string and not parsed by this class.
        /// </summary>
        private string TagField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("records")]
        [GaldaLor.Ontapi.Validate.Required]
        public long? Records {
            get {
                return this.RecordsField;
            }
            set {
                this.RecordsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Tag {
            get {
                return this.TagField;
            }
            set {
                this.TagField = value;
            }
        }
    }
}

namespace GaldaLor.Ontapi.Filer.Disk {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("disk-list-info")]
    public class DiskListInfo : NaApi<DiskListInfoResult> {
        
        /// <summary>
        /// Disk is the only member and is not Required. Left null, no disk element is written and
        /// the request root is sent empty.
        /// </summary>
        private string DiskField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("disk")]
        public string Disk {
            get {
                return this.DiskField;
            }
            set {
                this.DiskField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class DiskListInfoResult : ApiResult {
        
        /// <summary>
        /// Filled from the disk-details wrapper, one DiskDetailInfo per disk-detail-info child,
        /// kept in document order.
        /// </summary>
        private DiskDetailInfo[] DiskDetailsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("disk-details")]
        [System.Xml.Serialization.XmlArrayItemAttribute("disk-detail-info")]
        [GaldaLor.Ontapi.Validate.Required]
        public DiskDetailInfo[] DiskDetails {
            get {
                return this.DiskDetailsField;
            }
            set {
                this.DiskDetailsField = value;
            }
        }
    }
}

namespace GaldaLor.Ontapi.Filer.Coredump {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("coredump-list-cores-iter-next")]
    public class CoredumpListCoresIterNext : NaApi<CoredumpListCoresIterNextResult> {
        
        /// <summary>
        /// Maximum and Tag are both marked Required. Maximum is a long? with no declared range, so
        /// negative values are not rejected by this class.
        /// </summary>
        private long? MaximumField;
        
        /// <summary>
        /// Copied into the request as-is; the class does not keep or update it between calls.
        /// </summary>
        private string TagField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("maximum")]
        [GaldaLor.Ontapi.Validate.Required]
        public long? Maximum {
            get {
                return this.MaximumField;
            }
            set {
                this.MaximumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("tag")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Tag {
            get {
                return this.TagField;
            }
            set {
                this.TagField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class CoredumpListCoresIterNextResult : ApiResult {
        
        /// <summary>
        /// The details array is read from core-details, one CoreDetailInfo per core-detail-info
        /// child.
        /// </summary>
        private CoreDetailInfo[] CoreDetailsField;
        
        /// <summary>
        /// Delivered together with CoreDetails and Records in the same results element.
        /// </summary>
        private string NextTagField;
        
        /// <summary>
        /// A long? count; null when the reply omits records.
        /// </summary>
        private long? RecordsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("core-details")]
        [System.Xml.Serialization.XmlArrayItemAttribute("core-detail-info")]
        [GaldaLor.Ontapi.Validate.Required]
        public CoreDetailInfo[] CoreDetails {
            get {
                return this.CoreDetailsField;
            }
            set {
                this.CoreDetailsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("next-tag")]
        [GaldaLor.Ontapi.Validate.Required]
        public string NextTag {
            get {
                return this.NextTagField;
            }
            set {
                this.NextTagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("records")]
        [GaldaLor.Ontapi.Validate.Required]
        public long? Records {
            get {
                return this.RecordsField;
            }
            set {
                this.RecordsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("config-detail-info")]
    public class ConfigDetailInfo : NaSerializable {
        
        /// <summary>
        /// This record holds nine int? counters, two bool? flags and one string, all marked
        /// Required, with no Specified flags. Every one of the nine counters also carries the same
        /// Range of 0 to 2147483647.
        /// </summary>
        private int? AsyncBlocksField;
        
        private int? AsyncDisksField;
        
        private string DumptypeField;
        
        private int? NeededBlocksField;
        
        private int? NeededDisksField;
        
        private bool? NoSparesField;
        
        private int? PartialDisksField;
        
        private int? PartialDumpsField;
        
        private bool? SupportsSpraycoreField;
        
        private int? TotalDisksField;
        
        private int? UsedDisksField;
        
        private int? UsedDumpsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("async-blocks")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? AsyncBlocks {
            // The upper bound equals int.MaxValue, so an int? can never exceed it and only
            // negative counts fall outside. For example, -1 is out of range while 2147483647 is
            // in.
            get {
                return this.AsyncBlocksField;
            }
            set {
                this.AsyncBlocksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("async-disks")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? AsyncDisks {
            get {
                return this.AsyncDisksField;
            }
            set {
                this.AsyncDisksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("dumptype")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Dumptype {
            // The only string member of the record; it has no Range.
            get {
                return this.DumptypeField;
            }
            set {
                this.DumptypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("needed-blocks")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? NeededBlocks {
            get {
                return this.NeededBlocksField;
            }
            set {
                this.NeededBlocksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("needed-disks")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? NeededDisks {
            get {
                return this.NeededDisksField;
            }
            set {
                this.NeededDisksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("no-spares")]
        [GaldaLor.Ontapi.Validate.Required]
        public bool? NoSpares {
            // One of the two bool? members; null when no-spares was absent.
            get {
                return this.NoSparesField;
            }
            set {
                this.NoSparesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("partial-disks")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? PartialDisks {
            get {
                return this.PartialDisksField;
            }
            set {
                this.PartialDisksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("partial-dumps")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? PartialDumps {
            get {
                return this.PartialDumpsField;
            }
            set {
                this.PartialDumpsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("supports-spraycore")]
        [GaldaLor.Ontapi.Validate.Required]
        public bool? SupportsSpraycore {
            // One of the two bool? members; null when supports-spraycore was absent.
            get {
                return this.SupportsSpraycoreField;
            }
            set {
                this.SupportsSpraycoreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("total-disks")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? TotalDisks {
            get {
                return this.TotalDisksField;
            }
            set {
                this.TotalDisksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("used-disks")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? UsedDisks {
            get {
                return this.UsedDisksField;
            }
            set {
                this.UsedDisksField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("used-dumps")]
        [GaldaLor.Ontapi.Validate.Range(0L, 2147483647L)]
        [GaldaLor.Ontapi.Validate.Required]
        public int? UsedDumps {
            get {
                return this.UsedDumpsField;
            }
            set {
                this.UsedDumpsField = value;
            }
        }
    }
}

namespace GaldaLor.Ontapi.Filer.Consistency {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("cg-delete")]
    public class CgDelete : NaApi<CgDeleteResult> {
        
        /// <summary>
        /// Snapshot and Volumes are both marked Required.
        /// </summary>
        private string SnapshotField;
        
        /// <summary>
        /// Each VolumeName is written as one volume-name child inside a single volumes element, in
        /// array order. A null array writes no volumes element, while an empty array writes an
        /// empty one.
        /// </summary>
        private VolumeName[] VolumesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("snapshot")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Snapshot {
            get {
                return this.SnapshotField;
            }
            set {
                this.SnapshotField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute("volumes")]
        [System.Xml.Serialization.XmlArrayItemAttribute("volume-name")]
        [GaldaLor.Ontapi.Validate.Required]
        public VolumeName[] Volumes {
            get {
                return this.VolumesField;
            }
            set {
                this.VolumesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class CgDeleteResult : ApiResult {
        
    }
}

namespace GaldaLor.Ontapi.Filer.Cifs {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("cifs-stop")]
    public class CifsStop : NaApi<CifsStopResult> {
        
        /// <summary>
        /// Optional and a string, so leaving it null sends cifs-stop with no children.
        /// </summary>
        private string WorkstationField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("workstation")]
        public string Workstation {
            get {
                return this.WorkstationField;
            }
            set {
                this.WorkstationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class CifsStopResult : ApiResult {
        
    }
}

namespace GaldaLor.Ontapi.Filer.Cf {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("cf-service-disable")]
    public class CfServiceDisable : NaApi<CfServiceDisableResult> {
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class CfServiceDisableResult : ApiResult {
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("cf-giveback")]
    public class CfGiveback : NaApi<CfGivebackResult> {
        
        /// <summary>
        /// Holds the tri-state value; whether force is written depends on ForceSpecified.
        /// </summary>
        private bool? ForceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("force")]
        public bool? Force {
            get {
                return this.ForceField;
            }
            set {
                this.ForceField = value;
                // Any assignment raises ForceSpecified, null included; only a direct write of
                // false clears it.
                this.ForceSpecified = true;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class CfGivebackResult : ApiResult {
        
    }
}

namespace GaldaLor.Ontapi.Filer.Lun73 {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("lun-unset-attribute")]
    public class LunUnsetAttribute : NaApi<LunUnsetAttributeResult> {
        
        /// <summary>
        /// Name and Path are both marked Required and are written as the name and path elements.
        /// </summary>
        private string NameField;
        
        private string PathField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class LunUnsetAttributeResult : ApiResult {
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("lun-snap-usage-lun-info")]
    public class LunSnapUsageLunInfo : NaSerializable {
        
        /// <summary>
        /// Record rooted at lun-snap-usage-lun-info with three Required strings and no flags.
        /// </summary>
        private string BackingStoreField;
        
        private string PathField;
        
        private string SnapshotField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("backing-store")]
        [GaldaLor.Ontapi.Validate.Required]
        public string BackingStore {
            get {
                return this.BackingStoreField;
            }
            set {
                this.BackingStoreField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("snapshot")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Snapshot {
            get {
                return this.SnapshotField;
            }
            set {
                this.SnapshotField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("lun-restore-status")]
    public class LunRestoreStatus : NaApi<LunRestoreStatusResult> {
        
        /// <summary>
        /// Sole member of the request, so the request carries nothing beyond the path.
        /// </summary>
        private string PathField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class LunRestoreStatusResult : ApiResult {
        
        /// <summary>
        /// A bool? so a reply missing is-running reads as null rather than false.
        /// </summary>
        private bool? IsRunningField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("is-running")]
        [GaldaLor.Ontapi.Validate.Required]
        public bool? IsRunning {
            get {
                return this.IsRunningField;
            }
            set {
                this.IsRunningField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("lun-preserve-qtree-nondisruptive-restore")]
    public class LunPreserveQtreeNondisruptiveRestore : NaApi<LunPreserveQtreeNondisruptiveRestoreResult> {
        
        private string QtreePathField;
        
        /// <summary>
        /// Held as decimal because decimal holds every whole value up to the range's top, while
        /// long stops at 2^63 − 1.
        /// </summary>
        private decimal? TransactionIdField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("qtree-path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string QtreePath {
            get {
                return this.QtreePathField;
            }
            set {
                this.QtreePathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("transaction-id")]
        [GaldaLor.Ontapi.Validate.Range(0.0, 1.8446744073709552E+19)]
        [GaldaLor.Ontapi.Validate.Required]
        public decimal? TransactionId {
            // The upper bound is a double literal equal to 2^64, the closest double to
            // ulong.MaxValue. The lower bound of 0.0 rules out negative ids.
            get {
                return this.TransactionIdField;
            }
            set {
                this.TransactionIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class LunPreserveQtreeNondisruptiveRestoreResult : ApiResult {
        
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("lun-destroy")]
    public class LunDestroy : NaApi<LunDestroyResult> {
        
        /// <summary>
        /// Holds the force value; its output is governed by ForceSpecified, as in CfGiveback.
        /// </summary>
        private bool? ForceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForceSpecified;
        
        private string PathField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("force")]
        public bool? Force {
            get {
                return this.ForceField;
            }
            set {
                this.ForceField = value;
                // Raised on every set, null included. For example, Force = false still writes
                // force with value false.
                this.ForceSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("path")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Path {
            get {
                return this.PathField;
            }
            set {
                this.PathField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class LunDestroyResult : ApiResult {
        
    }
}

namespace GaldaLor.Ontapi.Filer.Aggr {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("aggr-split")]
    public class AggrSplit : NaApi<AggrSplitResult> {
        
        /// <summary>
        /// Aggregate and NewAggrName are both marked Required; neither is compared with the other
        /// here.
        /// </summary>
        private string AggregateField;
        
        private string NewAggrNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("aggregate")]
        [GaldaLor.Ontapi.Validate.Required]
        public string Aggregate {
            get {
                return this.AggregateField;
            }
            set {
                this.AggregateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("new-aggr-name")]
        [GaldaLor.Ontapi.Validate.Required]
        public string NewAggrName {
            get {
                return this.NewAggrNameField;
            }
            set {
                this.NewAggrNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class AggrSplitResult : ApiResult {
        
    }
}

namespace GaldaLor.Ontapi.Filer.Volume {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("volume-scrub-suspend")]
    public class VolumeScrubSuspend : NaApi<VolumeScrubSuspendResult> {
        
        /// <summary>
        /// Name is optional and a string, so a null value sends volume-scrub-suspend with no
        /// children.
        /// </summary>
        private string NameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("name")]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("results")]
    public class VolumeScrubSuspendResult : ApiResult {
        
    }
}
