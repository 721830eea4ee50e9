using System;
using System.Collections.Generic;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using GaldaLor.SCI.Common.Library;
using GaldaLor.Utilities;
using GaldaLor.Ontapi.Filer.Fcp;
using GaldaLor.Ontapi.Filer.Iscsi;
using GaldaLor.Ontapi.Filer.Lun73;
using GaldaLor.Ontapi.Filer.Igroup;
using GaldaLor.Ontapi.Filer.SystemApi;
using System.Text.RegularExpressions;
using LunApi = GaldaLor.Ontapi.Filer.Lun;

namespace GaldaLor.SystemCenter
{
    public class ScOntapiHelper
    {
        public const String DefaultLunType = "hyper_v";

        // number of retries for RPCs
        private const int maxRetries = 10;

        /// <summary>
        /// Get a filer using the storage system name.
        /// </summary>
        /// <param name="SystemName">String: Storage system name</param>
        /// <returns>NaFiler: Filer</returns>
        public static NaFiler ConnectToFiler(string SystemName)
        {
            NaFiler myFiler = null;

            // A cached connection is returned without checking it against the credential file
            // again, so changes in the file apply only to names that have not been connected yet.
            myFiler = StorgeSystemInstanceList.GetUniqueInstance().GetStorageSystemInstance(SystemName);

            if (myFiler != null)
            {
                // the required storage system is already connected to by osc/sc
                LogUtility.WriteLog("Storage system object found from cache, returning it back to the client");
                return myFiler;
            }

            StorageSystemsManager ssManager = new StorageSystemsManager();
            // A null result means no credential file could be read; a file with no matching entry
            // is reported separately below.
            StorageSystems ssc = ssManager.GetStorageSystems(null); //reload file in case it was updated
            StorageSystems.StorageSystem myStorageSystem = null;

            //now find the storage system under management
            if (ssc == null)
            {
                string error = string.Format("Exception in ConnectToFiler: no storage system credential is in file.");
                LogUtility.WriteLog(error);
                throw new Exception(error);
            }

            var ssEnumerator = ssc.storageSystems.GetEnumerator();
            while (ssEnumerator.MoveNext())
            {
                StorageSystems.StorageSystem ss = null;
                ss = (StorageSystems.StorageSystem)ssEnumerator.Current;
                // Names match directly or through a shared resolved IP address, because an alias
                // or short name may be passed in place of the stored name.
                if (SameStorageSystem(ss.SystemName, SystemName))
                {
                    myStorageSystem = ss;
                    break;
                }
            }

            if (myStorageSystem == null)
            {
                string error = string.Format("Exception in ConnectToFiler: storage system credential for {0} is not in file.", SystemName);
                LogUtility.WriteLog(error);
                throw new Exception(error);
            }

            // Resolve SystemName to IP Address
            // Then use IP address to connect to the Filer 
            System.Net.IPAddress myIPAddress = null;
            try
            {
                // An IPv4 address is preferred. If the host resolves only to other families, the
                // stored name is used to connect instead. A DNS failure is rethrown and is not
                // retried.
                // GetHostAddresses takes an address as it is; GetHostEntry would look its name up.
                foreach (System.Net.IPAddress ip in System.Net.Dns.GetHostAddresses(myStorageSystem.SystemName))
                {
                    if (ip.AddressFamily.ToString() == System.Net.Sockets.ProtocolFamily.InterNetwork.ToString())
                    {
                        myIPAddress = ip;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Failed to connect to filer - " + ex.Message);
                throw ex;
            }

            bool IsSSL = myStorageSystem.TransportProtocol == ServerProtocol.HTTPS;

            // retries if there are connection errors (like SSLPeerUnverifiedException, hang, etc
            for (int i = 0; ; )
            {
                try
                {
                    // Connect the Filer Class with Host Name.
                    if (myIPAddress != null)
                    {
                        // The credentials are decrypted again on every attempt and are passed only
                        // to the connection call.
                        myFiler = ZAPIUtils.GetFilerConnection(myIPAddress,
                                                               StringCrypt.DecryptStringWithPassword(myStorageSystem.UserName),
                                                               StringCrypt.DecryptStringWithPassword(myStorageSystem.Password),
                                                               IsSSL);
                    }
                    else
                    {
                        myFiler = ZAPIUtils.GetFilerConnection(myStorageSystem.SystemName,
                                                               StringCrypt.DecryptStringWithPassword(myStorageSystem.UserName),
                                                               StringCrypt.DecryptStringWithPassword(myStorageSystem.Password),
                                                               IsSSL);
                    }
                    // The connection is cached under the name the caller passed, not the name in
                    // the credential file, so an alias gets its own cache entry.
                    StorgeSystemInstanceList.GetUniqueInstance().AddStorageSystemInstance(SystemName, myFiler);
                    break;
                }
                catch (NaConnectionException ex)
                {
                    // The loop allows one initial attempt plus up to maxRetries retries (11
                    // attempts in all), with a 10 second pause between them, so a dead filer can
                    // block for about 100 seconds. Only NaConnectionException is retried; any
                    // other error is rethrown at once.
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in ConnectToFiler: {0} - Number or retries = {1}", ex.Message, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue; //retry
                    }
                    LogUtility.WriteLog("Exception in ConnectToFiler: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Failed to connect to filer - " + ex.Message);
                    throw ex;
                }
            }

            return myFiler;
        }

        /// <summary>
        /// Exact, case-sensitive string equality is tried first so the DNS lookup is skipped in the
        /// common case.
        /// </summary>
        private static bool SameStorageSystem(string storageSystemName, string SystemName)
        {
            // NOTE: STORAGE system name can be different between CM(KM) and SM(SMKM).
            // The storage system name of CM(KM) is passed to SM(SMKM)
            // Therefore, alias name or short name can be used.
            // To determine we need to resolve the IP addresses of the two 
            // hostnames
            if (storageSystemName.Equals(SystemName))
            {
                return true;
            }

            if (UtilityHelper.HostsHaveTheSameIPAddress(storageSystemName, SystemName))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Create a LUN on the filer.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <param name="scLunSize">ScLunSize: LUN size.</param>
        /// <returns>Boolean: If success return true else return false.</returns>
        public static bool CreateLUN(NaFiler myFiler, ScLunPath scLunPath, ScLunSize scLunSize, out long actualSize)
        {
            return CreateLUN(myFiler, scLunPath, scLunSize, out actualSize, false);
        }

        /// <summary>
        /// Every LUN is created with the hyper_v OS type. A non-zero errno returns false with
        /// actualSize 0, while connection errors are retried as in ConnectToFiler.
        /// </summary>
        public static bool CreateLUN(NaFiler myFiler, ScLunPath scLunPath, ScLunSize scLunSize, out long actualSize, bool bSpaceReserved)
        {
            LunCreateBySize myLunCreateBySize = new LunCreateBySize();
            myLunCreateBySize.Path = GetLunPath(scLunPath);
            myLunCreateBySize.Size = scLunSize.Size;
            myLunCreateBySize.Ostype = ScOntapiHelper.DefaultLunType;
            myLunCreateBySize.SpaceReservationEnabled = bSpaceReserved;

            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                LunCreateBySizeResult myLunCreateBySizeResult = null;
                try
                {
                    myLunCreateBySizeResult = myLunCreateBySize.Invoke(myFiler);
                    if (myLunCreateBySizeResult.Errno == 0)
                    {
                        // Retrieved the LUN size that the filer actually provisioned.
                        actualSize = (long)myLunCreateBySizeResult.ActualSize.Value;
                        return true;
                    }
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        // Invoke either returns or throws, so the result is always null when this
                        // is logged and the error number reads -1; the same holds in the other
                        // retry loops.
                        LogUtility.WriteLog(String.Format("Exception in CreateLUN: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunCreateBySizeResult != null ? myLunCreateBySizeResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in CreateLUN: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in CreateLUN: " + ex.Message);
                    throw ex;
                }
            }
            actualSize = 0;
            return false;
        }

        /// <summary>
        /// Map the LUN on the filer against the specified server.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="Server">String: Virtual Machines server machine network name.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns>Boolean: If success return true else return false.</returns>
        public static bool MapLun(NaFiler myFiler, String Server, ScLunPath scLunPath,
                                  List<String> Initiators)
        {
            try
            {
                string iGroup = GetServerInitiatorGroup(myFiler, Server, Initiators);
                return MapLun(myFiler, scLunPath, iGroup);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Map the LUN on the filer against an initiator group.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <param name="iGroup">String: An initiator group.</param>
        /// <returns>Boolean: If success return true else return false.</returns>
        public static bool MapLun(NaFiler myFiler, ScLunPath scLunPath, String iGroup)
        {
            // A null igroup, for example when no server igroup could be found, returns false
            // without calling the filer.
            if (iGroup != null)
            {
                LunMap myLunMap = new LunMap();
                myLunMap.InitiatorGroup = iGroup;
                myLunMap.Path = GetLunPath(scLunPath);
                // The filer chooses the LUN id; GetNextLunIdForInitiatorGroup is not used here.
                myLunMap.LunIdSpecified = false;

                // retries if there are connection errors (like SSLPeerUnverifiedException)
                for (int i = 0; ; )
                {
                    LunMapResult myLunMapResult = null;
                    try
                    {
                        myLunMapResult = myLunMap.Invoke(myFiler);
                        if (myLunMapResult.Errno == 0)
                        {
                            return true;
                        }
                        else
                        {
                            // failed to add the LUN to the igroup
                            break; // need to return back to client
                        }
                    }
                    catch (GaldaLor.Ontapi.Filer.ErrnoException.EVDISK_ERROR_INITGROUP_HAS_VDISK)
                    {
                        // This LUN has been previously mapped to the igroup
                        return true;
                    }
                    catch (NaConnectionException ex)
                    {
                        if (i++ < maxRetries)
                        {
                            LogUtility.WriteLog(String.Format("Exception in MapLun: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunMapResult != null ? myLunMapResult.Errno : -1, i));
                            System.Threading.Thread.Sleep(10 * 1000);
                            continue; // retry
                        }
                        LogUtility.WriteLog("Exception in MapLun: " + ex.Message);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        LogUtility.WriteLog("Exception in MapLun: " + ex.Message);
                        throw ex;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unmap the LUNs on the filer which are access from the specified server.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="Server">String: Virtual Machines server machine network name.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns>Boolean: If success return true else return false.</returns>
        public static bool UnmapLun(NaFiler myFiler, String Server, ScLunPath scLunPath)
        {
            try
            {
                // Check whether LUN is already mapped to one or more Initiator Groups on FILER.
                InitiatorGroupInfo[] initiatorGroups = GetIgroupsMappedToLun(myFiler, scLunPath);
                // An array returned by a successful call, even an empty one, takes this branch; an
                // empty array returns false without trying the server's igroup.
                if (initiatorGroups != null)
                {
                    // just unmap the LUN from all its iGroups.
                    bool allUnmapped = initiatorGroups.Length > 0;
                    // Every mapped igroup is unmapped, and the value returned is true only when
                    // every unmap succeeded.
                    foreach (InitiatorGroupInfo initiatorGroup in initiatorGroups)
                        allUnmapped = UnmapLunFromIgroup(myFiler, initiatorGroup.InitiatorGroupName, scLunPath) && allUnmapped;
                    return allUnmapped;
                }
                else
                {
                    // An igroup has not been created yet.  This happens when host is not connected to filer,
                    // but the host claims the LUN as CSV disk.
                    string iGroup = GetServerInitiatorGroup(myFiler, Server, null);
                    if (iGroup != null)
                    {
                        return UnmapLunFromIgroup(myFiler, iGroup, scLunPath);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Get IGroups mapped to a LUN.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns></returns>
        private static InitiatorGroupInfo[] GetIgroupsMappedToLun(NaFiler myFiler, ScLunPath scLunPath)
        {
            LunMapListInfo myLunMapListInfo = new LunMapListInfo();
            // This uses the raw LunPath property, while the unmap call builds its path with
            // GetLunPath; the two must refer to the same LUN for the unmap to target the mapped
            // LUN.
            myLunMapListInfo.Path = scLunPath.LunPath;
            try
            {
                LunMapListInfoResult myLunMapListInfoResult = myLunMapListInfo.Invoke(myFiler);
                if (myLunMapListInfoResult.Errno == 0)
                {
                    return myLunMapListInfoResult.InitiatorGroups;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Unmap the LUN on the filer from the specified initiator group.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="iGroup">String: Initiator group name.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns>Boolean: If success return true else return false.</returns>
        private static bool UnmapLunFromIgroup(NaFiler myFiler, String iGroup, ScLunPath scLunPath)
        {
            LunUnmap myLunUnmap = new LunUnmap();
            myLunUnmap.InitiatorGroup = iGroup;
            myLunUnmap.Path = GetLunPath(scLunPath);
            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                LunUnmapResult myLunUnmapResult = null;
                try
                {
                    myLunUnmapResult = myLunUnmap.Invoke(myFiler);
                    if (myLunUnmapResult.Errno == 0)
                    {
                        return true;
                    }
                    else
                    {
                        // failed to remove the LUN from the igroup
                        break;
                    }
                }
                catch (GaldaLor.Ontapi.Filer.ErrnoException.EVDISK_ERROR_NO_SUCH_VDISK)
                {
                    return true;
                }
                catch (GaldaLor.Ontapi.Filer.ErrnoException.EVDISK_ERROR_NO_SUCH_LUNMAP)
                {
                    return true;
                }
                catch (GaldaLor.Ontapi.Filer.ErrnoException.EVDISK_ERROR_NO_SUCH_INITGROUP)
                {
                    return true;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in UnmapLun: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunUnmapResult != null ? myLunUnmapResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue; //retry
                    }
                    LogUtility.WriteLog("Exception in UnmapLun: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in UnmapLun: " + ex.Message);
                    throw ex;
                }
            }
            return false;
        }

        /// <summary>
        /// Destroy the LUN on the filer.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="Server">String: Virtual Machines server machine network name.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns>Boolean: If success return true else return false.</returns>
        public static bool DestroyLun(NaFiler myFiler, String Server, ScLunPath scLunPath, bool isForce)
        {
            try
            {
                LunDestroy myLunDestroy = new LunDestroy();
                myLunDestroy.Path = GetLunPath(scLunPath);
                myLunDestroy.Force = isForce;
                // retries if there are connection errors (like SSLPeerUnverifiedException)
                for (int i = 0; ; )
                {
                    LunDestroyResult myLunDestroyResult = null;
                    try
                    {
                        // A LUN that is already gone counts as destroyed, so a repeated destroy
                        // succeeds. Force is passed through to the filer unchanged.
                        myLunDestroyResult = myLunDestroy.Invoke(myFiler);
                        if (myLunDestroyResult.Errno == 0)
                        {
                            return true;
                        }
                        break;
                    }
                    catch (GaldaLor.Ontapi.Filer.ErrnoException.EVDISK_ERROR_NO_SUCH_VDISK)
                    {
                        // LUN is destroyed already
                        return true;
                    }
                    catch (NaConnectionException ex)
                    {
                        if (i++ < maxRetries)
                        {
                            LogUtility.WriteLog(String.Format("Exception in DestroyLun: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunDestroyResult != null ? myLunDestroyResult.Errno : -1, i));
                            System.Threading.Thread.Sleep(10 * 1000);
                            continue; //retry
                        }
                        LogUtility.WriteLog("Exception in DestroyLun: " + ex.Message);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        LogUtility.WriteLog("Exception in DestroyLun: " + ex.Message);
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return false;
        }

        /// <summary>
        /// Get the LUN size of the filer.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="Server">String: Virtual Machines server machine network name.</param>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns>Int64: LUN size.</returns>
        public static long GetLunSize(NaFiler myFiler, String Server, ScLunPath scLunPath)
        {
            try
            {
                LunListInfo myLunListInfo = new LunListInfo();
                myLunListInfo.Path = GetLunPath(scLunPath);
                // retries if there are connection errors (like SSLPeerUnverifiedException)
                for (int i = 0; ; )
                {
                    LunListInfoResult myLunListInfoResult = null;
                    try
                    {
                        myLunListInfoResult = myLunListInfo.Invoke(myFiler);
                        if (myLunListInfoResult.Errno == 0)
                        {
                            // Only the first entry is read; an empty LUN list throws
                            // IndexOutOfRangeException, and a null Size throws
                            // InvalidOperationException.
                            return (long)myLunListInfoResult.Luns[0].Size.Value;
                        }
                        break;
                    }
                    catch (NaConnectionException ex)
                    {
                        if (i++ < maxRetries)
                        {
                            LogUtility.WriteLog(String.Format("Exception in GetLunSize: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunListInfoResult != null ? myLunListInfoResult.Errno : -1, i));
                            System.Threading.Thread.Sleep(10 * 1000);
                            continue; //retry, 
                        }
                        LogUtility.WriteLog("Exception in GetLunSize: " + ex.Message);
                        throw ex;
                    }
                    catch (Exception ex)
                    {
                        LogUtility.WriteLog("Exception in GetLunSize: " + ex.Message);
                        throw ex;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return 0;
        }

        /// <summary>
        /// Get the InitiatorGroupInfo mapped to a LUN.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="lunPath">String: Lun path.</param>
        /// <returns>InitiatorGroupInfo[]: InitiatorGroupInfo array.</returns>
        public static InitiatorGroupInfo[] GetLunMapListIgroupInfo(NaFiler myFiler, string lunPath)
        {
            LunMapListInfo myLunMapListInfo = new LunMapListInfo();
            myLunMapListInfo.Path = lunPath;
            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                LunMapListInfoResult myLunMapListInfoResult = null;
                try
                {
                    myLunMapListInfoResult = myLunMapListInfo.Invoke(myFiler);
                    if (myLunMapListInfoResult.Errno == 0)
                    {
                        return myLunMapListInfoResult.InitiatorGroups;
                    }
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in GetLunMapListIgroupInfo: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunMapListInfoResult != null ? myLunMapListInfoResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in GetLunMapListIgroupInfo: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in GetLunMapListIgroupInfo: " + ex.Message);
                    throw ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Get the volume or qtree path.
        /// </summary>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns>String: The volume or qtree path.</returns>
        public static string GetVolOrQtreePath(ScLunPath scLunPath)
        {
            string volOrQtreePath = null;
            // A null or empty qtree name gives "/vol/<volume>"; otherwise the path is
            // "/vol/<volume>/<qtree>".
            if (scLunPath.QTreeName != null && scLunPath.QTreeName != string.Empty)
            {
                volOrQtreePath = "/vol/" + scLunPath.VolumeName + "/" + scLunPath.QTreeName;
            }
            else
            {
                volOrQtreePath = "/vol/" + scLunPath.VolumeName;
            }
            return volOrQtreePath;
        }

        /// <summary>
        /// Get the LUN path.
        /// </summary>
        /// <param name="scLunPath">ScLunPath: LUN path.</param>
        /// <returns>String: LUN path.</returns>
        public static string GetLunPath(ScLunPath scLunPath)
        {
            string lunPath = null;
            // This is the path format all LUN calls in this class expect. For example, volume
            // "v1", qtree "q1" and LUN "l1" give "/vol/v1/q1/l1", and without a qtree they give
            // "/vol/v1/l1".
            if (scLunPath.QTreeName != null && scLunPath.QTreeName != string.Empty)
            {
                lunPath = "/vol/" + scLunPath.VolumeName + "/" + scLunPath.QTreeName + "/" + scLunPath.LunName;
            }
            else
            {
                lunPath = "/vol/" + scLunPath.VolumeName + "/" + scLunPath.LunName;
            }
            return lunPath;
        }

        /// <summary>
        /// Get the Server initiator group.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="Server">String: Virtual Machines server machine network name.</param>
        /// <param name="initiatorList">List<String>: Initiator list.</param>
        /// <returns>String: Initiator group.</returns>
        public static string GetServerInitiatorGroup(NaFiler myFiler, String Server, List<String> initiatorList)
        {
            // A non-empty list supplied by the caller is used as given, with no check that the
            // initiators belong to Server; otherwise the filer is searched for the server's
            // initiators.
            if (initiatorList != null && initiatorList.Count > 0)
            {
                // WARNING: Trust what client provided.
                return GetInitiatorGroupFromInitiators(myFiler, Server, initiatorList);
            }

            // Notes: 
            // One or more initiators may be available if host is connected to FILER.
            // If no initiator group is found the method return null.
            return FindServerInitiatorGroup(myFiler, Server);
        }

        /// <summary>
        /// Check the storage system supports the hyper_v LUN type.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="ontapRelease">string: Ontap Release. ex.8.1.1.7 or 8.0.0RC</param>
        /// <returns></returns>
        public static bool IsHyperVLunTypeSupported(NaFiler myFiler, out string ontapRelease)
        {
            int version = GetOntapVersionNumber(myFiler, out ontapRelease);
            // 7310 corresponds to release 7.3.1 under the four digit encoding of
            // GetOntapVersionNumber. Any 8.x release, such as 8001, also passes. A failed
            // system-get-version call yields 0 and an empty release string, so it reports false.
            if (version >= 7310)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get Ontap Version Number
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="ontapRelease">string: Ontap Release. ex.8.1.1.7 or 8.0.0RC</param>
        /// <returns>int: its format is x.y.z.p such as 8.0.0P1RC13 => 8001, 8.0.1RC1 => 8011, 7.3.4 => 7340, 8.2.1P1 => 8211</returns>
        private static int GetOntapVersionNumber(NaFiler myFiler, out string ontapRelease)
        {
            SystemGetVersion myLunSystemGetVersion = new SystemGetVersion();

            try
            {
                SystemGetVersionResult myLunSystemGetVersionResult =
                    myLunSystemGetVersion.Invoke(myFiler) as SystemGetVersionResult;

                if (myLunSystemGetVersionResult.Errno == 0)
                {
                    // ex. "GaldaLor Release 8.1.2 7-Mode: Fri Feb 17 18:09:44 PST 2012"
                    ontapRelease = myLunSystemGetVersionResult.Version;
                    // PrettyOntapVersion throws for a release string it cannot reduce, and the
                    // catch below logs and rethrows it, so an unsupported version surfaces as an
                    // exception rather than as version 0.
                    string ontapVer = PrettyOntapVersion(ontapRelease);
                    // Letters and dots are stripped so only the digits remain. For example,
                    // "8.0.0P1RC13" becomes "800113", "8.2.1P1" becomes "8211" and "7.3.4" becomes
                    // "734".
                    string onTapNumStr = Regex.Replace(ontapVer, "[a-zA-Z.]+", "");
                    // Short results are padded on the right so that every version is compared as a
                    // four digit number. For example, "734" becomes "7340".
                    if (onTapNumStr.Length < 4)
                    {
                        onTapNumStr = onTapNumStr.PadRight(4, '0');
                    }
                    int onTapNum = Convert.ToInt32(onTapNumStr);
                    // Longer results are cut from the right until at most four digits remain. For
                    // example, 800113 becomes 80011 and then 8001. The divisor is maxRetries,
                    // which is 10, so here it acts as the decimal base; changing the retry count
                    // would change every derived version number.
                    if (onTapNumStr.Length > 4)
                    {
                        // need to cut down until it equals with 4 digit
                        for (; onTapNum > 9999; onTapNum /= maxRetries)
                        {
                        }
                    }
                    return onTapNum;
                }
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in GetOntapVersionNumber: " + ex.Message);
                throw ex;
            }
            ontapRelease = String.Empty;
            return 0;
        }

        /// <summary>
        /// Converts results of system-get-version into a more friendly format.
        /// Example conversions are:
        /// - "GaldaLor Release 8.0.2P2 7-Mode: Fri Jun 29 12:09:14 2012" => "8.0.2P2"
        /// - "8.0.2P1 7-Mode Mon Feb 11 11:44:34 2013" => "8.0.2P1 7-Mode Mon Feb 11 11:44:34 2013"
        /// - "8.0.2P6RC1" => "8.0.2P6RC1"
        /// </summary>
        private static string PrettyOntapVersion(string longOntapVersion)
        {
            // Only the two known prefixes are parsed; any other text is returned whole, and the
            // digit extraction later works on whatever it contains.
            if (longOntapVersion.StartsWith("GaldaLor Release "))
            {
                longOntapVersion = longOntapVersion.Substring("GaldaLor Release ".Length);
            }
            else if (longOntapVersion.StartsWith("Data ONTAP Release "))
            {
                // This value happens on PPE build 8.1.3 which is Cluster Mode version
                longOntapVersion = longOntapVersion.Substring("Data ONTAP Release ".Length);
            }
            else
            {
                // If system-get-version returns a different prefix, just return it unchanged.
                return longOntapVersion;
            }

            // A value starting with a path: keep only what follows the last '/'
            if (longOntapVersion.StartsWith("/"))
            {
                // When the only '/' is the leading one, index is 0 and the value is kept.
                int index = longOntapVersion.LastIndexOf("/");
                if (index > 0)
                {
                    longOntapVersion = longOntapVersion.Substring(index + 1);
                }
            }

            // "8.x.xPxRCx 7-Mode: Mon Feb 11 11:44:34 2013" => "8.x.xPxRCx 7-Mode"
            int idx = longOntapVersion.IndexOf(":");
            // Everything from the first ':' on, which is the build date, is dropped.
            if (idx > 0)
            {
                longOntapVersion = longOntapVersion.Remove(idx);
            }
            int i = longOntapVersion.IndexOf(" ");
            if (i > 0)
            {
                string mode = longOntapVersion.Substring(i + 1);
                // A remaining space is accepted only as an 8.x release followed by exactly
                // "7-Mode", which is then removed. Any other suffix throws, which makes the
                // version check fail with an exception.
                if (longOntapVersion.StartsWith("8.") && mode.Equals("7-Mode"))
                {
                    longOntapVersion = longOntapVersion.Remove(i);
                }
                else
                {
                    throw new Exception(String.Format("ONTAP version {0} is not supported.", longOntapVersion));
                }
            }
            return longOntapVersion;
        }

        /// <summary>
        /// Get the initiator group from initiators.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="Server">String: Virtual Machines server machine network name.</param>
        /// <param name="initiators">Initiator list.</param>
        /// <returns>String: Initiator group.</returns>
        private static string GetInitiatorGroupFromInitiators(NaFiler myFiler, String Server, List<String> initiators)
        {
            // Notes:
            // One or more initiators may be available if host is connected to FILER.
            // If no initiator group is found the method return null.
            if (initiators == null)
            {
                LogUtility.WriteLog("Invalid initiators parameter passed to GetInitiatorGroupFromInitiators.");
                throw new ArgumentException("Invalid initiators parameter passed to GetInitiatorGroupFromInitiators.");
            }

            if (initiators.Count == 0)
            {
                LogUtility.WriteLog("Empty initiators parameter passed to GetInitiatorGroupFromInitiators.");
                return null;
            }

            // retries if there are connection errors (like SSLPeerUnverifiedException)
            LunApi.InitiatorGroupInfo[] initiatorGroupInfos = GetIGroupInfos(myFiler, null);

            // Look for an initiator group using the given initiators.
            foreach (var initiatorGroup in initiatorGroupInfos)
            {
                // Only igroups with the hyper_v OS type are candidates for reuse; a matching
                // igroup of another OS type is ignored and a new one is created.
                if (initiatorGroup.InitiatorGroupOsType.Equals(DefaultLunType))
                {
                    // Using only by the Microsoft Hyper-V Server.
                    string iGroupName = null;
                    // This counts every pair of equal names. A group is reused only when the match
                    // count equals both the group's initiator count and the requested count. For
                    // example, a group {A,B} matches a request of [A,B] but not [A] or [A,B,C].
                    // Names are compared case-sensitively.
                    int exactInitiatorMatches = 0;
                    LunApi.InitiatorInfo[] initiatorInfoArray = initiatorGroup.Initiators;
                    foreach (var initiatorInfo in initiatorInfoArray)
                    {
                        foreach (string initiator in initiators)
                        {
                            if (initiatorInfo.InitiatorName.Equals(initiator))
                            {
                                iGroupName = initiatorGroup.InitiatorGroupName;
                                exactInitiatorMatches++;
                            }
                        }
                    }

                    // Check for the case when equal number of initiators exist and have the same names.
                    if (exactInitiatorMatches == initiatorInfoArray.Length && exactInitiatorMatches == initiators.Count && iGroupName != null)
                    {
                        return iGroupName;
                    }
                }
            }

            // Create a new initiator group if that an initiator group is not found.
            bool isFcpType = false;
            int index = 0;
            string hostName = string.Empty;
            foreach (string initiator in initiators)
            {
                // The protocol flag is switched on by the first initiator that is a valid FCP name
                // and never switched off. Initiators before it are formatted as iSCSI names, and
                // every later initiator is formatted as FCP.
                if (!isFcpType && InitiatorFcp.ValidateName(initiator))
                {
                    isFcpType = true;
                }

                // With a single initiator the whole initiator string becomes the name part. With
                // several, the parts are joined: ':' for iSCSI and '.' for FCP. The separator for
                // each join is chosen by the flag at that moment.
                if (initiators.Count > 1)
                {
                    // The FCP WWIDs are very likely 128 bit numbers also, so I shortened it down also.
                    // Sample WWPN will looks like 10:00:00:00:c9:24:e7:7f. 
                    // This will yield 00:00c9:24e7:7f.

                    if (!isFcpType)
                    {
                        // We need to be able to address this issue on the Filer side.
                        // Expand port as well.
                        // Current behavior:  a full iSCSI node name breaks on the filer as it only
                        // recognizes the first character string and ignores the rest.
                        // New behavior:  will even remove '-' in the host name which Filer does 
                        // not recognize anyway.
                        string tempIN = initiator.Substring(initiator.IndexOf(":") + 1);

                        // Break it apart by '.' and join all together.
                        int idxIn = tempIN.IndexOf(".");
                        if (idxIn >= 0)
                        {
                            // We only want the first string for iGroupName.  The rest we don't
                            // care.
                            hostName += tempIN.Substring(0, idxIn);
                        }
                        else
                        {
                            hostName += tempIN;
                        }
                    }
                    else
                    {
                        hostName += initiator;
                    }
                    index++;
                    if (index < initiators.Count)
                    {
                        if (!isFcpType)
                        {
                            hostName += ":";
                        }
                        else
                        {
                            hostName += ".";
                        }
                    }
                }
                else
                {
                    hostName = initiator;
                }
            }
            // Append with hostname
            if (isFcpType)
            {
                // FCP names always get the server name in upper case appended, even with a single
                // initiator. A null Server throws here.
                hostName += "." + Server.ToUpper();
            }

            //
            // NOTE:  
            // Filer restricts an InterpretableString to a maximum of 127
            // characters in length for a single igroup.  Therefore, we 
            // cannot assume hostname equals the initiator as it could very
            // well be that initiator could be larger than the permitted
            // set of charators for a single igroup.
            //
            bool status = false;
            IgroupCreate myIgroupcreate = new IgroupCreate();

            // The prefix lets igroups created by this helper be recognised by name. The total name
            // length has to stay within the filer's limit described in the note above.
            myIgroupcreate.InitiatorGroupName = "viaRPC." + hostName;

            myIgroupcreate.InitiatorGroupType = isFcpType ? "fcp" : "iscsi";
            myIgroupcreate.OsType = ScOntapiHelper.DefaultLunType; //MS Hyper-V Lun type

            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                IgroupCreateResult myIgroupcreateResult = null;
                try
                {
                    myIgroupcreateResult = myIgroupcreate.Invoke(myFiler);
                    if (myIgroupcreateResult.Errno == 0)
                    {
                        status = true;
                    }
                    break;
                }
                catch (GaldaLor.Ontapi.Filer.ErrnoException.EVDISK_ERROR_INITGROUP_EXISTS)
                {
                    status = true;
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in GetInitiatorGroupFromInitiators: {0} - error number = {1} - Number or retries = {2}", ex.Message, myIgroupcreateResult != null ? myIgroupcreateResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in GetInitiatorGroupFromInitiators: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in GetInitiatorGroupFromInitiators - IgroupCreateResult: " + ex.Message);
                    throw ex;
                }
            }

            if (status)
            {
                // Add initiators to the newly created initiator group.
                bool initiatorAdded = false;
                IgroupAdd myIgroupadd = new IgroupAdd();
                myIgroupadd.InitiatorGroupName = myIgroupcreate.InitiatorGroupName;
                // One IgroupAdd request object is reused and its Initiator is overwritten for each
                // entry. The name is returned if at least one add succeeded, even when others
                // returned a non-zero errno.
                foreach (string initiator in initiators)
                {
                    myIgroupadd.Initiator = initiator;
                    // retries if there are connection errors (like SSLPeerUnverifiedException)
                    for (int i = 0; ; )
                    {
                        IgroupAddResult myIgroupaddResult = null;
                        try
                        {
                            myIgroupaddResult = myIgroupadd.Invoke(myFiler);
                            if (myIgroupaddResult.Errno == 0)
                            {
                                initiatorAdded = true;
                            }
                            break;
                        }
                        catch (GaldaLor.Ontapi.Filer.ErrnoException.EVDISK_ERROR_INITGROUP_HAS_NODE)
                        {
                            initiatorAdded = true;
                            break;
                        }
                        catch (NaConnectionException ex)
                        {
                            if (i++ < maxRetries)
                            {
                                LogUtility.WriteLog(String.Format("Exception in CreateLUN: {0} - error number = {1} - Number or retries = {2}", ex.Message, myIgroupaddResult != null ? myIgroupaddResult.Errno : -1, i));
                                System.Threading.Thread.Sleep(10 * 1000);
                                continue; //retry
                            }
                            LogUtility.WriteLog("Exception in GetInitiatorGroupFromInitiators: " + ex.Message);
                            throw ex;
                        }
                        catch (Exception ex)
                        {
                            LogUtility.WriteLog("Exception in GetInitiatorGroupFromInitiators - IgroupAddResult: " + ex.Message);
                            throw ex;
                        }
                    }
                }
                if (initiatorAdded)
                {
                    return myIgroupadd.InitiatorGroupName;
                }
            }
            return null;
        }

        /// <summary>
        /// Find the server initiator group is on the filer always.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="Server">String: Virtual Machines server machine network name.</param>
        /// <returns>String: Initiator group.</returns>
        private static string FindServerInitiatorGroup(NaFiler myFiler, String Server)
        {
            List<String> initiatorList = new List<String>();

            //Get all iSCSI initiators connected on the filer and search those which 
            //1. based on the node name ended with the server name or
            //2. much with server iSCSI IQN numbers
            if (!string.IsNullOrEmpty(Server))
            {
                IscsiInitiatorListEntryInfo[] iscsiEntries = GetIscsiInitiatorListInfos(myFiler);
                foreach (var one in iscsiEntries ?? new IscsiInitiatorListEntryInfo[0])
                {
                    string initiator = one.InitiatorNodename;
                    // Only node names with exactly one ':' are considered. The part after it is
                    // compared with the server as a host, and each matching initiator is collected
                    // once.
                    string[] values = initiator.Split(':');
                    if (values.Length == 2 && !string.IsNullOrEmpty(values[1])
                        && UtilityHelper.IsHostTheSame(values[1], Server))
                    {
                        if (!initiatorList.Contains(initiator))
                        {
                            initiatorList.Add(initiator);
                        }
                    }
                }
                if (initiatorList.Count > 0)
                {
                    return GetInitiatorGroupFromInitiators(myFiler, Server, initiatorList);
                }

                // This step is reached only when no iSCSI initiator matched. An empty HBA list
                // then throws, so a host without connected initiators raises an error instead of
                // returning null.
                List<String> wwpns = UtilityHelper.GetFcHbaInfoFromRemoteHost(Server);

                //Check if Filer is connceted to Host via FCP, if TRUE, search the relevant initiator group.
                if (wwpns.Count > 0)
                {
                    FcpAdapterInitiatorsInfo[] fcpEntries = GetFcpInitiatorListInfos(myFiler);
                    foreach (var fcpAdapters in fcpEntries)
                    {
                        foreach (var fcpConnectedInitiator in fcpAdapters.FcpConnectedInitiators)
                        {
                            // If the connected FC initiator already belongs to igroups, the first
                            // hyper_v igroup is returned that holds this port and whose node name
                            // is one of the host's reported names. Names are compared
                            // case-insensitively.
                            if (fcpConnectedInitiator.InitiatorGroupList.Length > 0)
                            {
                                foreach (var initiatorGroupListInfo in fcpConnectedInitiator.InitiatorGroupList)
                                {
                                    // retries if there are connection errors (like SSLPeerUnverifiedException)
                                    IgroupListInfo myIgroupList = new IgroupListInfo();
                                    myIgroupList.InitiatorGroupName = initiatorGroupListInfo.InitiatorGroupName;
                                    for (int i = 0; ; )
                                    {
                                        IgroupListInfoResult myIgroupListResult = null;
                                        try
                                        {
                                            myIgroupListResult = myIgroupList.Invoke(myFiler);
                                            if (myIgroupListResult.Errno == 0)
                                            {
                                                foreach (var initiatorGroupInfo in myIgroupListResult.InitiatorGroups)
                                                {
                                                    //Microsoft Hyper-V OS type and own WWPN igroup will be selected the unmapping.
                                                    if (initiatorGroupInfo.InitiatorGroupOsType.Equals(DefaultLunType))
                                                    {
                                                        foreach (var initiatorInfo in initiatorGroupInfo.Initiators)
                                                        {
                                                            if (initiatorInfo.InitiatorName.ToLower().Equals(
                                                                fcpConnectedInitiator.PortName.ToLower()))
                                                            {
                                                                foreach (var wwpn in wwpns)
                                                                {
                                                                    if (wwpn.ToLower().Equals(fcpConnectedInitiator.NodeName.ToLower()))
                                                                    {
                                                                        return initiatorGroupInfo.InitiatorGroupName;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (NaConnectionException ex)
                                        {
                                            if (i++ < maxRetries)
                                            {
                                                LogUtility.WriteLog(String.Format("Exception in FindServerInitiatorGroup: {0} - error number = {1} - Number or retries = {2}", ex.Message, myIgroupListResult != null ? myIgroupListResult.Errno : -1, i));
                                                System.Threading.Thread.Sleep(10 * 1000);
                                                continue;  // retry
                                            }
                                            LogUtility.WriteLog("Exception in FindServerInitiatorGroup: " + ex.Message);
                                            throw ex;
                                        }
                                        catch (Exception ex)
                                        {
                                            LogUtility.WriteLog("Exception in FindServerInitiatorGroup - IgroupListInfoResult: " + ex.Message);
                                            throw ex;
                                        }
                                        // This break leaves the retry loop after a successful or
                                        // non-zero errno call that found no match, so the next
                                        // igroup is examined.
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // If the connected FC initiator is in no igroup, its port name is
                                // collected when its node name belongs to the host. An igroup is
                                // found or created from all collected ports once every connected
                                // initiator has been examined.
                                foreach (var wwpn in wwpns)
                                {
                                    if (fcpConnectedInitiator.NodeName.ToLower().Equals(wwpn.ToLower()))
                                    {
                                        initiatorList.Add(fcpConnectedInitiator.PortName);
                                    }
                                }
                            }
                        }
                    }
                    if (initiatorList.Count > 0)
                    {
                        return GetInitiatorGroupFromInitiators(myFiler, Server, initiatorList);
                    }
                }
                else
                {
                    throw new Exception("Error: Neither iSCSI nor FCP initiator is connected.");
                }
            }
            // A null or empty Server skips every lookup and yields null.
            return null;
        }

        /// <summary>
        /// Get iSCSI initiator list info.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <returns>IscsiInitiatorListEntryInfo[]: IscsiInitiatorListEntryInfo array.</returns>
        private static IscsiInitiatorListEntryInfo[] GetIscsiInitiatorListInfos(NaFiler myFiler)
        {
            IscsiInitiatorListInfo myIscsiInitiatorListInfo = new IscsiInitiatorListInfo();
            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                IscsiInitiatorListInfoResult myIscsiInitiatorListInfoResult = null;
                try
                {
                    myIscsiInitiatorListInfoResult = myIscsiInitiatorListInfo.Invoke(myFiler);
                    if (myIscsiInitiatorListInfoResult.Errno == 0)
                    {
                        return myIscsiInitiatorListInfoResult.IscsiInitiatorListEntries;
                    }
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in GetIscsiInitiatorListInfos: {0} - error number = {1} - Number or retries = {2}", ex.Message, myIscsiInitiatorListInfoResult != null ? myIscsiInitiatorListInfoResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in GetIscsiInitiatorListInfos: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in GetIscsiInitiatorListInfos: " + ex.Message);
                    throw ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Get FCP initiator list info.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <returns>FcpAdapterInitiatorsInfo[]: FcpAdapterInitiatorsInfo array.</returns>
        private static FcpAdapterInitiatorsInfo[] GetFcpInitiatorListInfos(NaFiler myFiler)
        {
            FcpAdapterInitiatorsListInfo myFcpAdapterInitiatorsListInfo = new FcpAdapterInitiatorsListInfo();
            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                FcpAdapterInitiatorsListInfoResult myFcpAdapterInitiatorsListInfoResult = null;
                try
                {
                    myFcpAdapterInitiatorsListInfoResult = myFcpAdapterInitiatorsListInfo.Invoke(myFiler);
                    if (myFcpAdapterInitiatorsListInfoResult.Errno == 0)
                    {
                        return myFcpAdapterInitiatorsListInfoResult.FcpAdapters;
                    }
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in GetFcpInitiatorListInfos: {0} - error number = {1} - Number or retries = {2}", ex.Message, myFcpAdapterInitiatorsListInfoResult != null ? myFcpAdapterInitiatorsListInfoResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in GetFcpInitiatorListInfos: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in GetFcpInitiatorListInfos: " + ex.Message);
                    throw ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Get IGroup Infos.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="groupName">String: Group name.</param>
        /// <returns>InitiatorGroupInfo[]: Group info list.</returns>
        private static LunApi.InitiatorGroupInfo[] GetIGroupInfos(NaFiler myFiler, string groupName)
        {
            IgroupListInfo myIgroupList = new IgroupListInfo();
            // A null or empty name lists every igroup on the filer.
            if (groupName != null && groupName != string.Empty)
            {
                myIgroupList.InitiatorGroupName = groupName;
            }
            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                IgroupListInfoResult myIgroupListResult = null;
                try
                {
                    myIgroupListResult = myIgroupList.Invoke(myFiler);
                    if (myIgroupListResult.Errno == 0)
                    {
                        return myIgroupListResult.InitiatorGroups;
                    }
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in GetIGroupInfos: {0} - error number = {1} - Number or retries = {2}", ex.Message, myIgroupListResult != null ? myIgroupListResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in GetIGroupInfos: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in GetIGroupInfos: " + ex.Message);
                    throw ex;
                }
            }
            return null;
        }

        /// <summary>
        /// Get LUN serial number.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="path">String: LUN path.</param>
        /// <returns>String: LUN serial number.</returns>
        public static string GetLunSerialNumber(NaFiler myFiler, String path)
        {
            LunListInfo myLunListInfo = new LunListInfo();
            myLunListInfo.Path = path;
            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                LunListInfoResult myLunListInfoResult = null;
                try
                {
                    myLunListInfoResult = myLunListInfo.Invoke(myFiler);
                    if (myLunListInfoResult.Errno == 0)
                    {
                        // The first LUN's value is returned; an empty list falls through to
                        // String.Empty, the same as a non-zero errno.
                        foreach (LunInfo one in myLunListInfoResult.Luns)
                        {
                            return one.SerialNumber;
                        }
                    }
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in GetLunSerialNumber: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunListInfoResult != null ? myLunListInfoResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in GetLunSerialNumber: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in GetLunSerialNumber: " + ex.Message);
                    throw ex;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Get LUN OS type.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="path">String: LUN path.</param>
        /// <returns>String: LUN OS type.</returns>
        public static string GetLunOsType(NaFiler myFiler, String path)
        {
            LunListInfo myLunListInfo = new LunListInfo();
            myLunListInfo.Path = path;
            // retries if there are connection errors (like SSLPeerUnverifiedException)
            for (int i = 0; ; )
            {
                LunListInfoResult myLunListInfoResult = null;
                try
                {
                    myLunListInfoResult = myLunListInfo.Invoke(myFiler);
                    if (myLunListInfoResult.Errno == 0)
                    {
                        foreach (LunInfo one in myLunListInfoResult.Luns)
                        {
                            return one.MultiprotocolType;
                        }
                    }
                    break;
                }
                catch (NaConnectionException ex)
                {
                    if (i++ < maxRetries)
                    {
                        LogUtility.WriteLog(String.Format("Exception in GetLunOsType: {0} - error number = {1} - Number or retries = {2}", ex.Message, myLunListInfoResult != null ? myLunListInfoResult.Errno : -1, i));
                        System.Threading.Thread.Sleep(10 * 1000);
                        continue;  // retry
                    }
                    LogUtility.WriteLog("Exception in GetLunOsType: " + ex.Message);
                    throw ex;
                }
                catch (Exception ex)
                {
                    LogUtility.WriteLog("Exception in GetLunOsType: " + ex.Message);
                    throw ex;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Get next LUN id for initiator group of the filer.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="initiatorGroup">String: Initiator group.</param>
        /// <returns>Int: LUN id.</returns>
        private static int GetNextLunIdForInitiatorGroup(NaFiler myFiler, string initiatorGroup)
        {
            LunListInfo myLunListInfo = new LunListInfo();
            // This call and the map lookups in this method run without the connection retry loop
            // used elsewhere, so a connection error propagates straight to the caller.
            LunListInfoResult myLunListInfoResult = myLunListInfo.Invoke(myFiler);
            if (myLunListInfoResult.Errno == 0)
            {
                List<long?> lunList = new List<long?>();
                foreach (LunInfo one in myLunListInfoResult.Luns)
                {
                    // This issues one lun-map-list-info call per LUN on the filer, plus one igroup
                    // lookup per foreign mapping, so the cost grows with the number of LUNs and
                    // mappings.
                    LunApi.InitiatorGroupInfo[] iGroupList = GetLunMapListInfo(myFiler, one.Path);
                    if (iGroupList != null)
                    {
                        foreach (var init in iGroupList)
                        {
                            // only consider current initiator group and initiator group for LUN being added
                            if (init.InitiatorGroupName.Equals(initiatorGroup))
                            {
                                if (!lunList.Contains(init.LunId))
                                {
                                    lunList.Add(init.LunId);
                                }
                            }
                            else
                            {
                                // continue on to next init because this one is for a different MS host
                                // note this host could be the host for which we want to create
                                // the lun or it may be a different MS host with the same OS lun type.
                                // so we need to find the correct initiator group to see whether or
                                // not they share at least one initiator.  If they do we need to
                                // keep track of the LUN id and check it when we give out lun ids
                                try
                                {
                                    // Another igroup counts against the id space only if it shares
                                    // an initiator with the target igroup. A host that sees both
                                    // groups would otherwise get two LUNs with the same id.
                                    LunApi.InitiatorGroupInfo[] initGroups = GetIGroupInfos(myFiler, initiatorGroup);
                                    if (initGroups != null && initGroups.Length > 0)
                                    {
                                        foreach (var theInitGroup in initGroups)
                                        {
                                            if (InitiatorGroupsShareCommonInitiator(init, theInitGroup))
                                            {
                                                if (lunList.Contains(init.LunId))
                                                {
                                                    // we already have the lun id
                                                    // multiple hosts can have the same LUN 
                                                    // we don't need to process this for LUN ID.
                                                    break;
                                                }
                                                lunList.Add(init.LunId);
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch (NaException ex)
                                {
                                    LogUtility.WriteLog(ex.Message);
                                    // the initiator group may not exist for the host
                                    // that we are creating a LUN for.  If we give an error here the caller
                                    // will think that something wrong happened.  Thus, it is safer to log
                                    // exception and be done with it.
                                }
                            }
                        }
                    }
                }
                if (lunList.Count > 0)
                {
                    // Picks the smallest LUN id of 1 or more that is not already taken. For
                    // example, used ids {1, 2, 4} give 3. The int i is compared against the long?
                    // entries through implicit conversion. When no id is in use at all, the method
                    // falls through and returns -1, not 1.
                    for (int i = 1; ; )
                    {
                        if (lunList.Contains(i))
                        {
                            i++;
                        }
                        else
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// See whether initiator group 1 shares a common initiator with initiator group 2
        /// </summary>
        /// <param name="initiatorGroup1"></param>
        /// <param name="initiatorGroup2"></param>
        /// <returns>True if both passed in initiator groups share a common initiator or false if not.</returns>
        private static bool InitiatorGroupsShareCommonInitiator(LunApi.InitiatorGroupInfo initiatorGroup1, LunApi.InitiatorGroupInfo initiatorGroup2)
        {
            foreach (LunApi.InitiatorInfo initInfo1 in initiatorGroup1.Initiators)
            {
                foreach (LunApi.InitiatorInfo initInfo2 in initiatorGroup2.Initiators)
                {
                    // Initiator names are compared case-sensitively, so the same WWPN in a
                    // different case does not count as shared.
                    if (initInfo1.InitiatorName.Equals(initInfo2.InitiatorName))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Get LUN map list from the filer.
        /// </summary>
        /// <param name="myFiler">NaFiler: Filer.</param>
        /// <param name="lunPath">String: LUN path.</param>
        /// <returns>InitiatorGroupInfo[]: InitiatorGroupInfo array.</returns>
        private static LunApi.InitiatorGroupInfo[] GetLunMapListInfo(NaFiler myFiler, string lunPath)
        {
            LunApi.LunMapListInfo myLunMapListInfo = new LunApi.LunMapListInfo();
            myLunMapListInfo.Path = lunPath;
            // This uses the Lun namespace call without the retry loop, so connection errors
            // propagate; a non-zero errno returns null, which the caller skips.
            LunApi.LunMapListInfoResult myLunMapListInfoResult = myLunMapListInfo.Invoke(myFiler);
            if (myLunMapListInfoResult.Errno == 0)
            {
                return myLunMapListInfoResult.InitiatorGroups;
            }
            return null;
        }
    }
}
