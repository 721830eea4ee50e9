/*
 * Wraps each ONTAPI request the management pack needs in a static method that takes the NaFiler
 * returned by GetFilerConnection. Most methods build a request object, set its fields and pass it
 * to the private Invoke, which throws NaException when there is no reply and ErrnoException when
 * the reply failed. Write methods that take a ref statusMessage go through Apply instead, which
 * catches that exception and returns false. A few list readers turn one specific errno into an
 * empty array, and SystemCli and GetCfStatus call the request directly, so they hand back even a
 * failed reply. The class keeps no state between calls apart from the shared logger.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using log4net;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Aggr;
using GaldaLor.Ontapi.Filer.Cf;
using GaldaLor.Ontapi.Filer.Disk;
using GaldaLor.Ontapi.Filer.Ems;
using GaldaLor.Ontapi.Filer.License;
using GaldaLor.Ontapi.Filer.Qtree;
using GaldaLor.Ontapi.Filer.Quota;
using GaldaLor.Ontapi.Filer.Ses73;
using GaldaLor.Ontapi.Filer.Sis;
using GaldaLor.Ontapi.Filer.Snapmirror;
using GaldaLor.Ontapi.Filer.SystemApi;
using GaldaLor.Ontapi.Filer.Vfiler;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.OM.Server.Utility.Credentials;
using Lun = GaldaLor.Ontapi.Filer.Lun;
using Lun73 = GaldaLor.Ontapi.Filer.Lun73;

namespace GaldaLor.OM.Library.ZAPI
{
    /// <summary>
    /// The calls the management pack makes on a storage controller, over the ONTAPI client (GaldaLor.Ontapi).
    /// A reply that fails throws the errno's ErrnoException (the nested type when there is one);
    /// the Set/Sis calls that take a status message return false with the reason instead.
    /// </summary>
    public class ZAPIUtils
    {
        /// <summary>
        /// One logger, named after the declaring type, shared by every static method. Connection,
        /// version, failure and write-request messages all go to it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>The controller's global health, as system-get-global-status reports it.</summary>
        public enum FilerGlobalStatus
        {
            /// <summary>
            /// GetFilerGlobalStatus maps the reply text onto these values. NOTIFY_UNKNOWN also
            /// covers a missing status and any text the switch does not list.
            /// </summary>
            NOTIFY_OTHER = 1,
            NOTIFY_UNKNOWN = 2,
            NOTIFY_OK = 3,
            NOTIFY_NONCRITICAL = 4,
            NOTIFY_CRITICAL = 5,
            NOTIFY_NONRECOVERABLE = 6
        }

        /// <summary>
        /// The constructor is protected and every member is static, so the class is only used
        /// through its type name or a subclass.
        /// </summary>
        protected ZAPIUtils()
        {
        }

        #region Connection

        /// <summary>
        /// Connects to a controller and checks the connection with system-get-version. Throws
        /// NaAuthException for wrong credentials, NaConnectionSSLException/NaConnectionException
        /// when the controller can't be reached.
        /// </summary>
        public static NaFiler GetFilerConnection(string filerAddress, string userid, string password, bool requireHttps)
        {
            // Whatever Connect throws reaches the caller unchanged. Unlike the FilerCreds
            // overload, this one catches nothing.
            return Connect(new NaFiler(filerAddress, new NetworkCredential(userid, password), requireHttps));
        }

        public static NaFiler GetFilerConnection(IPAddress filerAddress, string userid, string password, bool requireHttps)
        {
            // Same as the string overload, for an address that is already an IPAddress.
            return Connect(new NaFiler(filerAddress, new NetworkCredential(userid, password), requireHttps));
        }

        /// <summary>
        /// Connects with stored credentials; the user is sent as "DOMAIN\user" when a domain is set.
        /// Wrong credentials or a controller that can't be reached give null (the reason is logged),
        /// which every caller checks for.
        /// </summary>
        public static NaFiler GetFilerConnection(string filerAddress, FilerCreds creds)
        {
            // Only NaException is caught. An exception of any other type from the constructor or
            // from Connect still propagates to the caller.
            try
            {
                return Connect(new NaFiler(filerAddress, new NetworkCredential(creds.Userid, creds.Password, creds.Domain), creds.RequireHttps));
            }
            catch (NaException e)
            {
                log.Error("GetFilerConnection: " + filerAddress + ": " + e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Every GetFilerConnection overload funnels through here. The connection counts as good
        /// only if this probe request succeeds.
        /// </summary>
        private static NaFiler Connect(NaFiler filer)
        {
            log.Debug("GetFilerConnection: " + filer.Name);
            // The version reply is discarded. It is sent only because Invoke throws on a missing
            // or failed reply, so a filer that fails the probe is never returned.
            Invoke(new SystemGetVersion(), filer);
            return filer;
        }

        #endregion

        #region System

        public static SystemInfo GetSystemInfo(NaFiler filer)
        {
            // Returns only the SystemInfo part of the reply. IsVolumeSnapMirrorSource reads
            // SystemName from it.
            return Invoke(new SystemGetInfo(), filer).SystemInfo;
        }

        public static SystemGetVendorInfoResult GetSystemVendorInfo(NaFiler filer)
        {
            return Invoke(new SystemGetVendorInfo(), filer);
        }

        public static SystemGetOntapiVersionResult GetSystemOntapiVersion(NaFiler filer)
        {
            return Invoke(new SystemGetOntapiVersion(), filer);
        }

        /// <summary>The release text, e.g. "GaldaLor Release 8.1.2 7-Mode: Thu May 10 12:00:00 PDT 2012".</summary>
        public static string GetSystemVersion(NaFiler filer)
        {
            // Each call sends a fresh system-get-version request. IsVersionOntapi731OrHigher calls
            // this every time it is asked.
            return Invoke(new SystemGetVersion(), filer).Version;
        }

        /// <summary>
        /// The release number of a release text: "GaldaLor Release 8.0.2P2 7-Mode: Fri Jun 29 2012"
        /// gives "8.0.2P2"; a text without the prefix is returned unchanged.
        /// </summary>
        public static string PrettyOntapVersion(string longOntapVersion)
        {
            // Trailing space included, so the substring below starts at the first digit of the
            // release.
            const string prefix = "GaldaLor Release ";
            // A null text passes straight through as null. IsVersionOntapi731OrHigher replaces
            // that null with an empty string before matching.
            if (longOntapVersion == null || !longOntapVersion.StartsWith(prefix))
            {
                return longOntapVersion;
            }
            string version = longOntapVersion.Substring(prefix.Length);
            // The release number ends at the first space or colon. For "GaldaLor Release 8.1"
            // neither is found, end is -1 and the whole rest, "8.1", is returned.
            int end = version.IndexOfAny(new char[] { ' ', ':' });
            // The end > 0 test also keeps the whole rest when it starts with a space or colon,
            // since end would then be 0.
            return end > 0 ? version.Substring(0, end) : version;
        }

        /// <summary>True when the controller runs release 7.3.1 or later (the Lun73 calls).</summary>
        public static bool IsVersionOntapi731OrHigher(NaFiler filer)
        {
            // The pattern is anchored at the start and needs at least major.minor. From "8.0.2P2"
            // it captures 8, 0 and 2, and ignores the "P2".
            Match m = Regex.Match(PrettyOntapVersion(GetSystemVersion(filer)) ?? "", @"^(\d+)\.(\d+)(?:\.(\d+))?");
            // An empty, null or non-numeric release fails the match and is treated as older than
            // 7.3.1.
            if (!m.Success)
            {
                log.Warn("IsVersionOntapi731OrHigher: unknown release of " + filer.Name);
                return false;
            }
            int major = int.Parse(m.Groups[1].Value);
            int minor = int.Parse(m.Groups[2].Value);
            // A missing third part counts as 0, so "7.3" gives micro 0 and the answer false.
            int micro = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
            // Worked cases: 8.0.2 is true because major > 7, and 7.3.1 is true. 7.3 is false
            // because micro 0 < 1, and 7.2.6 is false because minor 2 < 3.
            return major > 7 || (major == 7 && (minor > 3 || (minor == 3 && micro >= 1)));
        }

        public static FilerGlobalStatus GetFilerGlobalStatus(NaFiler filer)
        {
            // Lower-casing makes the match case-insensitive, and a null status becomes "", which
            // falls to the default case. This method sends its own request, separate from the one
            // in GetFilerGlobalStatusMessage.
            switch ((Invoke(new SystemGetGlobalStatus(), filer).GlobalStatus ?? "").ToLowerInvariant())
            {
                case "ok":
                    return FilerGlobalStatus.NOTIFY_OK;
                case "non-critical":
                    return FilerGlobalStatus.NOTIFY_NONCRITICAL;
                case "critical":
                    return FilerGlobalStatus.NOTIFY_CRITICAL;
                case "non-recoverable":
                    return FilerGlobalStatus.NOTIFY_NONRECOVERABLE;
                case "other":
                    return FilerGlobalStatus.NOTIFY_OTHER;
                default:
                    return FilerGlobalStatus.NOTIFY_UNKNOWN;
            }
        }

        public static string GetFilerGlobalStatusMessage(NaFiler filer)
        {
            // Sends a second system-get-global-status request. A status and a message read through
            // the two methods can therefore come from different replies.
            return Invoke(new SystemGetGlobalStatus(), filer).GlobalStatusMessage;
        }

        public static LicenseInfo[] GetLicenseList(NaFiler filer)
        {
            return Invoke(new LicenseListInfo(), filer).Licenses;
        }

        /// <summary>True when the first "a_sis" licence entry is licensed.</summary>
        public static bool IsDedupeLicensed(NaFiler filer)
        {
            // The first entry whose service is "a_sis", compared case-insensitively, decides the
            // answer. Later entries with the same service are not looked at.
            foreach (LicenseInfo licenseInfo in GetLicenseList(filer))
            {
                if ("a_sis".Equals(licenseInfo.Service, StringComparison.InvariantCultureIgnoreCase))
                {
                    // A null IsLicensed counts as not licensed.
                    return licenseInfo.IsLicensed != null && licenseInfo.IsLicensed.Value;
                }
            }
            return false;
        }

        /// <summary>Runs a console command; the reply is returned even when it failed (callers read Errno).</summary>
        public static SystemCliResult SystemCli(NaFiler filer, params string[] args)
        {
            // Calls the request's own Invoke rather than the private helper. That is why a failed
            // or missing reply comes back to the caller instead of being thrown.
            SystemCli cli = new SystemCli();
            cli.Args = args;
            return cli.Invoke(filer);
        }

        public static void EmsAutosupportLog(NaFiler filer, string appVersion, bool autoSupport, string category,
            string computerName, string eventDescription, int eventId, string eventSource, int logLevel)
        {
            EmsAutosupportLog ems = new EmsAutosupportLog();
            ems.AppVersion = appVersion;
            ems.AutoSupport = autoSupport;
            ems.Category = category;
            ems.ComputerName = computerName;
            ems.EventDescription = eventDescription;
            ems.EventId = eventId;
            ems.EventSource = eventSource;
            ems.LogLevel = logLevel;
            // Goes through the helper, so a failed log request throws ErrnoException to the
            // caller.
            Invoke(ems, filer);
        }

        #endregion

        #region Cluster failover

        /// <summary>The cluster failover status; a failed reply is returned (callers read Errno).</summary>
        public static CfStatusResult GetCfStatus(NaFiler filer)
        {
            // Bypasses the private Invoke, so no exception is thrown for a failed reply.
            return new CfStatus().Invoke(filer);
        }

        /// <summary>Takes over the partner's service, forced when asked even though the partner seems up.</summary>
        public static bool CfForceTakeover(NaFiler filer, bool force, out string detailedError)
        {
            // Assigned first because the out parameter must be set on every path. It stays null
            // when the takeover succeeds.
            detailedError = null;
            try
            {
                CfTakeover takeover = new CfTakeover();
                takeover.Force = force;
                Invoke(takeover, filer);
                log.Info("CfForceTakeover done on " + filer.Name);
                return true;
            }
            catch (Exception ex)
            {
                detailedError = ex.Message;
                log.Error("CfForceTakeover failed on " + filer.Name, ex);
                return false;
            }
        }

        #endregion

        #region Aggregates and volumes

        public static AggrInfo[] GetAggregateList(NaFiler filer)
        {
            // Passes a null aggregate name, so the request is sent with Aggregate left unset.
            return GetAggregateList(filer, null);
        }

        public static AggrInfo[] GetAggregateList(NaFiler filer, string aggregate)
        {
            AggrListInfo request = new AggrListInfo();
            request.Aggregate = aggregate;
            return Invoke(request, filer).Aggregates;
        }

        public static AggrOptionInfo[] GetAggregateOptionsList(NaFiler filer, AggrInfo aggregate)
        {
            AggrOptionsListInfo request = new AggrOptionsListInfo();
            // Only the name is sent, so the caller must pass a non-null AggrInfo.
            request.Aggregate = aggregate.Name;
            return Invoke(request, filer).Options;
        }

        public static VolumeInfo[] GetVolumeList(NaFiler filer)
        {
            // Passes a null volume name, so the request is sent with Volume left unset.
            return GetVolumeList(filer, null);
        }

        public static VolumeInfo[] GetVolumeList(NaFiler filer, string volume)
        {
            VolumeListInfo request = new VolumeListInfo();
            request.Volume = volume;
            // Only the errno that GetErrno gives for "EVOLUMEDOESNOTEXIST" is turned into an empty
            // array. Every other failure still throws.
            try
            {
                return Invoke(request, filer).Volumes;
            }
            catch (ErrnoException ex) when (ex.Errno == ErrnoException.GetErrno("EVOLUMEDOESNOTEXIST"))
            {
                // A volume the controller doesn't have lists as none; the callers check the count.
                return new VolumeInfo[0];
            }
        }

        public static string GetRootVolumeName(NaFiler filer)
        {
            return Invoke(new VolumeGetRootName(), filer).Volume;
        }

        public static VolumeOptionInfo[] GetVolumeOptions(NaFiler filer, string volume)
        {
            VolumeOptionsListInfo request = new VolumeOptionsListInfo();
            request.Name = volume;
            return Invoke(request, filer).Options;
        }

        public static void SetVolumeOption(NaFiler filer, string volume, string optionName, string optionValue)
        {
            // Logged before the request is sent, so the line appears even when the change fails
            // and Invoke throws.
            log.Info(String.Format("SetVolumeOption {0}:{1} {2}={3}", filer.Name, volume, optionName, optionValue));
            VolumeSetOption request = new VolumeSetOption();
            request.Volume = volume;
            request.OptionName = optionName;
            request.OptionValue = optionValue;
            Invoke(request, filer);
        }

        public static VolumeAutosizeGetResult GetVolumeAutosizeInfo(NaFiler filer, string volume)
        {
            VolumeAutosizeGet request = new VolumeAutosizeGet();
            request.Volume = volume;
            return Invoke(request, filer);
        }

        /// <summary>Turns autosize on or off; a null maximum or increment leaves that setting as it is.</summary>
        public static bool SetVolumeAutosizeInfo(NaFiler filer, string volume, bool enabled, string maximumSize,
            string incrementSize, ref string statusMessage)
        {
            VolumeAutosizeSet request = new VolumeAutosizeSet();
            request.Volume = volume;
            request.IsEnabled = enabled;
            request.MaximumSize = maximumSize;
            request.IncrementSize = incrementSize;
            // Apply sets statusMessage only on failure. After a success the caller's value is left
            // as it was.
            return Apply(request, filer, "SetVolumeAutosizeInfo " + volume, ref statusMessage);
        }

        public static VolumeSizeResult GetVolumeSize(NaFiler filer, string volume)
        {
            // The same request type as SetVolumeSize. With NewSize left unset it only reads the
            // size.
            VolumeSize request = new VolumeSize();
            request.Volume = volume;
            return Invoke(request, filer);
        }

        /// <summary>Sets the size of a volume: "+Nk" grows it, "-Nk" shrinks it, "Nk" sets it.</summary>
        public static VolumeSizeResult SetVolumeSize(NaFiler filer, string volume, string newSize)
        {
            // Logged before sending. A rejected size string surfaces as an ErrnoException from
            // Invoke.
            log.Info(String.Format("SetVolumeSize {0}:{1} {2}", filer.Name, volume, newSize));
            VolumeSize request = new VolumeSize();
            request.Volume = volume;
            request.NewSize = newSize;
            return Invoke(request, filer);
        }

        public static bool SetVolumeOnline(NaFiler filer, string volume, ref string statusMessage)
        {
            VolumeOnline request = new VolumeOnline();
            request.Name = volume;
            return Apply(request, filer, "SetVolumeOnline " + volume, ref statusMessage);
        }

        /// <summary>True when deduplication is enabled in the volume's sis record.</summary>
        public static bool IsDedupeEnabled(VolumeInfo volume)
        {
            // A volume without a sis record counts as not deduplicated.
            Sis volumeSis = volume.Sis;
            if (volumeSis == null)
            {
                return false;
            }
            // The nested SisInfo state wins when present; otherwise the record's own State is
            // used. A null state compares unequal to "enabled" and gives false.
            string state = volumeSis.SisInfo != null ? volumeSis.SisInfo.State : volumeSis.State;
            return "enabled".Equals(state, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool SisEnable(NaFiler filer, string volume, ref string statusMessage)
        {
            SisEnable request = new SisEnable();
            // The sis requests take a path, so a bare volume name is expanded by SisPath.
            request.Path = SisPath(volume);
            return Apply(request, filer, "SisEnable " + volume, ref statusMessage);
        }

        public static bool SisDisable(NaFiler filer, string volume, ref string statusMessage)
        {
            SisDisable request = new SisDisable();
            request.Path = SisPath(volume);
            return Apply(request, filer, "SisDisable " + volume, ref statusMessage);
        }

        /// <summary>Starts deduplication; scanAll also deduplicates the data already on the volume.</summary>
        public static bool SisStart(NaFiler filer, string volume, bool scanAll, ref string statusMessage)
        {
            SisStart request = new SisStart();
            request.Path = SisPath(volume);
            request.ScanAll = scanAll;
            return Apply(request, filer, "SisStart " + volume, ref statusMessage);
        }

        public static bool SisStop(NaFiler filer, string volume, ref string statusMessage)
        {
            SisStop request = new SisStop();
            request.Path = SisPath(volume);
            return Apply(request, filer, "SisStop " + volume, ref statusMessage);
        }

        private static string SisPath(string volume)
        {
            // "vol1" becomes "/vol/vol1", while "/vol/vol1" and "/vol/vol1/q1" pass unchanged. A
            // null volume throws NullReferenceException.
            return volume.StartsWith("/vol/") ? volume : "/vol/" + volume;
        }

        public static QtreeInfo[] GetQTreeList(NaFiler filer, VolumeInfo volume)
        {
            QtreeList request = new QtreeList();
            // Only the volume's name is sent, so volume must not be null.
            request.Volume = volume.Name;
            return Invoke(request, filer).Qtrees;
        }

        public static List<QuotaInfo> GetQuotaList(NaFiler filer)
        {
            // Copies the quota array into a new List, so callers can change the list without
            // touching the reply.
            return new List<QuotaInfo>(Invoke(new QuotaReport(), filer).Quotas);
        }

        #endregion

        #region LUNs

        public static Lun.LunInfo[] GetLUNList(NaFiler filer)
        {
            // Passes a null path, so the request is sent with Path left unset.
            return GetLUNList(filer, null);
        }

        public static Lun.LunInfo[] GetLUNList(NaFiler filer, string path)
        {
            Lun.LunListInfo request = new Lun.LunListInfo();
            request.Path = path;
            // Only the nested EVDISK_ERROR_NO_SUCH_VDISK type is caught here. Other errnos still
            // throw.
            try
            {
                return Invoke(request, filer).Luns;
            }
            catch (ErrnoException.EVDISK_ERROR_NO_SUCH_VDISK)
            {
                // A LUN the controller doesn't have lists as none; the callers check the count.
                return new Lun.LunInfo[0];
            }
        }

        public static Lun73.LunInfo[] GetLUNList73(NaFiler filer)
        {
            return GetLUNList73(filer, null);
        }

        public static Lun73.LunInfo[] GetLUNList73(NaFiler filer, string path)
        {
            Lun73.LunListInfo request = new Lun73.LunListInfo();
            request.Path = path;
            try
            {
                // Same as GetLUNList, but with the Lun73 request and result types that
                // IsVersionOntapi731OrHigher points callers to.
                return Invoke(request, filer).Luns;
            }
            catch (ErrnoException.EVDISK_ERROR_NO_SUCH_VDISK)
            {
                // A LUN the controller doesn't have lists as none here too.
                return new Lun73.LunInfo[0];
            }
        }

        public static string GetLUNSerialNumber(NaFiler filer, Lun.LunInfo lun)
        {
            // Reads the already-listed LUN and sends no request.
            return lun.SerialNumber;
        }

        public static bool GetLUNSpaceReservationEnabled(NaFiler filer, Lun.LunInfo lun)
        {
            // Uses the value from the listing when present. When it is null, it asks the
            // controller again for that one path.
            return lun.IsSpaceReservationEnabled ?? IsLunSpaceReservationEnabled(filer, lun.Path);
        }

        public static bool IsLunSpaceReservationEnabled(NaFiler filer, string path)
        {
            // The first LUN returned decides the answer. An empty list, including a missing LUN
            // caught in GetLUNList, gives false.
            foreach (Lun.LunInfo lun in GetLUNList(filer, path))
            {
                // Comparing with true makes a null value count as disabled.
                return lun.IsSpaceReservationEnabled == true;
            }
            return false;
        }

        /// <summary>The value of a LUN attribute (e.g. "dev_id"), or null when the LUN has none.</summary>
        public static string GetLUNAttribute(NaFiler filer, Lun.LunInfo lun, string name)
        {
            Lun.LunGetAttribute request = new Lun.LunGetAttribute();
            request.Path = lun.Path;
            request.Name = name;
            try
            {
                // Any ErrnoException gives null and is logged only at Debug level. Exceptions of
                // other types, such as the NaException for no reply, still propagate.
                return Invoke(request, filer).Value;
            }
            catch (ErrnoException ex)
            {
                log.Debug("GetLUNAttribute " + lun.Path + " " + name + ": " + ex.Message);
                return null;
            }
        }

        public static void SetLunSpaceReservation(NaFiler filer, string path, bool enable)
        {
            // Logged before sending. A refusal throws from Invoke rather than returning false.
            log.Info(String.Format("SetLunSpaceReservation {0}:{1} {2}", filer.Name, path, enable));
            Lun.LunSetSpaceReservationInfo request = new Lun.LunSetSpaceReservationInfo();
            request.Path = path;
            request.Enable = enable;
            Invoke(request, filer);
        }

        public static bool SetLUNOnline(NaFiler filer, string path, ref string statusMessage)
        {
            Lun.LunOnline request = new Lun.LunOnline();
            request.Path = path;
            return Apply(request, filer, "SetLUNOnline " + path, ref statusMessage);
        }

        public static Lun.InitiatorGroupInfo[] GetMappedIgroupList(NaFiler filer, string path)
        {
            Lun.LunMapListInfo request = new Lun.LunMapListInfo();
            request.Path = path;
            // Uses the pre-7.3.1 Lun types. GetMappedIgroup73List is the Lun73 counterpart for the
            // same path.
            return Invoke(request, filer).InitiatorGroups;
        }

        public static Lun73.InitiatorGroupInfo[] GetMappedIgroup73List(NaFiler filer, string path)
        {
            Lun73.LunMapListInfo request = new Lun73.LunMapListInfo();
            request.Path = path;
            return Invoke(request, filer).InitiatorGroups;
        }

        #endregion

        #region Disks, shelves, vfilers

        public static DiskDetailInfo[] GetDiskList(NaFiler filer)
        {
            return Invoke(new DiskListInfo(), filer).DiskDetails;
        }

        /// <summary>Disk ownership; ownershipType is "all", "owned" or "unowned" (null: all).</summary>
        public static DiskSanownDetailInfo[] GetDiskOwnerList(NaFiler filer, string disk, string ownershipType)
        {
            DiskSanownListInfo request = new DiskSanownListInfo();
            request.Disk = disk;
            request.OwnershipType = ownershipType;
            // Both filters go into the request as given, including null.
            return Invoke(request, filer).DiskDetails;
        }

        public static ShelfInfo[] GetShelfList(NaFiler filer)
        {
            return Invoke(new StorageShelfListInfo(), filer).Shelves;
        }

        public static ShelfEnvironChannelInfo[] GetShelfEnvironmentList(NaFiler filer, string channelName, long? shelfId)
        {
            StorageShelfEnvironmentListInfo request = new StorageShelfEnvironmentListInfo();
            request.ChannelName = channelName;
            // ShelfId is nullable and is copied into the request as given, including null.
            request.ShelfId = shelfId;
            return Invoke(request, filer).ShelfEnvironChannelList;
        }

        public static VfilerInfo[] GetVfilerList(NaFiler filer)
        {
            return Invoke(new VfilerListInfo(), filer).Vfilers;
        }

        #endregion

        #region SnapMirror

        public static SnapmirrorGetStatusResult GetSnapMirrorStatus(NaFiler filer)
        {
            return Invoke(new SnapmirrorGetStatus(), filer);
        }

        /// <summary>True when the volume is the source of a SnapMirror relationship of this controller.</summary>
        public static bool IsVolumeSnapMirrorSource(NaFiler filer, string volume)
        {
            // A reply without relationships means the volume is not a source. GetSystemInfo is
            // then not called at all.
            SnapmirrorStatusInfo[] relationships = GetSnapMirrorStatus(filer).SnapmirrorStatus;
            if (relationships == null)
            {
                return false;
            }
            // Fetched once, before the loop, so all relationships are compared with the same
            // controller name.
            string systemName = GetSystemInfo(filer).SystemName;
            foreach (SnapmirrorStatusInfo relationship in relationships)
            {
                // "filerA:vol1" splits into "filerA" and "vol1". A location with no colon, or with
                // more than one, is skipped.
                string[] source = (relationship.SourceLocation ?? "").Split(':');
                // The volume part must match exactly and case-sensitively, so "/vol/vol1" does not
                // match "vol1". The controller part matches either the reported system name,
                // case-insensitively, or the address used to connect, exactly.
                if (source.Length == 2 && source[1] == volume &&
                    (source[0].Equals(systemName, StringComparison.InvariantCultureIgnoreCase) || source[0] == filer.Name))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Starts the baseline transfer of the relationship ending at destinationPath ("filer:volume").</summary>
        public static void InitSnapmirror(NaFiler destFiler, string sourceFiler, string destinationPath)
        {
            // sourceFiler goes only into the log line; the request carries just the destination
            // location.
            log.Info(String.Format("InitSnapmirror {0} from {1}", destinationPath, sourceFiler));
            SnapmirrorInitialize request = new SnapmirrorInitialize();
            request.DestinationLocation = destinationPath;
            // Sent to the destination controller, and a refusal throws ErrnoException.
            Invoke(request, destFiler);
        }

        public static void ResyncSnapmirror(NaFiler destFiler, string sourceFiler, string destinationPath)
        {
            log.Info(String.Format("ResyncSnapmirror {0} from {1}", destinationPath, sourceFiler));
            SnapmirrorResync request = new SnapmirrorResync();
            request.DestinationLocation = destinationPath;
            // Like InitSnapmirror, the request goes to the destination and only the destination
            // location is set.
            Invoke(request, destFiler);
        }

        public static void UpdateSnapmirror(NaFiler destFiler, string sourceFiler, string destinationPath)
        {
            log.Info(String.Format("UpdateSnapmirror {0} from {1}", destinationPath, sourceFiler));
            SnapmirrorUpdate request = new SnapmirrorUpdate();
            request.DestinationLocation = destinationPath;
            // As with the other SnapMirror calls, sourceFiler only appears in the log.
            Invoke(request, destFiler);
        }

        public static void ResumeSnapmirror(NaFiler destFiler, string destinationPath)
        {
            log.Info("ResumeSnapmirror " + destinationPath);
            SnapmirrorResume request = new SnapmirrorResume();
            request.DestinationLocation = destinationPath;
            // Takes no source at all. The relationship is named by its destination location only.
            Invoke(request, destFiler);
        }

        #endregion

        /// <summary>
        /// Sends a request; a failed reply is thrown as the errno's ErrnoException (GaldaLor.Ontapi already
        /// throws the nested types, the rest is thrown here as the base type).
        /// </summary>
        private static T Invoke<T>(NaApi<T> request, NaFiler filer) where T : ApiResult
        {
            // Request and result types are tied by NaApi<T>, so each wrapper gets back its own
            // typed result without a cast.
            T result = request.Invoke(filer);
            if (result == null)
            {
                // A missing reply is raised as NaException, not ErrnoException. Catches that look
                // only for errno types let it pass.
                throw new NaException("No reply from " + filer.Name + " to " + request.GetType().Name);
            }
            if (result.Failed)
            {
                log.Warn(String.Format("{0} on {1} failed: {2} ({3})", request.GetType().Name, filer.Name, result.FailureReason, result.Errno));
                // The reply's errno and reason are carried into the exception, so a catch filter
                // can test the errno value as GetVolumeList does.
                throw new ErrnoException(result.Errno, result.FailureReason);
            }
            return result;
        }

        /// <summary>Sends a write request; false with the reason in statusMessage when it fails.</summary>
        private static bool Apply<T>(NaApi<T> request, NaFiler filer, string what, ref string statusMessage) where T : ApiResult
        {
            // Logged at Info before sending, so every write attempt is recorded whatever its
            // outcome.
            log.Info(what + " on " + filer.Name);
            try
            {
                Invoke(request, filer);
                return true;
            }
            catch (Exception ex)
            {
                log.Error(what + " failed on " + filer.Name, ex);
                // Written only here, on failure. On success the caller's statusMessage is left
                // untouched.
                statusMessage = ex.Message;
                return false;
            }
        }
    }
}
