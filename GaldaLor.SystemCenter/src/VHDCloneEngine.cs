/**
    VHDCloneEngine is derived class from CloneEngine.
    It is a concreate final clone engine that can clone the physical machine.
    */

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VirtualManager.SystemContracts;
using SubLUNCloneHelper;
using System.Threading;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Recives the request from initiator(eg. cmdlet,ps ise etc) to clone the specified objects of physical machines and rebases virtual machines in X no.
    /// </summary>
    public class VHDCloneEngine : CloneEngine
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VHDCloneEngine"/> class.
        /// </summary>
        public VHDCloneEngine()
        {
            bool aquiredMutex = false;
            bool createdNew = false;

            LogManager.Log("VHDCloneEngine::VHDCloneEngine-Enter");

            try
            {
                // Several engines, in this process or others, share one named mutex. Opening an
                // existing one keeps lun creation serialized across them.
                m_LUNCreateMutex = Mutex.OpenExisting("ONTAP_LUNCreate_Mutex");
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                LogManager.Log("VHDCloneEngine::LUNCreate Mutex not there, so creating new mutex.");
                aquiredMutex = true;
            }

            // A new mutex is created only when none could be opened. initiallyOwned is false, so
            // the constructor never holds it.
            if (aquiredMutex || m_LUNCreateMutex == null)
            {
                m_LUNCreateMutex = new Mutex(false, "ONTAP_LUNCreate_Mutex", out createdNew);
            }

            if (m_LUNCreateMutex == null)
            {
                LogManager.Log("VHDCloneEngine::Do not have a handle to LUNCreate_Mutex?");
            }
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="VHDCloneEngine"/> class.
        /// </summary>
        ~VHDCloneEngine()
        {
            // The mutex handle is closed only when the finalizer runs, so it stays open for the
            // life of the engine.
            if (m_LUNCreateMutex != null)
            {
                m_LUNCreateMutex.Close();
                m_LUNCreateMutex = null;
            }
        }

        /// <summary>
        /// Clone the physical VHDs and return a created response
        /// that contains specified VHDs that have been created
        /// </summary>
        /// <param name="request"> specification for the VHDs to create</param>
        /// <returns>ScCreateCloneResponse is a class which has the specification
        /// of the VHDs that have been created</returns>
        public override ScCreateCloneResponse Clone(ScCreateCloneRequest request)
        {
            ScCreateCloneResponse response = new ScCreateCloneResponse();
            LogManager.Log("VHDCloneEngine::Clone-Enter");
            LogManager.NotifyDebugEvent("VHDCloneEngine::Clone called");
            
            // When request is null, the request.Context call in the error call below throws a
            // NullReferenceException before any cleanup runs.
            if (request == null || request.AppObjects == null || request.AppObjects.Count <= 0)
            {
                ScExceptionHandler.ProcessScError(
                    "VHDCloneEngine::Clone: Invalid Input for create clone request.",
                    request.Context);
            }

            try
            {
                bool bCloneInSameLUN = true;

                if (request.Data != null)
                {
                    if (request.Data[ScCloneOptionsTags._clone_in_same_lun] != null)
                    {
                        bCloneInSameLUN = Convert.ToBoolean(request.Data[ScCloneOptionsTags._clone_in_same_lun].Value);
                    }
                }

                List<ScVHD> lstCloned = new List<ScVHD>();

                // Dictionary<ScLunPath,ScVHD> of each VHD cloned, and to which destination LUN it was cloned
                Dictionary<ScLunPath, List<ScVHD>> dictionaryClonedVHDs = new Dictionary<ScLunPath, List<ScVHD>>(); 

                // map for calculating lun size needed for each source lun
                Dictionary<ScLunPath, long> dictSourceLunSize = new Dictionary<ScLunPath, long>();

                // copy of dicSourceLunSize contains <szSourceLun, szTemplateGUID> pair
                // even for already created template, template VHD's guid is stored here
                Dictionary<ScLunPath, string> dictLUNVolumeGUID = new Dictionary<ScLunPath, string>(); 

                // host for each source lun
                Dictionary<ScLunPath, string> dictHostsSourceLuns = new Dictionary<ScLunPath, string>(); 

                // map from source LUN to unique destination LUN path <szSourceLun, szLUNCreatedDestination> pair
                Dictionary<ScLunPath, ScLunPath> dictClonedLunPaths = new Dictionary<ScLunPath, ScLunPath>();

                // clone destination lun for each source lun
                int iCloneIncrement = 0;
                string szGoldenImageLunPath = string.Empty;

                LogManager.Log("Working out size of lun to create for each source lun");
                LogManager.NotifyEvent("Calculating size of source luns to create");

                foreach (ScVHD entry in request.AppObjects)
                {
                    if (!dictSourceLunSize.ContainsKey(entry.LUNPath))
                    {
                        dictSourceLunSize.Add(entry.LUNPath, entry.VHDSize);
                        dictHostsSourceLuns.Add(entry.LUNPath, entry.Host);
                    }
                    else
                    {
                        long lVHDSize = 0;
                        // ignore the return value of this call;
                        dictSourceLunSize.TryGetValue(entry.LUNPath, out lVHDSize);
                        
                        lVHDSize += entry.VHDSize;
                        dictSourceLunSize[entry.LUNPath] = lVHDSize;
                    }
                }

                // STEP 1 : updating the dictionary<szSourceLunPath,szDestinationLun> specified for each source lun
                // create a separate lun for each vhd template that has to be cloned.
                // Mutex here to prevent simultaneously created luns from interfering with one another.
                foreach (KeyValuePair<ScLunPath, long> item in dictSourceLunSize)
                {
                    ScLun scClonedLun = null;
                    string szLunCreated = null;
                    bool bUniquePathFound = false;

                    // Picking the unique name and creating the lun must happen under one named,
                    // machine-wide mutex. Without it, another process or thread could read the
                    // same highest suffix and try to create the same lun path.
                    m_LUNCreateMutex.WaitOne();
                    try
                    {
                        szLunCreated = GetDestinationLunPath(item.Key.LunPath);

                        // Holds only the last source lun visited; the clone tasks take each source
                        // lun's base path from its own clone.
                        szGoldenImageLunPath = szLunCreated;

                        LogManager.Log("Obtain new unique lun path for clone of: " + item.Key.LunPath);
                        // Overwrites the "_clone" path with the numbered unique path.
                        // szGoldenImageLunPath above keeps the un-numbered form for the clone
                        // tasks.
                        int iLunCloneIncrement;
                        szLunCreated = CreateUniqueLunPathName(szLunCreated, item.Key.FilerName, out iLunCloneIncrement);
                        // The clone tasks number every source lun's clones from the highest
                        // suffix, so no task's lun name is already taken.
                        iCloneIncrement = Math.Max(iCloneIncrement, iLunCloneIncrement);
                        bUniquePathFound = !String.IsNullOrEmpty(szLunCreated);

                        szLunCreated = item.Key.FilerName + ":" + szLunCreated;

                        LogManager.Log("Full new destination lun path: " + szLunCreated);

                        string hostFromLunSource = string.Empty;
                        dictHostsSourceLuns.TryGetValue(item.Key, out hostFromLunSource);

                        long lLunCreateSize = 0;
                        if (bCloneInSameLUN)
                        {
                            // space for 2 * (1 + 0.15)* VHD size 
                            // + RAM size) for each clone
                           lLunCreateSize = (2 * item.Value + (item.Value * 15 / 100) + ((long)request.Template.Template.Memory) * 1024 * 1024) * request.NumberofClones;
                        }
                        else
                        {
                            // STEP 2 : creating lun specified in the dictionary<szLunSource,szLunDestination> as above
                            // space for 2 * (1 + 0.15)* VHD size 
                            // + RAM size)  
                            lLunCreateSize = (2 * item.Value + (item.Value * 15 / 100) + ((long)request.Template.Template.Memory) * 1024 * 1024);
                        }

                        LogManager.NotifyEvent("Creating new lun '" + szLunCreated + "' of size '" + lLunCreateSize.ToString() + "'");
                        LogManager.Log("Creating new lun '" + szLunCreated + "' of size '" + lLunCreateSize.ToString() + "'");

                        // check if the golden image host is same as server we want to create it on --> mount it there
                        // else create it somewhere then add a disks surface to present on the desired server
                        if(request.DestinationHost.Name.Equals(hostFromLunSource                                                             ,
                            StringComparison.OrdinalIgnoreCase))
                        {
                            scClonedLun = bUniquePathFound ? CreateLun(szLunCreated, lLunCreateSize, hostFromLunSource, request.MountPoint) : null;
                        }
                        else
                        {
                            scClonedLun = bUniquePathFound ? CreateLun(szLunCreated, lLunCreateSize, hostFromLunSource, string.Empty) : null;
                        }
                    }
                    finally
                    {
                        // Released in finally so a throw from the name lookup or CreateLun cannot
                        // leave the named mutex held by this thread.
                        m_LUNCreateMutex.ReleaseMutex();
                    }

                    // A lun with no volume GUID is treated as a failed create, because the GUID is
                    // later used as the root of every destination VHD path.
                    if (scClonedLun != null && !String.IsNullOrEmpty(scClonedLun.VolumeGUID))
                    {
                        LogManager.NotifyEvent("New lun creation succeeded");
                        string szVolumeGUID = scClonedLun.VolumeGUID;
                        LogManager.Log("Volume GUID of new lun: " + szVolumeGUID);
                        //add the key value pair of sourceLUN and destLUN
                        dictLUNVolumeGUID.Add(item.Key, szVolumeGUID);
                        ScLunPath destLunPath = new ScLunPath(szLunCreated);
                        dictClonedLunPaths.Add(item.Key, destLunPath);
                        dictLUNVolumeGUID.Add(destLunPath, szVolumeGUID);
                    }
                    else
                    {
                        // The failed path is recorded before cleanup so the half-created lun is
                        // deleted along with earlier ones.
                        if (bUniquePathFound)
                        {
                            ScLunPath destLunPath = new ScLunPath(szLunCreated);
                            dictClonedLunPaths.Add(item.Key, destLunPath);
                        }

                        LogManager.NotifyEvent("Failed to create new lun: " + szLunCreated);
                        LogManager.NotifyEvent("Starting cleanup of already created luns for this clone iteration");

                        List<ScLunPath> lunsToBeDeleted = new List<ScLunPath>();

                        foreach (KeyValuePair<ScLunPath, ScLunPath> kvp in dictClonedLunPaths)
                        {
                            lunsToBeDeleted.Add(kvp.Value);
                        }
                        DoCleanup(lunsToBeDeleted);
                        
                        ScExceptionHandler.ProcessScError(
                            "VHDCloneEngine::Clone: Failed to create Lun for first clone.",
                            request.Context);
                        // Returns an empty response after cleanup, which only matters if
                        // ProcessScError does not throw.
                        return response;
                    }
                }

                // Step 3: Iterate through all the VHDs selected as source VHDs and
                // work out their destination VHD path, and call CloneFile
                // if it succeeds, add this vhd to the new list that the clone task is to clone another NumofClones - 1 times
                string szCloneStatus = string.Empty;

                foreach (ScVHD vhd in request.AppObjects)
                {
                    string szLocalPath = string.Empty;
                    // szLocalPath is the new lun's volume GUID, used as the path prefix for the
                    // destination VHD file.
                    dictLUNVolumeGUID.TryGetValue(vhd.LUNPath, out szLocalPath);

                    string szDestinationVHDPath = GetDestinationVHDPath(vhd, szLocalPath, bCloneInSameLUN);
                    LogManager.Log("Generated new destination vhd path - " + szDestinationVHDPath);

                    ScLunPath destinationLunPath = null;
                    dictClonedLunPaths.TryGetValue(vhd.LUNPath, out destinationLunPath);
                    LogManager.Log("Calling DoSubLunClone with detination vhd path <" + szDestinationVHDPath + "> and destination lun path <" + destinationLunPath.LunPath + ">");

                    SCCloneIdInfo cloneIdInfo = null;

                    szCloneStatus = DoSubLunClone(vhd, szDestinationVHDPath, destinationLunPath.LunPath, out cloneIdInfo);

                    // DoSubLunClone reports failure as "failed" or "Error". Any other status,
                    // including "success" and "completed", counts as success.
                    if (!szCloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase) &&
                        !szCloneStatus.Equals("Error", StringComparison.OrdinalIgnoreCase) )
                    {
                        LogManager.Log("Clone was successful");
                        LogManager.NotifyEvent("Clone of source file succeeded");
                        // The name is changed to match the "_clone" file GetDestinationVHDPath
                        // just wrote. The change is made on the request's own ScVHD, so
                        // request.AppObjects now carries the new name.
                        if (bCloneInSameLUN)
                        {
                            // For destination VHD which is to be in same source VHDs LUN, append _clone to the end of VHD file name
                            if (VHDExtensionExists(vhd.Name))
                            {
                                string szVHDFileName = RemoveVHDExtension(vhd.Name);
                                vhd.Name = szVHDFileName + "_clone.vhd";
                            }
                            else
                            {
                                vhd.Name = vhd.Name + "_clone";
                            }
                        }

                        if (!dictionaryClonedVHDs.ContainsKey(destinationLunPath))
                        {
                            List<ScVHD> givenBySource = new List<ScVHD>();
                            givenBySource.Add(vhd);
                            dictionaryClonedVHDs.Add(destinationLunPath, givenBySource);
                        }
                        else
                        {
                            List<ScVHD> givenBySource;
                            dictionaryClonedVHDs.TryGetValue(destinationLunPath, out givenBySource);
                            givenBySource.Add(vhd);
                            dictionaryClonedVHDs[destinationLunPath] = givenBySource;
                        }
                    }
                    else
                    {
                        LogManager.Log("Clone failed: clearing clone status and deleting any already created luns");
                        ClearCloneStatus(cloneIdInfo, vhd.LUNPath.FilerName);

                        List<ScLunPath> lunsToBeDeleted = new List<ScLunPath>();

                        // Every destination lun created for this clone iteration is listed here,
                        // including those that have not received a clone yet. The lun for the
                        // failed VHD is deleted inside DoSubLunClone.
                        foreach (KeyValuePair<ScLunPath, ScLunPath> kvp in dictClonedLunPaths)
                        {
                            if (kvp.Value != destinationLunPath)
                                lunsToBeDeleted.Add(kvp.Value);
                        }
                        DoCleanup(lunsToBeDeleted);
                        ScExceptionHandler.ProcessScError(
                            "Clone of vhd file failed",
                            request.Context);
                        return response;
                    }
                }

                // Deep copies are taken of the first clone's VHDs before the clone tasks run,
                // because dictionaryClonedVHDs is passed by ref and the tasks may change it.
                Dictionary<ScLunPath, List<ScVHD>> dictVHDsbyDestinationLUN = new Dictionary<ScLunPath, List<ScVHD>>();

                foreach (KeyValuePair<ScLunPath, List<ScVHD>> kvp in dictionaryClonedVHDs)
                {
                    List<ScVHD> lstNew = new List<ScVHD>();
                    foreach (ScVHD obj in kvp.Value)
                    {
                        ScVHD vhd = obj.Clone() as ScVHD;
                        lstNew.Add(vhd);
                    }
                    dictVHDsbyDestinationLUN.Add(kvp.Key, lstNew);
                }

                // Create s specified number of clone creation tasks to generate clones
                for (uint iCloneCount = 1; iCloneCount < request.NumberofClones; iCloneCount++)
                {
                    LogManager.Log("Starting clone task for clone number " + (iCloneCount + 1).ToString());
                    LogManager.NotifyEvent("Cloning VHD's for clone count " + (iCloneCount + 1).ToString());

                    // Each task gets the next suffix after the one used for the first clone's lun.
                    iCloneIncrement++;
                    ScCloneTask cloneTask = new ScCloneTask(bCloneInSameLUN, ref dictionaryClonedVHDs, request.AppObjects, iCloneCount, iCloneIncrement, dictLUNVolumeGUID, szGoldenImageLunPath);
                    ScStatus scStatus = cloneTask.Execute();
                    LogManager.Log("VHDs bydest lun count = " + cloneTask.CloneTaskResponse.dicVHDsbyDestinationLUN.Count<KeyValuePair<ScLunPath, List<ScVHD>>>().ToString());
                    LogManager.Log("status = " + scStatus.ToString());

                    if (scStatus == ScStatus.Success && cloneTask.CloneTaskResponse.dicVHDsbyDestinationLUN.Count<KeyValuePair<ScLunPath, List<ScVHD>>>() > 0)
                    {
                        bool clearResults = false;
                        int iClonedBeforeTask = lstCloned.Count;
                        foreach (KeyValuePair<ScLunPath, List<ScVHD>> entry in cloneTask.CloneTaskResponse.dicVHDsbyDestinationLUN)
                        {
                            // With separate luns, each task's lun is connected to the destination
                            // host, and the VHD path is rebuilt from the volume GUID that
                            // connection returns.
                            if (!bCloneInSameLUN)
                            {
                                ScLun lun = ConnectLun(entry.Key, request.DestinationHost.Name, request.MountPoint);

                                if (lun != null && !string.IsNullOrEmpty(lun.VolumeGUID))
                                {
                                    LogManager.NotifyDebugEvent("Connect Lun succeeded for clone count " + (iCloneCount + 1).ToString());
                                    LogManager.Log("ConnectLun succeeded");
                                    foreach (ScVHD vhdClone in entry.Value)
                                    {
                                        ScVHD vhdCloned = vhdClone.Clone() as ScVHD;
                                        vhdCloned.LUNPath = entry.Key;
                                        string szVHDPath = string.Empty;

                                        if (VHDExtensionExists(vhdCloned.Name))
                                        {
                                            // The volume GUID string is used as a plain prefix, so
                                            // it is expected to end with a path separator.
                                            szVHDPath = lun.VolumeGUID + vhdCloned.Name;
                                        }
                                        else
                                        {
                                            szVHDPath = lun.VolumeGUID + vhdCloned.Name + ".vhd";
                                        }

                                        LogManager.Log("Adding cloned vhd with path - " + szVHDPath);
                                        vhdCloned.VHDPath = szVHDPath;
                                        lstCloned.Add(vhdCloned);
                                    }
                                }
                                else
                                {
                                    LogManager.NotifyDebugEvent("Connect Lun failed for clone count " + (iCloneCount + 1).ToString());
                                    LogManager.Log("ConnectLun failed");
                                    // On a failed connect, every lun from this task is deleted and
                                    // no further tasks run. VHDs already added to lstCloned from
                                    // this task's earlier luns are removed from the response.
                                    clearResults = true;
                                    break;
                                }
                            }
                            else
                            {
                                foreach (ScVHD vhdClone in entry.Value)
                                {
                                    ScVHD vhdCloned = vhdClone.Clone() as ScVHD;
                                    vhdCloned.LUNPath = entry.Key;
                                    lstCloned.Add(vhdCloned);
                                }
                            }
                        }
                        // Cloned VHDs this task already added are removed from lstCloned, and their
                        // luns are deleted.
                        if (clearResults)
                        {
                            LogManager.NotifyEvent("Clone number " + (iCloneCount + 1).ToString() + " failed");
                            lstCloned.RemoveRange(iClonedBeforeTask, lstCloned.Count - iClonedBeforeTask);
                            foreach (KeyValuePair<ScLunPath, List<ScVHD>> kvp in cloneTask.CloneTaskResponse.dicVHDsbyDestinationLUN)
                            {
                                DeleteLun(kvp.Key);
                            }
                            cloneTask.CloneTaskResponse.dicVHDsbyDestinationLUN.Clear();
                            // Clones from earlier iterations are kept; only this task's luns are
                            // removed.
                            break;
                        }
                    }
                    else
                    {
                        LogManager.NotifyEvent("Clone failed at iteration " + (iCloneCount + 1).ToString());
                        LogManager.Log("CloneTask failed at iteration - " + (iCloneCount + 1).ToString());
                        foreach (KeyValuePair<ScLunPath, List<ScVHD>> kvp in cloneTask.CloneTaskResponse.dicVHDsbyDestinationLUN)
                        {
                            DeleteLun(kvp.Key);
                        }

                        cloneTask.CloneTaskResponse.dicVHDsbyDestinationLUN.Clear();

                        break;
                    }
                }

                // This places the first clone's luns. The lun is moved when it was created on a
                // host other than the destination.
                foreach(KeyValuePair<ScLunPath, List<ScVHD>> kvp in dictVHDsbyDestinationLUN)
                {
                    string szClonedFromHost = string.Empty;
                    
                    // The source host comes from the first VHD. An empty list leaves it as an
                    // empty string, which is then compared with the destination host.
                    if(kvp.Value.Count<ScVHD>() > 0)
                    {
                        ScVHD firstVHD = kvp.Value[0];
                        szClonedFromHost = firstVHD.Host;
                        LogManager.Log("VHD host - " + szClonedFromHost);
                    }
                    LogManager.Log("Destination host - " + request.DestinationHost.Name);

                    if (!UtilityHelper.IsHostTheSame(request.DestinationHost.Name, szClonedFromHost))
                    {
                        string szLocalPath = string.Empty;
                        dictLUNVolumeGUID.TryGetValue(kvp.Key, out szLocalPath);

                        LogManager.NotifyEvent("Connecting luns for clone iteration 1 to destination host");
                        LogManager.Log("Disconnect lun " + kvp.Key.LunPath + " from " + szClonedFromHost);
                        LogManager.Log("Disconnecting from mountpoint " + szLocalPath);
                        // The lun is disconnected from the source host's mount before it is
                        // connected to the destination, so it is never presented to both hosts.
                        DisconnectLun(kvp.Key, szClonedFromHost, szLocalPath);
                        LogManager.Log("connect lun " + kvp.Key.LunPath + " to " + request.DestinationHost.Name);
                        ScLun lunCloneIteration1 = ConnectLun(kvp.Key, request.DestinationHost.Name, request.MountPoint);

                        if (lunCloneIteration1 != null && !string.IsNullOrEmpty(lunCloneIteration1.VolumeGUID))
                        {
                            LogManager.NotifyEvent("Connecting luns for clone iteration 1 to destination host - succeeded");
                            LogManager.Log("ConnectLun succeeded");
                            foreach (ScVHD vhdClone in kvp.Value)
                            {
                                ScVHD vhdCloned = vhdClone.Clone() as ScVHD;
                                vhdCloned.LUNPath = kvp.Key;
                                string szVHDPath = string.Empty;

                                if (VHDExtensionExists(vhdCloned.Name))
                                {
                                    szVHDPath = lunCloneIteration1.VolumeGUID + vhdCloned.Name;
                                }
                                else
                                {
                                    szVHDPath = lunCloneIteration1.VolumeGUID + vhdCloned.Name + ".vhd";
                                }

                                LogManager.Log("Adding cloned vhd with path - " + szVHDPath);
                                vhdCloned.VHDPath = szVHDPath;
                                lstCloned.Add(vhdCloned);
                            }
                        }
                        else
                        {
                            LogManager.NotifyEvent("Failed to connect luns for clone iteration 1 to destination host");
                            LogManager.Log("ConnectLun failed");
                            ScExceptionHandler.ProcessScError(
                            "Failed to connect luns for clone iteration 1 to destination host",
                            request.Context);
                            // Stops placing the remaining first-clone luns, but the response is
                            // still built from whatever is in lstCloned.
                            break;
                        }

                    }
                    else
                    {
                        // Finds the source lun whose destination is this lun, so the volume GUID
                        // recorded at creation can serve as the root when no mount point was
                        // given.
                        foreach (KeyValuePair<ScLunPath, ScLunPath> kvpDestinationPath in dictClonedLunPaths)
                        {
                            if (kvp.Key.LunPath == kvpDestinationPath.Value.LunPath)
                            {
                                string szVHDPathRoot = string.Empty;
                                string szMountPoint = string.Empty;
                                dictLUNVolumeGUID.TryGetValue(kvpDestinationPath.Key, out szMountPoint);
                                // An explicit mount point takes priority over the volume GUID as
                                // the path root.
                                if (!string.IsNullOrEmpty(request.MountPoint))
                                {
                                    szVHDPathRoot = request.MountPoint;
                                }
                                else
                                {
                                    szVHDPathRoot = szMountPoint;
                                }
                                foreach (ScVHD vhdClone in kvp.Value)
                                {
                                    ScVHD vhdCloned = vhdClone.Clone() as ScVHD;
                                    vhdCloned.LUNPath = kvp.Key;
                                    string szVHDPath = string.Empty;

                                    if (VHDExtensionExists(vhdCloned.Name))
                                    {
                                        szVHDPath = szVHDPathRoot + vhdCloned.Name;
                                    }
                                    else
                                    {
                                        szVHDPath = szVHDPathRoot + vhdCloned.Name + ".vhd";
                                    }
                                    LogManager.Log("Adding cloned vhd with path - " + szVHDPath);
                                    vhdCloned.VHDPath = szVHDPath;
                                    lstCloned.Add(vhdCloned);
                                }

                                break;
                            }
                        }
                    }
                }

                // Reached even after a partial failure in the loops above, so the response may
                // list fewer VHDs than requested.
                response = PrepareCloneResponse(lstCloned);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::Clone.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::Clone.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::Clone-Exit");
            }

            return response;
        }

        /// <summary>
        /// Clears the clone status.
        /// </summary>
        /// <param name="cloneIdInfo">The clone id info.</param>
        /// <param name="FilerName">Name of the filer.</param>
        private void ClearCloneStatus(SCCloneIdInfo cloneIdInfo, string FilerName)
        {
            LogManager.Log("VHDCloneEngine::ClearCloneStatus-Enter");

            try
            {
                ScCloneClearRequest request = new ScCloneClearRequest();
                // cloneIdInfo may still be the empty one set at the start of DoSubLunClone, so the
                // clear request can carry default ids.
                request.CloneIdInfo.iCloneOpId = cloneIdInfo.iCloneOpId;
                request.CloneIdInfo.szVolumeUuid = cloneIdInfo.szVolumeUuid;
                OntapStorageManager storageManager = new OntapStorageManager(FilerName);
                storageManager.SCCloneClear(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::ClearCloneStatus.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::ClearCloneStatus.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::ClearCloneStatus-Exit");
            }
        }
        

        /// <summary>
        /// calls the ONTAP API -plugin-vds-disconnect-storage to disconnect the specified lun from the host
        /// </summary>
        /// <param name="scLunPath">The scLun Path.</param>
        /// <param name="szHost">The szHost.</param>
        /// <param name="szMountpoint">The szMountpoint.</param>
        private void DisconnectLun(
            ScLunPath scLunPath,
            string szHost,
            string szMountpoint)
        {
            // The log line names ConnectLun even though this is DisconnectLun.
            LogManager.Log("VHDCloneEngine::ConnectLun-Enter");
            
            try
            {
                ScDisconnectStorageRequest request = new ScDisconnectStorageRequest();
                request.AppInstance = new ScAppInstance("Disconnect-Storage", "cmdlet");
                request.LunPath = scLunPath;
                request.Server = szHost;
                request.MountPoint = szMountpoint;

                ScProvisioningServiceManager provisioningServiceManager = new ScProvisioningServiceManager();
                provisioningServiceManager.DisconnectStorage(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::DisconnectLun.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::DisconnectLun.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::DisconnectLun-Exit");
            }
        }

        /// <summary>
        /// Deletes each of the specified luns.
        /// </summary>
        /// <param name="lunsToDelete">The luns to delete.</param>
        private void DoCleanup(List<ScLunPath> lunsToDelete)
        {
            LogManager.Log("VHDCloneEngine::DoCleanup-Enter");
            
            try
            {
                foreach (ScLunPath lunPath in lunsToDelete)
                {
                    LogManager.Log("Deleting lun: " + lunPath.LunPath);
                    DeleteLun(lunPath);
                }
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::DoCleanup.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::DoCleanup.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::DoCleanup-Exit");
            }
        }

        /// <summary>
        /// Does the sub lun clone.
        /// </summary>
        /// <param name="vhd">The vhd.</param>
        /// <param name="szDestinationVHDPath">The szDestinationVHDPath.</param>
        /// <param name="szDestinationLunPath">The szDestinationLunPath.</param>
        /// <param name="cloneIdInfo">out value: the id info of the clone operation.</param>
        /// <returns>
        /// strings whether cloning operation has succeeded
        /// </returns>
        private string DoSubLunClone(ScVHD vhd, string szDestinationVHDPath, string szDestinationLunPath, out SCCloneIdInfo cloneIdInfo)
        {
            LogManager.Log("VHDCloneEngine::DoSubLunClone-Enter");
            // "Error" stays the result unless a clone start is attempted, so CloneFile failures or
            // a null range list fall through to cleanup.
            string szCloneStatus = "Error";
            string szCloneFailureReason = string.Empty;
            cloneIdInfo = new SCCloneIdInfo();
            ScSystemCliResponse cloneStartResult;

            try
            {
                List<LBARangeCloneInput> lstLBARangesToBeCloned = null;

                LogManager.NotifyEvent("Retrieving block range for source file '" + vhd.VHDPath);
                // STEP 1: call SubLUNCloning DLL
                // CloneFile method will return the lba range that is to be cloned.
                // file is the source VHD path which is to be cloned
                // destination is the destination VHD path to which VHD has to be cloned
                LogManager.Log(
                    "Calling CloneFile with SrcPath '" + vhd.VHDPath + "' and destPath '" + szDestinationVHDPath + "'");
                
                SubLUNCloneHelper.CSubLUNCloneHelper helper = SubLUNCloneHelper.CSubLUNCloneHelper.GetUniqueInstance();

                SubLUNCloneHelper.SCResult result = helper.CloneFile(vhd.VHDPath, szDestinationVHDPath, out lstLBARangesToBeCloned);

                // Either a failed result or a nonzero error code stops the clone, because the two
                // may disagree.
                if (result.Failed() || 0 != result._errorCode)
                {
                    LogManager.NotifyEvent("Failed cloning source file '" + vhd.VHDPath + "' to destination '" + szDestinationVHDPath + "'");
                    LogManager.NotifyDebugEvent("VHDCloneEngine::DoSubLUNClone: CloneFile failed - reason :" + result._message);
                }
                else if (null == lstLBARangesToBeCloned)
                {
                    LogManager.NotifyEvent("Failed cloning source file '" + vhd.VHDPath + "' to destination '" + szDestinationVHDPath + "'");
                    LogManager.NotifyDebugEvent("VHDCloneEngine::DoSubLUNClone: CloneFile failed: NULL block range returned");
                }
                else
                {
                    LogManager.Log("CloneFile succeeded");
                    LogManager.NotifyEvent("Block range returned successfully");

                    // STEP 2: clone the LBA ranges to the destination lun
                    cloneStartResult = DoCloneStart(vhd, szDestinationVHDPath, szDestinationLunPath, lstLBARangesToBeCloned);

                    if (cloneStartResult != null)
                    {
                        string szCloneId = string.Empty;
                        long nCloneId = 0;
                        LogManager.NotifyDebugEvent("Clone-start results: " + cloneStartResult.Output);

                        // Without a clone id there is nothing to poll, so the operation is treated
                        // as failed.
                        szCloneId = ParseSystemCliOutputForCloneId(cloneStartResult.Output);
                        LogManager.Log("Clone id = " + szCloneId);

                        if (!String.IsNullOrEmpty(szCloneId))
                        {
                            nCloneId = long.Parse(szCloneId);

                            ScCloneListStatusRequest scCloneListStatusRequest = new ScCloneListStatusRequest();
                            cloneIdInfo = new SCCloneIdInfo();
                            // STEP 3: Now based on the status of the clone keep checking, when clone is complete on VJet end            
                            while (true)
                            {                                
                                // create a new ONTAP storage manager to avoid data coruption during multithreaded operations
                                OntapStorageManager storageManager = new OntapStorageManager(vhd.LUNPath.FilerName);
                                ScCloneListStatusResponse cloneListStatusResponse = storageManager.SCCloneListStatus(scCloneListStatusRequest);
                                if (cloneListStatusResponse.APIStatus.szStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                                {
                                    // A list without this clone (or an empty one) is taken to mean
                                    // the clone has finished and been removed from the list, so it
                                    // counts as success.
                                    if (!cloneListStatusResponse.OpInfoList.Any(item => item.cloneIdInfo.iCloneOpId == nCloneId))
                                    {
                                        szCloneStatus = "success";
                                        break;
                                    }

                                    foreach (SCOpInfo item in cloneListStatusResponse.OpInfoList)
                                    {
                                        if (item.cloneIdInfo.iCloneOpId == nCloneId)
                                        {
                                            cloneIdInfo.iCloneOpId = item.cloneIdInfo.iCloneOpId;
                                            cloneIdInfo.szVolumeUuid = item.cloneIdInfo.szVolumeUuid;
                                            szCloneStatus = item.szCloneState;
                                            szCloneFailureReason = item.szReason;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    szCloneStatus = "failed";
                                    break;
                                }
                                // A status other than "completed", "failed" or "halted" keeps the
                                // loop polling.
                                if (szCloneStatus.Equals("completed", StringComparison.OrdinalIgnoreCase)){
                                    break;
                                }
                                // I add this check as the operation will go on forever in case of failure
                                // but ideally we should never come to this situation as we use ONTAP api's( calls) to clone
                                else if (szCloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase))
                                {
                                    break;
                                }
                                else if (szCloneStatus.Equals("halted", StringComparison.OrdinalIgnoreCase))
                                {
                                    szCloneStatus = "failed";
                                    break;
                                }
                            }
                        }
                        else
                        {
                            LogManager.NotifyEvent("Clone of source VHD file '" + vhd.VHDPath + "' failed");
                            // communicating failure to cmdlet
                            LogManager.Log(
                                "VHDCloneEngine:DoSubLunClone : Clone start failed - " +
                                szCloneFailureReason
                                );
                            szCloneStatus = "failed";
                        }

                        // This check is case-sensitive, unlike the cleanup check below, so a
                        // "Failed" state reported by the array does not clear the clone status
                        // here.
                        if (szCloneStatus.Equals("failed"))
                        {
                            LogManager.NotifyEvent("Clone of source VHD file '" + vhd.VHDPath + "' failed");
                            // communicating failure to cmdlet
                            LogManager.Log(
                                "VHDCloneEngine:DoSubLunClone : Clone start failed - " +
                                szCloneFailureReason
                                );
                            LogManager.Log("Clone failed: clearing clone status");
                            ClearCloneStatus(cloneIdInfo, vhd.LUNPath.FilerName);
                        }
                    }                    
                }
                // clean up the destination lun on failure
                if (szCloneStatus.Equals("Error", StringComparison.OrdinalIgnoreCase) || szCloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase))
                {
                    List<ScLunPath> LunsToDelete = new List<ScLunPath>();
                    // The filer name is put back in front, because ScLunPath is built from the
                    // "filer:path" form used at creation.
                    ScLunPath lunToDelete = new ScLunPath(vhd.LUNPath.FilerName + ":" + szDestinationLunPath);

                    LogManager.NotifyEvent("Deleting lun " + lunToDelete.LunPath);
                    LunsToDelete.Add(lunToDelete);
                    DoCleanup(LunsToDelete);
                    // If ProcessScError throws, the outer catch only logs it, and the method still
                    // returns the failed status.
                    ScExceptionHandler.ProcessScError("Clone of vhd file failed");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so the caller sees only the status
                // string.
                LogManager.NotifyEvent("VHDCloneEngine::DoSubLUNClone failed reason :" + ex.Message);
            }
            catch
            {
                LogManager.NotifyEvent(
                    "An error occured while executing the VHDCloneEngine::DoSubLUNClone.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::DoSubLUNClone-Exit");
            }

            return szCloneStatus;
        }

        /// <summary>
        /// Does the clone start.
        /// </summary>
        /// <param name="vhd">The vhd.</param>
        /// <param name="szDestinationVHDPath">The szDestinationVHDPath.</param>
        /// <param name="szDestinationLun">The szDestinationLun.</param>
        /// <param name="lstLBARangesToBeCloned">The lstLBARangesToBeCloned.</param>
        /// <returns></returns>
        private ScSystemCliResponse DoCloneStart(
            ScVHD vhd,
            string szDestinationVHDPath,
            string szDestinationLun,
            List<LBARangeCloneInput> lstLBARangesToBeCloned)
        {
            LogManager.Log("VHDCloneEngine::DoCloneStart-Enter");
            ScSystemCliResponse response = null;
            try
            {
                // call the ONTAP passthru api - system cli - clone start
                // clone start operation:
                // "clone start <sourceLun> <destinationLun> -r <range> <range> ..."
                // each block range is passed as a separate argument
                ScSystemCliRequest request = new ScSystemCliRequest();
                // 5 for the 5 initial args and then add the number of block ranges passed to the clone start
                int tempCount = lstLBARangesToBeCloned.Count<LBARangeCloneInput>();
                tempCount += 5;
                string[] args = new string[tempCount];
                args[0] = "clone";
                args[1] = "start";
                args[2] = vhd.LUNPath.LunPath;
                args[3] = szDestinationLun;   
                args[4] = "-r";
                int counter = 5;
                // for each block range passed, title it in format: "<source block number>:<destination block number>:<blockcount>"
                foreach (LBARangeCloneInput lbaRange in lstLBARangesToBeCloned)
                {
                    // Each range is written as source block:destination block:block count. For
                    // example, source 100, destination 0 and count 50 give "100:0:50".
                    args[counter] = lbaRange.nSrcBlockNumber.ToString() + ":" + lbaRange.nDestinationBlockNumber.ToString() + ":" + lbaRange.nBlockCount.ToString();
                    LogManager.Log("passing block range '" + args[counter] + "' to clone start");
                    counter++;
                }

                LogManager.NotifyEvent("Cloning source file '" + vhd.VHDPath + "'");
                LogManager.Log("Cloning source file '" + vhd.VHDPath +
                                "' to destination '" + szDestinationVHDPath + "'");
                request.ArgsArr = args;
                OntapStorageManager storageManager = new OntapStorageManager(vhd.LUNPath.FilerName);
                response = storageManager.SCSystemCli(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("VHDCloneEngine::DoCloneStart failed reason :" + ex.Message);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::DoCloneStart.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::DoCloneStart-Exit");
            }

            return response;
        }

        /// <summary>
        /// Deletes the lun.
        /// </summary>
        /// <param name="lunPath">The lun path.</param>
        private void DeleteLun(ScLunPath lunPath)
        {
            LogManager.Log("VHDCloneEngine::DeleteLun-Enter");

            try
            {
                ScDeleteStorageRequest request = new ScDeleteStorageRequest();
                request.AppInstance = new ScAppInstance("Delete-Storage", "cmdlet");
                request.LunPath = lunPath;
                // The delete request names the local machine as the server, whichever host the lun
                // was connected to.
                request.Server = System.Net.Dns.GetHostName();

                ScProvisioningServiceManager provisioningServiceManager = new ScProvisioningServiceManager();
                provisioningServiceManager.DeleteStorage(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::DeleteLun.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::DeleteLun.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::DeleteLun-Exit");
            }
        }

        /// <summary>
        /// Parses the system CLI output for clone id.
        /// </summary>
        /// <param name="strOutput">The strOutput.</param>
        /// <returns>clone operation id</returns>
        public string ParseSystemCliOutputForCloneId(string strOutput)
        {
            LogManager.Log("VHDCloneEngine::ParseSystemCliOutputForCloneId-Enter");

            string szCloneOpId = string.Empty;
            try
            {
                // Output without "successfully" gives an empty id, which DoSubLunClone treats as a
                // failed start.
                if (strOutput.Contains("successfully"))
                {
                    int outputLength = strOutput.Length;
                    int IdStart = strOutput.IndexOf("ID:");
                    // The 4 skips "ID:" plus one following character. Output of "... successfully.
                    // ID: 123." yields "123", the text up to the next '.'.
                    int substringLength = outputLength - (IdStart + 4);
                    string cloneIDStringAndExcess = strOutput.Substring((IdStart + 4), substringLength);
                    // The id must end with a '.'. Without one, IndexOf returns -1, Substring
                    // throws, and the error goes to ProcessScError.
                    cloneIDStringAndExcess = cloneIDStringAndExcess.Substring(0, cloneIDStringAndExcess.IndexOf('.'));

                    szCloneOpId = cloneIDStringAndExcess;
                }
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the VHDCloneEngine::ParseSystemCliOutputForCloneId.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the VHDCloneEngine::ParseSystemCliOutputForCloneId.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::ParseSystemCliOutputForCloneId-Exit");
            }
            return szCloneOpId;
        }        
        

        /// <summary>
        /// Gets the destination lun path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>destinationlunpath with '_clone' attached to the source path</returns>
        private string GetDestinationLunPath(string path)
        {
            return path + "_clone";
        }

        /// <summary>
        /// Gets the destination VHD path.
        /// </summary>
        /// <param name="vhd">The vhd.</param>
        /// <param name="szLocalPath">The szLocalPath.</param>
        /// <param name="bCloneInSameLUN">if set to <c>true</c> [b clone in same LUN].</param>
        /// <returns>
        /// destination vhd path
        /// </returns>
        private string GetDestinationVHDPath(ScVHD vhd, string szLocalPath, bool bCloneInSameLUN)
        {
            //if cloned is to be in sameLUN, destVHD contains '_clone' appended
            if (bCloneInSameLUN)
            {
                string vhdFilenameRoot = vhd.Name;

                if (VHDExtensionExists(vhd.Name))
                {
                    vhdFilenameRoot = RemoveVHDExtension(vhd.Name);
                }
                // With a VHD in the same lun, the clone is written beside the source as
                // "<name>_clone.vhd", so the source file is never overwritten.
                return szLocalPath + vhdFilenameRoot  + "_clone.vhd";
            }
            
            // else cloned vhd retains the same name as the source vhd
            if (VHDExtensionExists(vhd.Name))
            {
                // In a separate lun the clone keeps the source file name, because it lands on a
                // different volume.
                return szLocalPath + vhd.Name;
            }
            
            return szLocalPath + vhd.Name + ".vhd";
        }

        /// <summary>
        /// Removes the VHD extension.
        /// </summary>
        /// <param name="szVHDName">Name of the sz VHD.</param>
        /// <returns> the name of the vhd without its default extension</returns>
        private string RemoveVHDExtension(string szVHDName)
        {
            string szVHDFileName = string.Empty;
            // Everything after the first '.' is removed, so "web.server.vhd" becomes "web" and the
            // clone is named "web_clone.vhd".
            int vhdStart = szVHDName.IndexOf(".");
            szVHDFileName = szVHDName.Substring(0, vhdStart);
            return szVHDFileName;
        }

        /// <summary>
        /// Esures the VHD extension.
        /// </summary>
        /// <param name="szVHDName">Name of the sz VHD.</param>
        /// <returns>true is the vhd has the vhd extension, otherwise returns false</returns>
        private bool VHDExtensionExists(string szVHDName)
        {
            bool retval = false;
            // This is a case-sensitive substring test, not a suffix check, so "a.VHD" counts as
            // having no extension and "x.vhdx" counts as having one.
            if (szVHDName.Contains(".vhd"))
            {
                retval = true;
            }
            return retval;
        }

        /// <summary>
        /// Connects the lun.
        /// </summary>
        /// <param name="scLunPath">The sc lun path.</param>
        /// <param name="szHost">The sz host.</param>
        /// <param name="MountPoint">The mount point.</param>
        /// <returns>ScLun object - client version of the Ontap LUN object</returns>
        private ScLun ConnectLun(ScLunPath scLunPath, string szHost, string MountPoint)
        {
            LogManager.Log("VHDCloneEngine::ConnectLun-Enter");

            try
            {
                ScConnectStorageRequest request = new ScConnectStorageRequest();
                request.AppInstance = new ScAppInstance("Connect-Storage", "cmdlet");
                request.LunPath = scLunPath;
                request.Server = szHost;
                request.MountPoint = MountPoint;

                ScProvisioningServiceManager provisioningServiceManager = new ScProvisioningServiceManager();
                ScConnectStorageResponse response = provisioningServiceManager.ConnectStorage(request);

                // A null Lun, or a Lun without a volume GUID, is treated as a failed connect by
                // every caller.
                return response.Lun;
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::ConnectLun.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::ConnectLun.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::ConnectLun-Exit");
            }

            return null;
        }

        /// <summary>
        /// Creates the lun.
        /// </summary>
        /// <param name="szStoragePath">The szStoragePath.</param>
        /// <param name="lLunSize">The lLunSize.</param>
        /// <param name="szHost">The host.</param>
        /// <param name="MountPoint">The mount point.</param>
        /// <returns></returns>
        private ScLun CreateLun(string szStoragePath, long lLunSize, string szHost, string MountPoint)
        {
            LogManager.Log("VHDCloneEngine::CreateLun-Enter");

            try
            {
                ScLunPath scLunPath = new ScLunPath(szStoragePath);

                ScLunSize scLunSize = new ScLunSize();
                scLunSize.Size = lLunSize;

                ScCreateStorageRequest request = new ScCreateStorageRequest();
                request.AppInstance = new ScAppInstance("New-Storage", "cmdlet");
                request.LunPath = scLunPath;
                request.LunSize = scLunSize;
                request.Server = szHost;
                request.MountPoint = MountPoint;
                // Thin provisioning keeps the large size reservation (2.15 × VHD size plus memory,
                // per clone) from taking up real space until blocks are written.
                request.bSpaceReserved = false; // always thin provision the created LUNS for cloning

                ScProvisioningServiceManager provisioningServiceManager = new ScProvisioningServiceManager();
                ScCreateStorageResponse response = provisioningServiceManager.CreateStorage(request);

                return response.Lun;
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::CreateLun.", ex);
                LogManager.Log(
                    "VHDCloneEngine::CreateLun" + szStoragePath + "failed.");
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::CreateLun.");
                LogManager.Log(
                    "VHDCloneEngine::CreateLun" + szStoragePath + "failed.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::CreateLun-Exit");
            }

            // Null tells the caller the create failed, and Clone then cleans up.
            return null;
        }

        /// <summary>
        /// Prepares the clone response.
        /// </summary>
        /// <param name="cloneVHDs">The clone VHDs.</param>
        /// <returns>ScCreateCloneResponse object for the ScVHDs passed in</returns>
        private ScCreateCloneResponse PrepareCloneResponse(List<ScVHD> cloneVHDs)
        {
            ScCreateCloneResponse response = new ScCreateCloneResponse();
            LogManager.Log("VHDCloneEngine::PrepareCloneResponse-Enter");
            try
            {
                foreach (ScVHD vhd in cloneVHDs)
                {
                    response.ClonedObjects.Add(vhd as ScObject);
                }
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::PrepareCloneResponse.", ex);
            }
            catch
            {
                ScExceptionHandler.ProcessScError(
                    "An error occured while executing the VHDCloneEngine::PrepareCloneResponse.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::PrepareCloneResponse-Exit");
            }

            return response;
        }

        /// <summary>
        /// validate that LUNNames are unique
        /// </summary>
        /// <param name="szFilerName">Name of the sz filer.</param>
        /// <param name="szLunPath">The sz lun path.</param>
        /// <param name="validateMessage">The validation message.</param>
        /// <returns> true if the lun names are unique</returns>
        private bool IsCloneLUNNamesUnique(
            string szFilerName,
            string szLunPath,
            out string validateMessage)
        {
            LogManager.Log("VHDCloneEngine::IsCloneLUNNamesUnique-Enter");
            bool ret = true;
            validateMessage = string.Empty;

            try
            {
                ScLunListInfoRequest request = new ScLunListInfoRequest();
                // create a new ONTAP storage manager to avoid data coruption during multithreaded operations
                OntapStorageManager storageManager = new OntapStorageManager(szFilerName);
                request.LunPath = szLunPath;
                ScLunListInfoResponse response = storageManager.SCLunListInfo(request);
                if (response.LunListInfo.Count() > 0)
                {
                    ret = false;
                }
            }
            catch (Exception ex)
            {
                validateMessage = ex.Message;
                // This specific error means the path is free, so the name is unique. Any other
                // exception leaves ret as true but records the message.
                if (ex.Message.Equals("No such LUN exists", StringComparison.OrdinalIgnoreCase))
                {
                    ret = true;
                }
                else
                {
                    LogManager.Log(String.Format("An error occured while executing the VHDCloneEngine::IsCloneLUNNamesUnique {0}", ex.Message));
                }
            }
            catch
            {
                ret = false;
                LogManager.Log(
                    "An error occured while executing the VHDCloneEngine::IsCloneLUNNamesUnique.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::IsCloneLUNNamesUnique-Exit");
            }

            return ret;
        }

        /// <summary>
        /// Creates the name of the unique lun path.
        /// </summary>
        /// <param name="szSourceLunPath">The sz source lun path.</param>
        /// <param name="szFilerName">Name of the sz filer.</param>
        /// <returns>a new destination lun path</returns>
        // iLunCloneIncrement is a parameter to be passed to the constructor for cloneVHDtask
        // iLunCloneIncrement is a member variable of the clone VHD task, and is an incremental representation
        // of each iteration for the clone similar to iCloneCount
        private string CreateUniqueLunPathName(
            string szSourceLunPath,
            string szFilerName,
            out int iLunCloneIncrement)
        {
            string szDestinationLunPath = string.Empty;
            iLunCloneIncrement = 0;
            LogManager.Log("VHDCloneEngine::CreateUniqueLunPathName-Enter");

            try
            {
                LogManager.Log("Creating unique lun path for destination lun");
                ScLunListInfoRequest request = new ScLunListInfoRequest();
                // create a new ONTAP storage manager to avoid data coruption during multithreaded operations
                OntapStorageManager storageManager = new OntapStorageManager(szFilerName);
                // The request carries no path, so the listing covers every lun on the filer, and
                // the prefix match below picks out earlier clones of this source.
                ScLunListInfoResponse response = storageManager.SCLunListInfo(request);

                if (response.APIStatus.szStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    int iHighestCloneCount = 0;
                    foreach (SCLunInfo item in response.LunListInfo)
                    {
                        // Only paths longer than the source path count as earlier clones; a path
                        // of equal length is either the source lun itself or an unrelated lun, and
                        // neither affects the increment.
                        if (item.szPath.Length == szSourceLunPath.Length)
                        {
                            if (item.szPath.CompareTo(szSourceLunPath) == 0)
                            {
                                // this is the source lun, dont try to increment, carry on
                            }
                        }
                        else 
                        {
                            if (item.szPath.Length > szSourceLunPath.Length) 
                            {
                                if (item.szPath.StartsWith(szSourceLunPath))
                                {
                                    // The suffix after the last underscore is parsed as the clone
                                    // number. For "/vol/v1/lun_clone_3" that gives 3, and the new
                                    // path becomes "..._clone_4". A longer path whose text after
                                    // the last underscore is not numeric is skipped.
                                    int iIncremented = item.szPath.LastIndexOf('_');
                                    string szIncrement = item.szPath.Substring(iIncremented + 1, (item.szPath.Length - (iIncremented + 1)));
                                    int iParsedIncrement;
                                    if (int.TryParse(szIncrement, out iParsedIncrement) && iParsedIncrement > iHighestCloneCount)
                                    {
                                        iHighestCloneCount = iParsedIncrement;
                                    }
                                }
                            }
                        }
                    }

                    // One above the highest suffix found, so the first clone of a lun with no
                    // earlier clones gets "_1".
                    iHighestCloneCount++;
                    szDestinationLunPath = szSourceLunPath + "_" + iHighestCloneCount.ToString();
                    LogManager.Log("New unique destination lun path: " + szDestinationLunPath);
                    // Handed back so the caller can pass a running increment to later clone tasks.
                    // It stays 0 if the listing call did not pass.
                    iLunCloneIncrement = iHighestCloneCount;
                }
                else
                {
                    LogManager.Log(String.Format("Failed to execute call to LunListInfo in VHDCloneEngine::CreateUniqueLunPathName"));
                }
            }
            catch (Exception ex)
            {
                LogManager.Log(
                    String.Format("An error occured while executing the VHDCloneEngine::CreateUniqueLunPathName {0}", ex.Message));
            }
            catch
            {
                LogManager.Log(
                    "An error occured while executing the VHDCloneEngine::CreateUniqueLunPathName.");
            }
            finally
            {
                LogManager.Log("VHDCloneEngine::CreateUniqueLunPathName-Exit");
            }

            return szDestinationLunPath;
        }

        /// <summary>
        /// Gets the Request.
        /// </summary>
        /// <value>The Request.</value>
        public ScCreateCloneRequest Request
        {
            get
            {
                return m_Request;
            }
        }

        #region protected variables

        /// <summary>
        /// Request variable.
        /// </summary>
        protected ScCreateCloneRequest m_Request;

        /// <summary>
        /// The LUN create mutex.
        /// </summary>
        protected System.Threading.Mutex m_LUNCreateMutex;

        #endregion
    }
}
