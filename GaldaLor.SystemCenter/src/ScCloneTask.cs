/*
 * Runs one clone iteration over a map of source LUNs to the VHDs they hold, in one of two ways:
 * copying each VHD file within its own LUN through sub-LUN block-range cloning, or copying each
 * whole LUN to a new LUN named from an increment. Run walks a snapshot of that map and records
 * each successful result in the response, keyed by destination LUN; any LUN that yields nothing
 * marks the task failed. Both paths start a clone on the storage controller and then poll its
 * clone status list until this clone reports completed or failed. The whole-LUN path swaps the
 * source key in the shared map for the new LUN, so the caller's map then points the next iteration
 * at the copy.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using GaldaLor.SystemCenter;
using GaldaLor.SystemCenter.SubLUNCloneHelper;
using System.Net;
using GaldaLor.SystemCenter.CommonHelper;

namespace GaldaLor.SystemCenter
{
    public class ScCloneTask
    {
        /// <summary>
        /// Reached only through the SourceLUNPath property; the clone paths in this class read
        /// their LUNs from m_dicVHDsBySourceLun instead.
        /// </summary>
        protected List<ScLunPath> m_lstSourceLUNPath = new List<ScLunPath>();
        /// <summary>
        /// The constructor stores the caller's dictionary object itself, so every key swap made by
        /// DoCloneToDifferentLun also changes the caller's map.
        /// </summary>
        private Dictionary<ScLunPath, List<ScVHD>> m_dicVHDsBySourceLun = new Dictionary<ScLunPath, List<ScVHD>>();
        protected List<ScObject> m_lstObjectsToClone = new List<ScObject>();
        /// <summary>
        /// Assigned from outside through CloneThread; Wait joins it and returns at once when none
        /// was assigned.
        /// </summary>
        protected Thread thread = null;
        protected string m_szLunBaseName = string.Empty;
        /// <summary>
        /// Holds the exception Run caught, wrapped, so a caller can read it after Run returns the
        /// failed status.
        /// </summary>
        public ScException scException = null;
        /// <summary>
        /// Starts as Pending; Run sets Running and then ends with either ScStatusSuccess or
        /// ScStatusFailed.
        /// </summary>
        public ScStatus status = ScStatus.Pending;
        protected CloneTaskResponse m_CloneTaskResponse = new CloneTaskResponse();
        protected bool m_bCloneInSameLUN = false;
        /// <summary>
        /// Maps a LUN to its local path prefix, which DoCloneToSameLun joins to the VHD name with
        /// no separator added.
        /// </summary>
        protected Dictionary<ScLunPath, string> m_dicLunPathLocalPath = new Dictionary<ScLunPath, string>();
        /// <summary>
        /// Used as the suffix on same-LUN destination VHD names and logged plus one as the
        /// iteration number, e.g. clone number 2 turns "web" into "web_2.vhd" and is logged as
        /// iteration 3.
        /// </summary>
        protected uint m_iCloneNumber = 0;
        /// <summary>
        /// The failure cleanup in DoCloneToDifferentLun deletes every LUN held as a key here.
        /// </summary>
        protected Dictionary<ScLunPath, List<ScVHD>> dicClonedLunVHDs = new Dictionary<ScLunPath, List<ScVHD>>();
        /// <summary>
        /// Suffix that BuildDestinationPath appends to build destination names.
        /// </summary>
        protected int m_iIncrement = 0;

        /// <summary>
        /// Leaves every field at its default: empty collections, the same-LUN flag false and clone
        /// number 0.
        /// </summary>
        public ScCloneTask()
        {
        }
        /// <summary>
        /// The list and both dictionaries are kept by reference, not copied; the ref on the map is
        /// not needed for that sharing, because a dictionary is a reference type.
        /// </summary>
        public ScCloneTask(bool bCloneInSameLUN, 
                            ref Dictionary<ScLunPath, List<ScVHD>> dicVHDsBySourceLun, 
                            List<ScObject> lstObjectsToClone,
                            uint iCloneNumber,
                            int iIncrement,
                            Dictionary<ScLunPath, string> dicLunPathLocalPath,
                            string szLunBaseName)
        {
            m_lstObjectsToClone = lstObjectsToClone;
            m_bCloneInSameLUN = bCloneInSameLUN;
            m_iCloneNumber = iCloneNumber;
            m_dicVHDsBySourceLun = dicVHDsBySourceLun;
            m_iIncrement = iIncrement;
            m_dicLunPathLocalPath = dicLunPathLocalPath;
            m_szLunBaseName = szLunBaseName;
        }

        /// <summary>
        /// Start the clone task.
        /// </summary>
        public ScStatus Execute()
        {
            // Runs the clone synchronously on the calling thread; it starts no thread of its own.
            return Run();
        }

        /// <summary>
        /// Wait for the clone task to finish.
        /// </summary>
        public void Wait()
        {
            try
            {
                if (thread == null)
                    return;
                // Blocks until the assigned thread ends; any exception thrown by Join is swallowed
                // by the catches below.
                thread.Join();
            }
            catch (System.Exception)
            {
                // Perform clean processing or take other action appropriate to the program.
            }
            catch
            {
                // non - CLS Compliant exceptions... unmanage code
            }
        }

        /// <summary>
        /// Thread proc.
        /// </summary>
        public ScStatus Run()
        {
            LogManager.Log("ScCloneTask::Run - Enter");
            try
            {
                // Running holds only while the loop works; the finally block always replaces it.
                status = ScStatus.Running;
                // Loops over a copy of the entries because DoCloneToDifferentLun adds and removes
                // keys in m_dicVHDsBySourceLun, and enumerating a dictionary after it changes
                // throws InvalidOperationException.
                foreach (KeyValuePair<ScLunPath, List<ScVHD>> keyValue in new List<KeyValuePair<ScLunPath, List<ScVHD>>>(m_dicVHDsBySourceLun))
                {
                    if (m_bCloneInSameLUN)
                    {
                        LogManager.Log("Clone to same Lun");
                        // An empty list is the failure signal, since DoCloneToSameLun clears its
                        // list when any VHD of the LUN fails.
                        List<ScVHD> listVHD = DoCloneToSameLun(keyValue);
                        if (listVHD.Count() > 0)
                        {
                            LogManager.Log("clone to same lun succeeded for iteration " + (m_iCloneNumber + 1).ToString());
                            LogManager.Log("Adding lun " + keyValue.Key.LunPath + " to cloneTaskResponse");
                            // The source LUN stays the key because the copies live on the same
                            // LUN; if the response already holds that key, Add throws and the
                            // catch below marks the task failed.
                            CloneTaskResponse.dicVHDsbyDestinationLUN.Add(keyValue.Key, listVHD);
                        }
                        else
                        {
                            LogManager.NotifyEvent("clone to same lun failed for iteration " + (m_iCloneNumber + 1).ToString());
                            // Status is marked failed before the error is reported, so the failure
                            // is recorded whatever ProcessScError does next.
                            status = ScStatus.ScStatusFailed;
                            ScExceptionHandler.ProcessScError("ScCloneTask::Clone: DoCloneToSameLun failed for iteration " + (m_iCloneNumber + 1).ToString());
                        }
                    }
                    else
                    {
                        LogManager.Log("Clone to different lun");
                        string destinationLUNPath = DoCloneToDifferentLun(keyValue);
                        // An empty path means the clone did not start, failed, or threw. In that
                        // case nothing is recorded and status is marked failed.
                        if (!string.IsNullOrEmpty(destinationLUNPath))
                        {
                            LogManager.Log("clone to different lun succeeded for iteration " + (m_iCloneNumber + 1).ToString());
                            // The key joins the source filer name and the returned path with a
                            // colon, e.g. "filer1" and "/vol/vol1/lun_2" give
                            // "filer1:/vol/vol1/lun_2".
                            ScLunPath newDestLun = new ScLunPath(keyValue.Key.FilerName + ":" + destinationLUNPath);
                            LogManager.Log("Adding lun " + newDestLun.LunPath + " to cloneTaskResponse");
                            LogManager.Log("CloneTaskResponse.dicVHDsbyDestinationLUN count b4 adding new lun = " + CloneTaskResponse.dicVHDsbyDestinationLUN.Count().ToString());
                            // The new LUN is mapped to the source's own VHD list, since the whole
                            // LUN was copied.
                            CloneTaskResponse.dicVHDsbyDestinationLUN.Add(newDestLun, keyValue.Value);
                            LogManager.Log("CloneTaskResponse.dicVHDsbyDestinationLUN count after adding new lun = " + CloneTaskResponse.dicVHDsbyDestinationLUN.Count().ToString());
                        }
                        else
                        {
                            LogManager.NotifyEvent("clone to different lun failed for iteration " + (m_iCloneNumber + 1).ToString());
                            status = ScStatus.ScStatusFailed;
                        }
                    }
                }
            }
            catch (System.Exception exce)
            {
                // Nothing is rethrown; the caller learns of the error only through the returned
                // status and scException.
                status = ScStatus.ScStatusFailed;
                string message = string.Format("An error occured in the clone process");
                scException = new ScException(exce, message);
            }
            catch
            {
                status = ScStatus.ScStatusFailed;
                string message = string.Format("An error occued in the clone process");
                scException = new ScException(message);
            }
            finally
            {
                LogManager.Log("ScCloneTask::Run - Exit");
                // Any status that is not failed becomes success, including when the map is empty
                // and the loop never runs.
                if (status != ScStatus.ScStatusFailed)
                    status = ScStatus.ScStatusSuccess;
            }
            return status;
        }

        /// <summary>
        /// Prepare the clonetask response object based on the result of the clone operations.
        /// 1. Assume all iterations succeeded. Add the all clone details to clonetask response object
        /// </summary>
        /// <returns></returns>

        private CloneTaskResponse PrepareCloneTaskResponse(Dictionary<ScLunPath, List<ScVHD>> dicClonedLunVHDs)
        {
            // Wraps the given map in a new response; the assignment shares the caller's dictionary
            // rather than copying it.
            CloneTaskResponse cloneTaskRes = new CloneTaskResponse();
            LogManager.Log("ScCloneTask::PrepareCloneTaskResponse-Enter");
            try
            {

                cloneTaskRes.dicVHDsbyDestinationLUN = dicClonedLunVHDs;
            }
            catch (System.Exception exce)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::PrepareCloneTaskResponse.", exce);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::PrepareCloneTaskResponse.");
            }
            finally
            {
                LogManager.Log("ScCloneTask::PrepareCloneTaskResponse-Exit");
            }
            return cloneTaskRes;        
        }


        /// <summary>
        /// Clone to same Lun.
        /// 1. Loop through the VHDs of the Lun and call sub-lun clone helper to do a sub-lun-clone.
        /// 2. Return list of the cloned VHDs.
        /// </summary>

        private List<ScVHD> DoCloneToSameLun(KeyValuePair<ScLunPath, List<ScVHD>> SrcLunVHDs)
        {
            // clone each disk 
            LogManager.Log("ScCloneTask::DoCloneToSameLun - Enter");
            // All-or-nothing per LUN: if any VHD fails, this list is cleared before return, and
            // Run treats an empty list as a failed LUN.
            List<ScVHD> lstClonedLunVHDs = new List<ScVHD>();

            try
            {
                // Each VHD starts at "Error", so a VHD that never reaches a clone-start ends at
                // the check at the bottom of the loop, which clears the list.
                foreach (ScVHD vhd in SrcLunVHDs.Value)
                {
                    // status of the clone
                    String cloneStatus = "Error";


                    string localPath = string.Empty;
                    // A LUN with no local path entry leaves localPath null, which concatenates as
                    // empty, so the paths become bare file names.
                    m_dicLunPathLocalPath.TryGetValue(SrcLunVHDs.Key, out localPath);
                    // RemoveVHDExtension cuts at the first dot, so "web.vhd" becomes "web" and
                    // "my.disk.vhd" becomes "my".
                    string vhdName = vhd.Name;
                    //vhd.Name includes .vhd extn sometimes, sometimes not.
                    if (VHDExtensionExists(vhd.Name))
                    {
                        vhdName = RemoveVHDExtension(vhd.Name);
                    }

                    // With localPath "D:\vms\" and name "web" the source is "D:\vms\web.vhd".
                    string szSrcFileName = localPath + vhdName + ".vhd";
                    LogManager.Log("Source Vhd Path " + szSrcFileName);

                    // With clone number 2 the destination name is "web_2", and its file
                    // "D:\vms\web_2.vhd".
                    string szDestinationVhdName = vhdName + "_" + this.m_iCloneNumber;
                    string szDestFileName = localPath + szDestinationVhdName + ".vhd";
                    LogManager.Log("destination vhd path - " + szDestFileName);

                    List<LBARangeCloneInput> lstLBARangesToBeCloned = null;

                    LogManager.Log("Calling CloneFile with srcPath '" + szSrcFileName + "' and destPath '" + szDestFileName);

                    // CloneFile hands back the block ranges for the storage-side copy through
                    // lstLBARangesToBeCloned, which DoCloneStartCli turns into the clone-start
                    // arguments.
                    SCResult CloneFileResult = CSubLUNCloneHelper.GetUniqueInstance().CloneFile(szSrcFileName, szDestFileName, out lstLBARangesToBeCloned);

                    // Either a failed result or a nonzero error code counts as failure;
                    // cloneStatus stays "Error".
                    if (CloneFileResult.Failed() || CloneFileResult._errorCode != 0)
                    {
                        LogManager.Log("CloneFile failed " + CloneFileResult._message);
                    }
                    else if (lstLBARangesToBeCloned == null)
                    {
                        // A success result without ranges is still a failure, because there is
                        // nothing to pass to clone-start.
                        LogManager.Log("CloneFile failed");
                    }
                    else
                    {
                        LogManager.Log("CloneFile succeeded");

                        // call clone-start 
                        string szCloneFailureReason = string.Empty;

                        // DoCloneStartCli returns null when building or sending the command
                        // throws; cloneStatus then stays "Error".
                        ScSystemCliResponse systemCliResponse = DoCloneStartCli(vhd.LUNPath.FilerName, SrcLunVHDs.Key, lstLBARangesToBeCloned);
                        if (systemCliResponse != null)
                        {
                            // Empty unless the output contains "successfully", which leads to the
                            // else branch below.
                            string cloneId = ParseSystemCliOutputForCloneId(systemCliResponse.Output);
                            LogManager.Log("Clone id - " + cloneId);

                            if (!string.IsNullOrEmpty(cloneId))
                            {

                                // The ID text between "ID:" and the first dot is expected to be
                                // numeric. If it is not, this throws, and the catch below
                                // raises the error as a fault.
                                long ioCloneId = long.Parse(cloneId);

                                // status enum out of scope: completed, halted, failed, destroying
                                // check status until no longer waiting or inprogress
                                ScCloneListStatusRequest cloneListStatusRequest = new ScCloneListStatusRequest();
                                // Receives the id and volume of the matching entry during polling.
                                SCCloneIdInfo cloneIdInfo = new SCCloneIdInfo();

                                // Polling has no delay and no time limit, and a new storage
                                // manager is created on every pass. The loop ends on
                                // "completed", "failed" or "halted", when the query does not
                                // pass, when this clone is not listed, or when the controller
                                // reports no operations.
                                do
                                {
                                    
                                    OntapStorageManager osMgr = new OntapStorageManager(vhd.LUNPath.FilerName);
                                    // The returned list is searched below for the entry whose op
                                    // id equals this clone's id.
                                    ScCloneListStatusResponse cloneListStatus = osMgr.SCCloneListStatus(cloneListStatusRequest);

                                    // Any API status other than "passed" ends the polling as
                                    // failed.
                                    if (cloneListStatus.APIStatus.szStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // On the first pass cloneStatus is still "Error", so an
                                        // empty list ends in the clear at the bottom of the loop;
                                        // after a pass that saw a non-terminal state, this VHD is
                                        // counted as cloned.
                                        if (cloneListStatus.OpInfoList.Count() == 0)
                                        {
                                            break;
                                        }
                                        // find the status for the clone we are doing.
                                        bool bFound = false;
                                        foreach (SCOpInfo opInfo in cloneListStatus.OpInfoList)
                                        {
                                            // The parsed CLI id is compared with the op id that
                                            // the status list reports.
                                            if (opInfo.cloneIdInfo.iCloneOpId == ioCloneId)
                                            {
                                                cloneIdInfo.iCloneOpId = opInfo.cloneIdInfo.iCloneOpId;
                                                cloneIdInfo.szVolumeUuid = opInfo.cloneIdInfo.szVolumeUuid;
                                                cloneStatus = opInfo.szCloneState;
                                                szCloneFailureReason = opInfo.szReason;
                                                bFound = true;
                                                break;
                                            }
                                        }
                                        // A clone missing from the list and a halted clone are
                                        // both turned into "failed".
                                        if (!bFound || cloneStatus.Equals("halted", StringComparison.OrdinalIgnoreCase))
                                        {
                                            cloneStatus = "failed";
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        cloneStatus = "failed";
                                        break;
                                    }
                                } while (!cloneStatus.Equals("completed", StringComparison.OrdinalIgnoreCase) &&
                                    !cloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase));

                                // A status that is not "failed" here is most often "completed"; an
                                // "Error" left by an empty first list also passes, but the check
                                // at the bottom of the loop then clears the list.
                                if (!cloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase))
                                {
                                    LogManager.Log("sub lun Clone Succeeded");

                                    // update our local copy
                                    ScVHD tScVHD = vhd.Clone() as ScVHD;
                                    // The clone of the source VHD takes the destination name and
                                    // file, so its other details match the source.
                                    tScVHD.Name = szDestinationVhdName;
                                    tScVHD.VHDPath = szDestFileName;

                                    lstClonedLunVHDs.Add(tScVHD);
                                }

                            }
                            else
                            {

                                // The clone-start output held no id, so the clone is treated as
                                // never started.
                                LogManager.NotifyEvent("Clone of source VHD file '" + vhd.VHDPath + "' failed");
                                LogManager.Log("Clone start failed");
                                cloneStatus = "failed";
                            }
                            // This comparison is case-sensitive; all "failed" values set in this
                            // method are lower case.
                            if (cloneStatus.Equals("failed"))
                            {
                                LogManager.NotifyEvent("Clone of source VHD file '" + vhd.VHDPath + "' failed");
                                LogManager.Log("ScCloneTask : Clone start failed - " + szCloneFailureReason);
                            }
                        }
                    }


                    // Case-insensitive, so the starting value "Error" matches "error"; one failed
                    // VHD drops the copies already listed for this LUN and stops the loop.
                    if (cloneStatus.Equals("error", StringComparison.OrdinalIgnoreCase)
                        || cloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase))
                    {
                        lstClonedLunVHDs.Clear();
                        break;
                    }
                }
                return lstClonedLunVHDs;
            }
            catch (System.Exception exce)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::DoCloneToSameLun.", exce);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::DoCloneToSameLun.");
            }
            finally
            {
                LogManager.Log("ScCloneTask::DoCloneToSameLun-Exit");
            }
            // Reached only after a caught exception; if ProcessScError returns, the VHDs listed
            // before the error are returned.
            return lstClonedLunVHDs;
        }
        /// <summary>
        /// Parses system CLI  Output For Clone Id
        /// </summary>
        /// <param name="strOutput"></param>
        /// <returns></returns>
        public string ParseSystemCliOutputForCloneId(string strOutput)
        {
            LogManager.Log("ScCloneTask::ParseSystemCliOutputForCloneId-Enter");
            string cloneId = string.Empty;
            try
            {
                // Only output containing "successfully" is parsed; any other output returns an
                // empty id.
                if (strOutput.Contains("successfully"))
                {
                    int iCount = strOutput.Length;
                    // IndexOf returns -1 when "ID:" is absent, so the start offset below becomes 3
                    // rather than throwing.
                    int indexOfID = strOutput.IndexOf("ID:");
                    int substrLength = iCount - (indexOfID + 4);
                    // Skips the three characters of "ID:" plus one more, e.g. "started
                    // successfully, ID: 57." yields "57." here.
                    string newStr = strOutput.Substring(indexOfID + 4, substrLength);
                    // Keeps the text up to the first following dot, so "57." becomes "57"; with no
                    // dot, IndexOf returns -1, Substring throws, and the catch reports it.
                    newStr = newStr.Substring(0, newStr.IndexOf('.'));
                    cloneId = newStr;
                }
            }
            catch (System.Exception exce)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::ParseSystemCliOutputForCloneId.", exce);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::ParseSystemCliOutputForCloneId.");
            }
            finally
            {
                LogManager.Log("ScCloneTask::ParseSystemCliOutputForCloneId-Exit");
            }
            return cloneId;
            
        }

        /// <summary>
        /// prepares the cli args and executes the cli zapi and returns its response.
        /// </summary>
        /// <param name="FilerName"></param>
        /// <param name="Lun"></param>
        /// <param name="lstLBARangesToBeCloned"></param>
        /// <returns></returns>

        private ScSystemCliResponse DoCloneStartCli(string FilerName, ScLunPath Lun, List<LBARangeCloneInput> lstLBARangesToBeCloned)
        {
            LogManager.Log("ScCloneTask::DoCloneStartCli-Enter");
            ScSystemCliResponse systemCliResponse = null;

            try
            {
                ScSystemCliRequest systemCliRequest = new ScSystemCliRequest();
                // Four fixed arguments plus one per range, e.g. two ranges give six: clone, start,
                // the LUN path, -r, then the two ranges.
                int newCount = 4 + lstLBARangesToBeCloned.Count();
                string[] args = new string[newCount];
                args[0] = "clone";
                args[1] = "start";
                args[2] = Lun.LunPath;
                args[3] = "-r";

                int i = 4;
                
                foreach (LBARangeCloneInput value in lstLBARangesToBeCloned)
                {
                    // Each range is formatted as source block, destination block and block count
                    // joined by colons, e.g. "100:2000:8".
                    args[i] = (value.nSrcBlockNumber.ToString() + ":" + value.nDestinationBlockNumber.ToString() + ":" + value.nBlockCount.ToString());
                    i++;
                }

                systemCliRequest.ArgsArr = args;

                {
                    // call clone-start-cli zapi
                    OntapStorageManager osMgr = new OntapStorageManager(FilerName);
                    // A new storage manager is created for each call to the given filer; the
                    // response stays null if anything above throws.
                    systemCliResponse = osMgr.SCSystemCli(systemCliRequest);
                }
            }
            catch (System.Exception exce)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::DoCloneStartCli.", exce);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::DoCloneStartCli.");
            }
            finally
            {
                LogManager.Log("ScCloneTask::DoCloneStartCli-Exit");
            }

            return systemCliResponse;
        }

        /// <summary>
        /// Clone to different Lun.
        /// 1. Clone the vhd and store in a new Lun(LunBased)/volume (VM based) using GaldaLor APIs.
        /// </summary>

        private String DoCloneToDifferentLun(KeyValuePair<ScLunPath, List<ScVHD>> SrcLun)
        {
            LogManager.Log("ScCloneTask::DoCloneToDifferentLun-Enter");
            string destinationLunPath = string.Empty;
            try
            {
                ScCloneStartRequest s = new ScCloneStartRequest();
                OntapStorageManager osStorageMgr = new OntapStorageManager(SrcLun.Key.FilerName);
                ScCloneStartResponse cloneStartResponse = null;

                // A source path without "_" makes the Substring below throw before
                // destinationLunPath is assigned, so the catch leaves it empty and Run records a
                // failure.
                s.SrcPath = SrcLun.Key.LunPath;

                // The source lun's own base name (its path without the "_<n>" suffix) + "_" +
                // increment, for example "vol1_lun_1" with increment 2 gives "vol1_lun_2".
                destinationLunPath = BuildDestinationPath(SrcLun.Key.LunPath.Substring(0, SrcLun.Key.LunPath.LastIndexOf('_')));
                s.DestPath = destinationLunPath;
                LogManager.Log("calling clone-start zapi with source lun " + s.SrcPath + " and dest lun " + destinationLunPath);

                cloneStartResponse = osStorageMgr.SCCloneStart(s);
                // Unless clone-start passes, no polling happens and an empty path is returned.
                if (cloneStartResponse.APIStatus.szStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    LogManager.Log("clone-start succeed");

                    // keep checking status until its copied all blocks
                    ScCloneListStatusRequest cloneListStatusRequest = new ScCloneListStatusRequest();
                    // The status request targets this clone by op id and volume uuid from the
                    // start response.
                    cloneListStatusRequest.CloneIdInfo.iCloneOpId = cloneStartResponse.CloneIdInfo.iCloneOpId;
                    cloneListStatusRequest.CloneIdInfo.szVolumeUuid = cloneStartResponse.CloneIdInfo.szVolumeUuid;

                    LogManager.Log("clone-id = " + cloneStartResponse.CloneIdInfo.iCloneOpId.ToString());
                    // status enum out of scope: completed, halted, failed, destroying
                    // check status until no longer waiting or inprogress
                    ScCloneListStatusResponse cloneListStatus = new ScCloneListStatusResponse();
                    // This becomes true only when this clone has copied blocks and is below 99%
                    // done. If polling never sees that window, or the clone fails, the source LUN
                    // is not swapped.
                    bool cloneHasBlocks = false;
                    string cloneStatus = "";
                    do
                    {
                        // The same storage manager is polled on every pass, with no delay between
                        // calls.
                        cloneListStatus = osStorageMgr.SCCloneListStatus(cloneListStatusRequest);
                        // set status to failed if API returned failed.
                        if (cloneListStatus.APIStatus.szStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                        {
                            // check if count = 0 is valid. i.e could clone be restarted after we get 99% done.
                            if (cloneListStatus.OpInfoList.Count() == 0)
                            {
                                // Breaking here leaves cloneStatus as last seen, empty on the
                                // first pass; neither is "failed", so the path is returned as a
                                // success with no clear or delete.
                                break;
                            }
                            bool bFound = false;
                            foreach (SCOpInfo opInfo in cloneListStatus.OpInfoList)
                            {
                                if (opInfo.cloneIdInfo.iCloneOpId == cloneStartResponse.CloneIdInfo.iCloneOpId)
                                {
                                    // A clone at 500 blocks and 40% sets the flag; a pass that
                                    // first sees it at 99% or more does not.
                                    if ((opInfo.iBlocksCopied > 0) && (opInfo.iPercentDone < 99))
                                    {
                                        LogManager.Log("clone is doing a copy");
                                        cloneHasBlocks = true;
                                    }
                                    cloneStatus = opInfo.szCloneState;
                                    bFound = true;
                                    break;
                                }
                            }
                            // A clone missing from the list and a halted clone both end the
                            // polling as failed.
                            if (!bFound || cloneStatus.Equals("halted", StringComparison.OrdinalIgnoreCase))
                            {
                                cloneStatus = "failed";
                                break;
                            }
                        }
                        else
                        {
                            cloneStatus = "failed";
                            break;
                        }
                    } while (!cloneStatus.Equals("completed", StringComparison.OrdinalIgnoreCase) &&
                        !cloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase));

                    // The source is swapped only when a copy in progress was seen and the clone
                    // did not fail.
                    if (cloneHasBlocks && !cloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase))
                    {
                        List<ScVHD> lstVhds;
                        // The lookup uses the same key, so lstVhds is the list this entry already
                        // carries.
                        this.m_dicVHDsBySourceLun.TryGetValue(SrcLun.Key, out lstVhds);

                        // add new source lun with same VHD's
                        ScLunPath newSourceLUNPath = SrcLun.Key.Clone() as ScLunPath;
                        newSourceLUNPath.LunPath = destinationLunPath;
                        LogManager.Log("Adding new source lun " + newSourceLUNPath.LunPath + " to m_dicVHDsBySourceLun");
                        // The new LUN is added before the old one is removed; Run iterates a
                        // snapshot, so the new key is not visited again in this Run.
                        m_dicVHDsBySourceLun.Add(newSourceLUNPath, lstVhds);

                        // clean up
                        LogManager.Log("we have a copy so change source lun for next clone operation.");
                        LogManager.Log("New source lun = " + destinationLunPath);
                        LogManager.Log("removeing old source lun " + SrcLun.Key.LunPath + " from m_dicVHDsBySourceLun");
                        // Removing the old key leaves the new LUN as the source the shared map
                        // gives to the next clone.
                        m_dicVHDsBySourceLun.Remove(SrcLun.Key);
                    }

                    if (cloneStatus.Equals("failed", StringComparison.OrdinalIgnoreCase))
                    {
                        LogManager.Log("Clone failed.");
                        // clear the clone
                        ScCloneClearRequest cloneClearRequest = new ScCloneClearRequest();
                        cloneClearRequest.CloneIdInfo.iCloneOpId = cloneStartResponse.CloneIdInfo.iCloneOpId;
                        cloneClearRequest.CloneIdInfo.szVolumeUuid = cloneStartResponse.CloneIdInfo.szVolumeUuid;
                        // The failed clone operation is cleared on the controller using the same
                        // op id and volume uuid.
                        osStorageMgr.SCCloneClear(cloneClearRequest);

                        // delete the luns that failed
                        foreach (KeyValuePair<ScLunPath, List<ScVHD>> keyValue in dicClonedLunVHDs)
                        {
                            // Deletes every LUN held as a key in dicClonedLunVHDs.
                            DeleteLun(keyValue.Key);
                        }
                        // The empty path tells Run this LUN failed.
                        destinationLunPath = string.Empty;
                    }
                }
                else
                {
                    LogManager.Log("clone-start failed");
                    destinationLunPath = string.Empty;
                }
            }
            catch (System.Exception exce)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::DoCloneToDifferentLun.", exce);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloneTask::DoCloneToDifferentLun.");
            }
            finally
            {
                LogManager.Log("ScCloneTask::DoCloneToDifferentLun-Exit");
            }
            return destinationLunPath;
        }

        /// <summary>
        /// Delete Lun.
        /// 1. Delete the Lun in the case of LunBased/Volume in the case of VM based.
        /// </summary>
        /// <param name="lunPath"></param>
        private void DeleteLun(ScLunPath lunPath)
        {
            LogManager.Log("SCCloneTask::DeleteLun-Enter");
            try
            {
                ScDeleteStorageRequest scStorageRequest = new ScDeleteStorageRequest();
                // Builds a delete-storage request for the LUN, named after this machine's host
                // name, and passes it to a new provisioning manager; errors are reported through
                // ProcessScError rather than thrown from here.
                scStorageRequest.AppInstance = new ScAppInstance("Delete-Storage", "cmdlet");
                scStorageRequest.LunPath = lunPath;
                scStorageRequest.Server = Dns.GetHostName();

                ScProvisioningServiceManager scProvSvcMgr = new ScProvisioningServiceManager();
                scProvSvcMgr.DeleteStorage(scStorageRequest);
            }
            catch (System.Exception exce)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the SCCloneTask::DeleteLun.", exce);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the SCCloneTask::DeleteLun.");
            }
            finally
            {
                LogManager.Log("SCCloneTask::DeleteLun-Exit");
            }
        }

        /// <summary>
        /// Checks whether the VHD extension exists
        /// </summary>
        /// <param name="szVHDName"></param>
        /// <returns></returns>
        private bool VHDExtensionExists(string szVHDName)
        {
            bool bExtExists = false;
            // A contains test that is case-sensitive, so "a.vhdx" counts as having the extension
            // and "A.VHD" does not.
            if (szVHDName.Contains(".vhd"))
                bExtExists = true;
            return bExtExists;
        }

        /// <summary>
        /// Removes the VHD extension
        /// </summary>
        /// <param name="szVHDName"></param>
        /// <returns></returns>
        private string RemoveVHDExtension(string szVHDName)
        {
            string newVHDName = string.Empty;
            // Callers check for ".vhd" first, so a dot always exists and IndexOf never returns -1
            // here.
            int index = szVHDName.IndexOf(".");
            newVHDName = szVHDName.Substring(0, index);
            return newVHDName;
        }

        /// <summary>
        /// Builds the appropriate destination path: LUN path or VHD path
        /// </summary>
        /// <param name="sourceLunOrVHDPath"></param>
        /// <returns></returns>
        private string BuildDestinationPath(string sourceLunOrVHDPath)
        {
            LogManager.Log("ScCloneTask::BuildDestinationPath-Enter");
            string szDestPath = "";
            // Only DoCloneToDifferentLun calls this, and Run reaches it only when
            // m_bCloneInSameLUN is false, so it takes the else branch there.
            if (m_bCloneInSameLUN)
            {
                string szSourceVHDName = sourceLunOrVHDPath;
                if (VHDExtensionExists(sourceLunOrVHDPath))
                {
                    szSourceVHDName = RemoveVHDExtension(sourceLunOrVHDPath);
                }
                // E.g. "web.vhd" with increment 3 gives "web_clone_3.vhd".
                szDestPath = szSourceVHDName + "_clone_" + m_iIncrement.ToString() + ".vhd";
            }
            else
            {
                // E.g. base "vol1_lun" with increment 2 gives "vol1_lun_2".
                szDestPath = sourceLunOrVHDPath + "_" + m_iIncrement.ToString();
            }
            LogManager.Log("ScCloneTask::BuildDestinationPath-Exit");
            return szDestPath;
        }


        /// <summary>
        /// Gets or sets CloneThread
        /// </summary>
        public System.Threading.Thread CloneThread
        {
            get { return thread; }
            // Must be set before Wait is called; otherwise Wait returns at once.
            set { thread = value; }
        }
        /// <summary>
        /// Gets CloneTaskResponse
        /// </summary>
        public CloneTaskResponse CloneTaskResponse
        {
            // Filled by Run; it has no setter, so callers add to its dictionary rather than
            // replacing the response.
            get { return m_CloneTaskResponse; }
        }
        /// <summary>
        /// Gets lstObjectsToClone
        /// </summary>
        public List<ScObject> lstObjectsToClone
        {
            get { return m_lstObjectsToClone; }
        }
        /// <summary>
        /// Gets or sets Clone in same LUN flag.
        /// </summary>
        public bool CloneInSameLUN
        {
            get { return m_bCloneInSameLUN; }
            // Run reads this flag for each LUN, so it picks the path that LUN takes.
            set { m_bCloneInSameLUN = value; }
        }
        /// <summary>
        /// Gets or sets SourceLUNPath
        /// </summary>
        public List<ScLunPath> SourceLUNPath
        {
            get { return m_lstSourceLUNPath; }
            set { m_lstSourceLUNPath = value; }
        }
        
    }//class definition ends
    /// <summary>
    /// Carries the clone result: the VHD lists keyed by the LUN they now live on.
    /// </summary>
    public class CloneTaskResponse : ScResponse
    {
        public CloneTaskResponse()
        {
        }
        private Dictionary<ScLunPath, List<ScVHD>> m_dicVHDsbyDestinationLUN = new Dictionary<ScLunPath, List<ScVHD>>();
        public Dictionary<ScLunPath, List<ScVHD>> dicVHDsbyDestinationLUN
        {
            get { return m_dicVHDsbyDestinationLUN; }
            // Replacing the dictionary shares the given object; PrepareCloneTaskResponse sets it
            // this way.
            set { m_dicVHDsbyDestinationLUN = value; }
        }
    }//class definition ends
}
