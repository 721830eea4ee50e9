/*
 * Runs a storage-removal request on a BackgroundWorker thread. Start reports that the operation
 * has started and queues Run. Run fills in a missing LUN path or mount point through disk
 * discovery. Unless Force is set, it refuses when the volume or drive is in use or the server is
 * remote, and then passes the request to ScProvisioningServiceManager.DeleteStorage. Outcomes are
 * reported by setting OperationStatus (and OperationResult on failure) on the shared scoperation
 * object and calling SetOperationStatus on the operation receiver. FindStoragePathOrMountPoint
 * signals failure only through that status, so Run must check it right after the call. LogManager
 * notifications raised while Run is active are forwarded as progress messages through
 * CallbackMessage.
 */
using System;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ComponentModel;
using GaldaLor.SystemCenter;
using SCHelper;


namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Summary description for DeleteStorageDelegator.
    /// </summary>
    public class DeleteStorageDelegator : ThreadDelegator
    {
        public DeleteStorageDelegator(ISCOperation op, DeleteStorageOperation operation)
            : base(op, operation)
        {
        }

        /// <summary>
        /// Reports OperationStarted before the worker is queued, so the receiver sees the start
        /// before any progress or completion from Run. Returns true even when setup throws; that
        /// failure is only logged.
        /// </summary>
        public override bool Start()
        {
            base.Start();
            bool bRet = true;
            try
            {

                scoperation.OperationStatus = ScOperationStatus.OperationStarted;
                operation.SetOperationStatus(scoperation);

                // Run executes on the worker's thread, so every status and callback call made from
                // Run reaches the receiver off the caller's thread.
                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
                worker.RunWorkerAsync();


            }
            catch (Exception exp)
            {
                LogUtility.WriteLog("ResourceEnumeration::Start failed reason = " + exp.Message);
            }

            return (bRet);
        }

        /// <summary>
        /// Left empty because Run reports its own final status through SetOperationStatus before
        /// the worker completes.
        /// </summary>
        public override void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public override void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Run();
        }

        /// <summary>
        /// Work order: subscribe to log events, resolve the LUN path or mount point, run the in-use
        /// checks unless Force is set, then delete. Each failure path sets the status and reports
        /// it once before returning.
        /// </summary>
        public override void Run()
        {
            try
            {
                // Subscribed only for the lifetime of Run. The finally block removes it again,
                // which works because delegate removal matches on target and method, not on the
                // delegate instance.
                LogManager.eventNotify +=
                    new LogManager.NotificationEvent(LogManager_eventNotify);

                ScProvisioningServiceManager scProvisioningManager = new ScProvisioningServiceManager();

                // The same object as scoperation, viewed as a DeleteStorageOperation so its
                // DeleteStorageRequest can be read and filled in place.
                DeleteStorageOperation deleteStorageOperation = scoperation as DeleteStorageOperation;

                string volumeGUID = string.Empty;
                string driveLetter = string.Empty;

                // Both out values stay empty when the request already had a LUN path and a mount
                // point, because discovery is then skipped along with the volume and drive checks
                // below.
                FindStoragePathOrMountPoint(ref deleteStorageOperation, ref volumeGUID, ref driveLetter);
                // The helper has already set and reported the failure, so returning here avoids
                // sending a second status.
                if (scoperation.OperationStatus == ScOperationStatus.OperationFailed)
                {
                    return;
                }

                if (!deleteStorageOperation.DeleteStorageRequest.Force)
                {
                    // Volume usage can only be checked for a local server; a remote target without
                    // Force always fails with a message asking for Force.
                    if (UtilityHelper.IsServerLocal(deleteStorageOperation.DeleteStorageRequest.Server))
                    {
                        // An empty volumeGUID means discovery did not run or returned no GUID, so
                        // the in-use check is skipped.
                        if (volumeGUID != string.Empty)
                        {
                            // Cuts the volume name out of the GUID path. For \\?\Volume{ab}\ the
                            // start index is 4 and "}" is at 13, so the length is 13 - 4 + 1 = 10
                            // and the result is Volume{ab}.
                            int start = volumeGUID.IndexOf("Volume{");
                            int end = volumeGUID.IndexOf("}");
                            string volumeID = volumeGUID.Substring(start, end - start + 1);
                            if (DeviceIoWrapper.IsDiskVolumeInUse(volumeID))
                            {
                                string msg = string.Format("Message: disk is in use on volume '{0}'.\nUse -Force or -f parameter to force the operation.", volumeGUID);
                                LogUtility.WriteLog(string.Format("ThreadAbortException caught in DeleteStorageDelegator.Run {0} ", msg));
                                scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                                scoperation.OperationResult = new ScException(msg);
                                operation.SetOperationStatus(scoperation);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Uses the request's MountPoint here, since no volume GUID is available to
                        // name the remote volume.
                        string msg = string.Format("cannot determine whether disk is in use on volume '{0}' at remote server {1}.\nMake sure the remote volume is not in use and then apply -Force or -f parameter to force the operation.",
                            deleteStorageOperation.DeleteStorageRequest.MountPoint, deleteStorageOperation.DeleteStorageRequest.Server);
                        LogUtility.WriteLog(string.Format("ThreadAbortException caught in DeleteStorageDelegator.Run {0} ", msg));
                        scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                        scoperation.OperationResult = new ScException(msg);
                        operation.SetOperationStatus(scoperation);
                        return;
                    }

                    // Reached only for a local server. driveLetter is set only when the discovered
                    // mount point is a bare drive root such as E:\.
                    if (driveLetter != string.Empty)
                    {
                        if (UtilityHelper.IsLunMountedOnDrive(deleteStorageOperation.DeleteStorageRequest.Server, driveLetter))
                        {
                            string msg = string.Format("Message: luns mapped to this host are mounted on disk drive '{0}'.\nUse -Force or -f parameter to force the operation.", driveLetter);
                            LogUtility.WriteLog(string.Format("ThreadAbortException caught in DeleteStorageDelegator.Run {0} ", msg));
                            scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                            scoperation.OperationResult = new ScException(msg);
                            operation.SetOperationStatus(scoperation);
                            return;
                        }
                    }
                }

                //Delegate the call to do DeleteStorage to the ScProvisioningServiceManager.
                ScDeleteStorageResponse scDeleteStorageResponse = scProvisioningManager.DeleteStorage(deleteStorageOperation.DeleteStorageRequest);

                // The response is stored on the operation before the status is reported, so the
                // receiver can read it as soon as it is signalled.
                deleteStorageOperation.OperationStatus = ScOperationStatus.OperationDone;
                deleteStorageOperation.DeleteStorageResponse = scDeleteStorageResponse;
                operation.SetOperationStatus(deleteStorageOperation);

            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // An aborted worker thread is marked failed without setting an OperationResult.
                LogUtility.WriteLog(string.Format("ThreadAbortException caught in DeleteStorageDelegator.Run {0} ", ex.Message));
                scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                operation.SetOperationStatus(scoperation);
            }
            catch (Exception e)
            {
                // Any other exception is kept as the operation's result so the receiver can
                // surface the underlying error.
                scoperation.OperationResult = new ScException(e);
                LogUtility.WriteLog(string.Format("Exception caught in DeleteStorageDelegator.Run {0}", e.Message));
                scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                operation.SetOperationStatus(scoperation);
            }
            finally
            {
                LogManager.eventNotify -=
                    new LogManager.NotificationEvent(LogManager_eventNotify);
            }
        }

        /// <summary>
        /// strId is dropped; the message is passed on with its host and status and is tied to this
        /// delegator's operation.
        /// </summary>
        private void LogManager_eventNotify(string strHost, string strId, string strMessage, ScStatus status)
        {
            // Report work to the delete storage operation queue
            operation.CallbackMessage(scoperation, strHost, strMessage, status);
        }

        /// <summary>
        /// Uses discovery to complete a request that has only one of LunPath and MountPoint. It
        /// writes the found values back into the request and returns the disk's volume GUID and
        /// drive letter. Failures are reported through scoperation rather than by a return value.
        /// </summary>
        private void FindStoragePathOrMountPoint(ref DeleteStorageOperation deleteStorageOperation, ref string volumeGUID, ref string driveLetter)
        {
            volumeGUID = string.Empty;
            string errorMessage = null;
            // With both a LUN path and a mount point present, nothing here runs and the method
            // returns at once.
            if (deleteStorageOperation.DeleteStorageRequest.LunPath == null || string.IsNullOrEmpty(deleteStorageOperation.DeleteStorageRequest.LunPath.LunPath) ||
                string.IsNullOrEmpty(deleteStorageOperation.DeleteStorageRequest.MountPoint))
            {
                string msg = string.Empty;
                try
                {
                    ScDiscoverResourceRequest request = new ScDiscoverResourceRequest();
                    ScDiscoverResourceResponse resultResponse = new ScDiscoverResourceResponse();
                    request.TargetHost = new ScHost(deleteStorageOperation.DeleteStorageRequest.Server);
                    // Asks discovery to enumerate Windows disks on the target server given in the
                    // request.
                    request.Data[DiscoveryConstants._windows_disks, Types._str] = "true";
                    
                    // Mount point only: discovery looks for the disk at that mount point so its
                    // LUN path can be filled in.
                    if (!string.IsNullOrEmpty(deleteStorageOperation.DeleteStorageRequest.MountPoint) && (deleteStorageOperation.DeleteStorageRequest.LunPath == null ||
                        string.IsNullOrEmpty(deleteStorageOperation.DeleteStorageRequest.LunPath.LunPath)))
                    {
                        msg = "Failed to discover the storage path from the specified mount point.\nPlease check event log for any warnings for disk enumeration";
                        
                        string mountPoint = deleteStorageOperation.DeleteStorageRequest.MountPoint;
                        // ValidateMountPointOK may rewrite the mount point through ref. The
                        // rewritten value is stored on the request so discovery and DeleteStorage
                        // both use it.
                        if (!(UtilityHelper.ValidateMountPointOK(deleteStorageOperation.DeleteStorageRequest.Server, false, ref mountPoint, out errorMessage)))
                        {
                            scoperation.OperationResult = new ScException(new Exception(string.Format("Remove Storage operation failed to complete. Error {0}", errorMessage)));
                            LogUtility.WriteLog(string.Format("Exception caught in DeleteStorageDelegator.Run {0}", string.Format(
                            "Remove Storage operation failed to complete. Error {0}", errorMessage)));
                            scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                            operation.SetOperationStatus(scoperation);
                            return;
                        }
                        deleteStorageOperation.DeleteStorageRequest.MountPoint = mountPoint;

                        ScDisk disk = new ScDisk();
                        disk.MountPoint = deleteStorageOperation.DeleteStorageRequest.MountPoint;
                        request.scResourceID = disk;
                    }
                    else if (deleteStorageOperation.DeleteStorageRequest.LunPath != null && !string.IsNullOrEmpty(deleteStorageOperation.DeleteStorageRequest.LunPath.LunPath) &&
                        string.IsNullOrEmpty(deleteStorageOperation.DeleteStorageRequest.MountPoint))
                    {
                        // LUN path only: discovery looks for the disk backing that LUN so its
                        // mount point can be filled in.
                        msg = "Failed to discover the mount point from the specified storage path.\nPlease check event log for any warnings for disk enumeration";

                        ScDisk diskToDiscover = new ScDisk();
                        diskToDiscover.Lun = new ScLun(deleteStorageOperation.DeleteStorageRequest.LunPath);                        
                        request.scResourceID = diskToDiscover;
                    }

                    ScDiscoveryService scDiscoveryService = new ScDiscoveryService();                    

                    resultResponse = scDiscoveryService.DiscoverResources(request);

                    if (resultResponse != null)
                    {
                        // No matching disk fails the operation with the message chosen by the
                        // branch above.
                        if (resultResponse.ResourceList.Count == 0)
                        {
                            scoperation.OperationResult = new ScException(new Exception(string.Format("Remove Storage operation failed to complete. Error {0}", msg)));
                            LogUtility.WriteLog(string.Format("Exception caught in DeleteStorageDelegator.Run {0}", string.Format(
                        "Remove Storage operation failed to complete. Error {0}", msg)));
                            scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                            operation.SetOperationStatus(scoperation);
                            return;
                        }
                        // Only the first disk in the list is used; the loop always leaves after
                        // it, either by break or by failing when that disk has no Lun.
                        foreach (ScDisk disk in resultResponse.ResourceList)
                        {
                            if (disk.Lun == null)
                            {
                                string errmsg = "WMI provider needs to be installed.";
                                scoperation.OperationResult = new ScException(new Exception(string.Format("Remove Storage operation failed to complete. Error {0}", errmsg)));
                                LogUtility.WriteLog(string.Format("Exception caught in DeleteStorageDelegator.Run{0}", string.Format(
                            "Remove Storage operation failed to complete. Error {0}", errmsg)));
                                scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                                operation.SetOperationStatus(scoperation);
                                return;
                            }
                            // Overwrites both request fields with the discovered disk's values, so
                            // DeleteStorage receives a complete request.
                            deleteStorageOperation.DeleteStorageRequest.LunPath = new ScLunPath(disk.Lun.GetLunPath());
                            deleteStorageOperation.DeleteStorageRequest.MountPoint = disk.MountPoint;
                            volumeGUID = disk.VolumeGUID;

                            // For E:\ the split gives "E" and "\", so the drive letter is E. For
                            // E:\data the second part is \data, so no drive letter is set.
                            string[] driveSegments = disk.MountPoint.Split(':');
                            if (driveSegments.Length == 2 && driveSegments[1] == "\\")
                            {
                                driveLetter = driveSegments[0];
                            }
                            break;
                        }
                    }
                    else
                    {
                        // A null response is treated like an empty result and fails with the
                        // branch message.
                        scoperation.OperationResult = new ScException(new Exception(string.Format("Remove Storage operation failed to complete. Error {0}", msg)));
                        LogUtility.WriteLog(string.Format("Exception caught in DeleteStorageDelegator.Run {0}", string.Format(
                        "Remove Storage operation failed to complete. Error {0}", msg)));
                        scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                        operation.SetOperationStatus(scoperation);
                        return;
                    }
                    
                }
                catch (Exception e)
                {
                    // Discovery or validation exceptions fail the operation here instead of
                    // reaching Run's catch, so Run sees only the failed status.
                    scoperation.OperationResult = new ScException(new Exception(string.Format("Remove Storage operation failed to complete. Error {0}", e.Message)));
                    LogUtility.WriteLog(string.Format("Exception caught in DeleteStorageDelegator.Run {0}", string.Format(
                        "Remove Storage operation failed to complete. Error {0}", e.Message)));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                    operation.SetOperationStatus(scoperation);
                    return;
                }
            }
        }
    }
}
