/*
 * Runs the provisioning calls of the storage cmdlets on BackgroundWorker threads and reports their
 * progress and outcome to the calling cmdlet. ThreadDelegator holds the shared state: the worker,
 * the ScOperation being run and the ISCOperation that receives the callbacks. Each subclass's
 * Start reports OperationStarted synchronously, then launches a worker whose DoWork calls Run. Run
 * forwards LogManager notifications as CallbackMessage calls while it invokes
 * ScProvisioningServiceManager, then sets OperationDone or OperationFailed, reports it and
 * unsubscribes. DisconnectStorageDelegator first fills in a missing LUN path or mount point
 * through discovery, and without Force it refuses a disk in use.
 */
namespace GaldaLor.SystemCenter
{
    using System;
    using System.ComponentModel;
    using SCHelper;
    using SCCore;
    using SCCloningCore;
    using SCCloningContracts;
    using SCProvisioningCore;
    using SCProvisioningContracts;

  	/// <summary>
  	/// The base's Start overloads, Run and worker handlers do nothing, so each subclass overrides
  	/// the ones it uses.
  	/// </summary>
  	public class ThreadDelegator
	{
        /// <summary>
        /// Created anew by each subclass Start.
        /// </summary>
        protected BackgroundWorker worker = null;
        /// <summary>
        /// Holds the operation whose status and result Run sets; subclasses cast it back to the
        /// type their constructor accepts.
        /// </summary>
        protected ScOperation scoperation = null;
        private bool disposed = false;
        /// <summary>
        /// Receives SetOperationStatus and CallbackMessage, on the caller's thread from Start and
        /// on the worker thread from Run.
        /// </summary>
        protected ISCOperation operation = null;

        #region IDisposable Members

        /// <summary>
        /// Sets only the disposed flag and suppresses finalization; no other state changes.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                this.disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Only stores references; nothing runs until Start is called.
        /// </summary>
        public ThreadDelegator(ISCOperation op, ScOperation scoperation)
		{
			this.scoperation = scoperation;
			operation = op;
		}

        /// <summary>
        /// Both overloads return true and do nothing here; the subclasses below override only the
        /// parameterless one.
        /// </summary>
        public virtual bool Start(ScOperation currentoperation)
		{
			return true;
		}

		public virtual bool Start()
		{
			return true;
		}

		public virtual void Run()
		{
		}

		public virtual void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
		}

		public virtual void worker_DoWork(object sender, DoWorkEventArgs e)
		{
		}
	}

    public class NewStorageDelegator : ThreadDelegator
    {
        public NewStorageDelegator(ISCOperation op, NewStorageOperation operation) : base(op, operation)
        {
        }

        /// <summary>
        /// Set by Run on the worker thread; it stays null until the service call returns and stays
        /// null if that call throws.
        /// </summary>
        private ScCreateStorageResponse response;
        public ScCreateStorageResponse CreateStorageResponse
        {
            get { return response; }
        }

        /// <summary>
        /// OperationStarted is reported before the worker exists, so that callback runs on the
        /// caller's thread; an exception while setting up the worker is only logged, and true is
        /// returned either way.
        /// </summary>
        public override bool Start()
        {
            base.Start();
            bool bRet = true;
            try
            {
                scoperation.OperationStatus = ScOperationStatus.OperationStarted;
                operation.SetOperationStatus(scoperation);

                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
                // RunWorkerAsync returns at once, and DoWork runs on a thread-pool thread.
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("ResourceEnumeration::Start failed reason = " + ex.Message);
            }
            
            return bRet;
        }

        /// <summary>
        /// Completion is reported from inside Run, so this handler has nothing to do.
        /// </summary>
        public override void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public override void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Run();
        }

        public override void Run()
        {
            try
            {
                try
                {
                    // The subscription lasts only for the service call, so log notifications
                    // raised during it reach the cmdlet as CallbackMessage.
                    LogManager.eventNotify += new LogManager.NotificationEvent(LogManager_eventNotify);

                    ScProvisioningServiceManager svcmgr = new ScProvisioningServiceManager();
                    // The cast succeeds because the constructor accepts only a
                    // NewStorageOperation.
                    NewStorageOperation storagecreate = scoperation as NewStorageOperation;

                    response = svcmgr.CreateStorage(storagecreate.CreateStorageRequest);

                    storagecreate.OperationStatus = ScOperationStatus.OperationDone;
                    // The response is stored on both the delegator and the operation before Done
                    // is reported, so a caller reading either one after the callback finds it.
                    storagecreate.CreateStorageResponse = response;
                    operation.SetOperationStatus(storagecreate);
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    LogUtility.WriteLog(string.Format("ThreadAbortException caught in NewStorageDelegator.Run {0} ", ex.Message));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;                    
                    operation.SetOperationStatus(scoperation);
                }
                catch (Exception ex)
                {
                    scoperation.OperationResult = new ScException(ex);
                    LogUtility.WriteLog(string.Format("Exception caught in NewStorageDelegator.Run {0}", ex.Message));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;                    
                    operation.SetOperationStatus(scoperation);
                }
            }
            finally
            {
                // Removing a new delegate instance works because delegate equality compares target
                // and method, so this detaches the handler added above on every path, failures
                // included.
                LogManager.eventNotify -= new LogManager.NotificationEvent(LogManager_eventNotify);
            }
        }

        /// <summary>
        /// strId is dropped; only the host, the message and the status reach the cmdlet.
        /// </summary>
        void LogManager_eventNotify(string strHost, string strId, string strMessage, ScStatus status)
        {
            operation.CallbackMessage(scoperation, strHost, strMessage, status);
        }
    }

    /// <summary>
    /// Follows the same flow as NewStorageDelegator, but calls ConnectStorage and keeps a
    /// ScConnectStorageResponse.
    /// </summary>
    public class ConnectStorageDelegator : ThreadDelegator
    {
        public ConnectStorageDelegator(ISCOperation op, ConnectStorageOperation operation)
            : base(op, operation)
        {
        }

        private ScConnectStorageResponse response;
        public ScConnectStorageResponse ConnectStorageResponse
        {
            get { return response; }
        }

        public override bool Start()
        {
            base.Start();
            bool bRet = true;
            try
            {
                scoperation.OperationStatus = ScOperationStatus.OperationStarted;
                operation.SetOperationStatus(scoperation);

                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("ResourceEnumeration::Start failed reason = " + ex.Message);
            }

            return bRet;
        }

        public override void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public override void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Run();
        }

        public override void Run()
        {
            try
            {
                try
                {
                    LogManager.eventNotify += new LogManager.NotificationEvent(LogManager_eventNotify);

                    ScProvisioningServiceManager svcmgr = new ScProvisioningServiceManager();
                    // The cast relies on the constructor accepting only a ConnectStorageOperation.
                    ConnectStorageOperation connectOperation = scoperation as ConnectStorageOperation;

                    response = svcmgr.ConnectStorage(connectOperation.ConnectStorageRequest);

                    connectOperation.OperationStatus = ScOperationStatus.OperationDone;
                    // Stored on the operation and returned through ConnectStorageResponse before
                    // Done is reported.
                    connectOperation.ConnectStorageResponse = response;
                    operation.SetOperationStatus(connectOperation);
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    LogUtility.WriteLog(string.Format("ThreadAbortException caught in ConnectStorageDelegator.Run {0} ", ex.Message));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                    operation.SetOperationStatus(scoperation);
                }
                catch (Exception ex)
                {
                    scoperation.OperationResult = new ScException(ex);
                    LogUtility.WriteLog(string.Format("Exception caught in ConnectStorageDelegator.Run {0}", ex.Message));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                    operation.SetOperationStatus(scoperation);
                }
            }
            finally
            {
                LogManager.eventNotify -= new LogManager.NotificationEvent(LogManager_eventNotify);
            }
        }

        void LogManager_eventNotify(string strHost, string strId, string strMessage, ScStatus status)
        {
            operation.CallbackMessage(scoperation, strHost, strMessage, status);
        }
    }

    /// <summary>
    /// Its Run first resolves the missing half of the request and may refuse to go on; it has no
    /// response property, so the response is kept only on the operation.
    /// </summary>
    public class DisconnectStorageDelegator : ThreadDelegator
    {
        public DisconnectStorageDelegator(ISCOperation op, DisconnectStorageOperation operation) : base(op, operation)
        {
        }

        public override bool Start()
        {
            base.Start();
            bool bRet = true;
            try
            {
                scoperation.OperationStatus = ScOperationStatus.OperationStarted;
                operation.SetOperationStatus(scoperation);

                worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("ResourceEnumeration::Start failed reason = " + ex.Message);
            }

            return bRet;
        }

        public override void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        public override void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.Run();
        }

        /// <summary>
        /// Run resolves the LUN path or mount point, applies the in-use check unless Force is set,
        /// then calls DisconnectStorage; each refusal sets OperationFailed, reports it and returns.
        /// </summary>
        public override void Run()
        {
            try
            {
                try
                {
                    LogManager.eventNotify += new LogManager.NotificationEvent(LogManager_eventNotify);

                    ScProvisioningServiceManager svcmgr = new ScProvisioningServiceManager();
                    DisconnectStorageOperation disconnectStorageOperation = scoperation as DisconnectStorageOperation;

                    string volumeGUID = string.Empty;
                    // This may already have reported failure and cleared the request fields;
                    // in that case execution stops here.
                    FindStoragePathOrMountPoint(ref disconnectStorageOperation, ref volumeGUID);
                    if (scoperation.OperationStatus == ScOperationStatus.OperationFailed)
                    {
                        return;
                    }

                    // Without Force, a local server gets an in-use check, and a remote server is
                    // always refused with a message saying its use cannot be determined.
                    if (!disconnectStorageOperation.DisconnectStorageRequest.Force)
                    {
                        //
                        //  Check to see if the disk is in use on the remote volume.
                        //
                        if (UtilityHelper.IsServerLocal(disconnectStorageOperation.DisconnectStorageRequest.Server) == true)
                        {
                            // volumeGUID is empty when both the LUN path and the mount point were
                            // given, because discovery is then skipped, and in that case no in-use
                            // check is made.
                            if (volumeGUID != string.Empty)
                            {
                                // For "\\?\Volume{1234}\", iStart finds "Volume{" and iEnd the
                                // first "}", so rootPath is "Volume{1234}"; if "Volume{" is
                                // absent, iStart is -1 and Substring throws, which the catch below
                                // reports as failure.
                                int iStart = volumeGUID.IndexOf("Volume{");
                                int iEnd = volumeGUID.IndexOf("}");
                                string rootPath = volumeGUID.Substring(iStart, (iEnd - iStart) + 1);
                                if (DeviceIoWrapper.IsDiskVolumeInUse(rootPath))
                                {
                                    // The user is told to rerun with -Force, and Run returns
                                    // before any disconnect call.
                                    string errMsg = string.Format("Message: disk is in use on volume {0}.\nUse -Force or -f parameter to force the operation.", volumeGUID);
                                    LogUtility.WriteLog(string.Format("ThreadAbortException caught in DisconnectStorageDelegator.Run {0} ", errMsg));
                                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                                    scoperation.OperationResult = new ScException(errMsg);
                                    operation.SetOperationStatus(scoperation);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            string errMsg = string.Format("cannot determine whether disk is in use on volume '{0}' at remote server {1}.\nMake sure the remote volume is not in use and then apply -Force or -f parameter to force the operation."
                                ,disconnectStorageOperation.DisconnectStorageRequest.MountPoint, disconnectStorageOperation.DisconnectStorageRequest.Server);
                            LogUtility.WriteLog(string.Format("ThreadAbortException caught in DisconnectStorageDelegator.Run {0} ", errMsg));
                            scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                            scoperation.OperationResult = new ScException(errMsg);
                            operation.SetOperationStatus(scoperation);
                            return;
                        }
                    }

                    // Reached when Force is set, or when the local volume is not in use or has no
                    // GUID.
                    ScDisconnectStorageResponse response = svcmgr.DisconnectStorage(disconnectStorageOperation.DisconnectStorageRequest);
                    disconnectStorageOperation.OperationStatus = ScOperationStatus.OperationDone;
                    disconnectStorageOperation.DisconnectStorageResponse = response;
                    operation.SetOperationStatus(disconnectStorageOperation);
                }
                catch (System.Threading.ThreadAbortException ex)
                {
                    LogUtility.WriteLog(string.Format("ThreadAbortException caught in DisconnectStorageDelegator.Run {0} ", ex.Message));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                    operation.SetOperationStatus(scoperation);
                }
                catch (Exception ex)
                {
                    scoperation.OperationResult = new ScException(ex);
                    LogUtility.WriteLog(string.Format("Exception caught in DisconnectStorageDelegator.Run {0}", ex.Message));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                    operation.SetOperationStatus(scoperation);
                }
            }
            finally
            {
                LogManager.eventNotify -= new LogManager.NotificationEvent(LogManager_eventNotify);
            }
        }

        void LogManager_eventNotify(string strHost, string strId, string strMessage, ScStatus status)
        {
            operation.CallbackMessage(scoperation, strHost, strMessage, status);
        }

        /// <summary>
        /// If the user requests to disconnect the storage based on volume/mountpoint, find the corresponding storage path
        /// If the user requests to disconnect the storage based on storage path, find the corresponding volume/mountpoint.
        /// </summary>
        private void FindStoragePathOrMountPoint(ref DisconnectStorageOperation disconnectStorageOperation, ref string volumeGUID)
        {
            // Reset first, so the caller finds an empty GUID whenever discovery is skipped or
            // fails.
            volumeGUID = string.Empty;
            // Discovery runs only when the LUN path or the mount point is missing; when both are
            // given, the request is left unchanged.
            if (((disconnectStorageOperation.DisconnectStorageRequest.LunPath == null ||
                string.IsNullOrEmpty(disconnectStorageOperation.DisconnectStorageRequest.LunPath.LunPath))) ||
                (string.IsNullOrEmpty(disconnectStorageOperation.DisconnectStorageRequest.MountPoint)) )
            {
                string enumInErrorString = string.Empty;
                try
                {
                    ScDiscoverResourceRequest request = new ScDiscoverResourceRequest();
                    ScDiscoverResourceResponse response = new ScDiscoverResourceResponse();
                    request.TargetHost = new ScHost(disconnectStorageOperation.DisconnectStorageRequest.Server);
                    request.Data[DiscoveryConstants._windows_disks, Types._str] = "true";

                    //
                    //  Get Storage Path
                    //
                    if (!string.IsNullOrEmpty(disconnectStorageOperation.DisconnectStorageRequest.MountPoint))
                    {
                        //
                        //  verify whether it's a mount volume directory link
                        //
                        if (disconnectStorageOperation.DisconnectStorageRequest.LunPath == null || string.IsNullOrEmpty(disconnectStorageOperation.DisconnectStorageRequest.LunPath.LunPath))
                        {
                            enumInErrorString = "Failed to discover the storage path from the specified mount point.\nPlease check event log for any warnings for disk enumeration";
                            string strMountPoint = disconnectStorageOperation.DisconnectStorageRequest.MountPoint;
                            string errorMessage;
                            // The mount point is validated with the helper's second argument
                            // false, and its rewritten form is stored back in the request before
                            // the disk is looked up by it.
                            if(!(UtilityHelper.ValidateMountPointOK(disconnectStorageOperation.DisconnectStorageRequest.Server, false, ref strMountPoint, out errorMessage)))
                            {
                                scoperation.OperationResult = new ScException(new Exception(string.Format("Disconnect Storage operation failed to complete. Error {0}", errorMessage)));
                                LogUtility.WriteLog(string.Format("Exception caught in DisconnectStorageDelegator.Run {0}", string.Format("Disconnect Storage operation failed to complete. Error {0}", errorMessage)));
                                scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                                operation.SetOperationStatus(scoperation);
                                return;
                            }
                            disconnectStorageOperation.DisconnectStorageRequest.MountPoint = strMountPoint;
                            ScDisk hostvolume = new ScDisk();
                            hostvolume.MountPoint = disconnectStorageOperation.DisconnectStorageRequest.MountPoint;
                            request.scResourceID = hostvolume;
                        }
                    }
                    else if (disconnectStorageOperation.DisconnectStorageRequest.LunPath != null && !string.IsNullOrEmpty(disconnectStorageOperation.DisconnectStorageRequest.LunPath.LunPath) 
                        && string.IsNullOrEmpty(disconnectStorageOperation.DisconnectStorageRequest.MountPoint))
                    {
                        //
                        //  Get Mount Point
                        //
                        enumInErrorString = "Failed to discover the mount point from the specified storage path.\nPlease check event log for any warnings for disk enumeration";
                        // With only a LUN path given, discovery looks up the disk by that LUN.
                        ScDisk disk = new ScDisk();
                        disk.Lun = new ScLun(disconnectStorageOperation.DisconnectStorageRequest.LunPath);
                        request.scResourceID = disk;
                    }
                    
                    // When both values are missing, neither branch above sets scResourceID, so
                    // discovery runs with only the target host and the data flag.
                    ScDiscoveryService svcmgr = new ScDiscoveryService();
                    response = svcmgr.DiscoverResources(request);

                    //
                    //  Check for error conditions or empty mount/storage path
                    //
                    if (response == null)
                    {
                        // A null response and an empty list both fail with the message chosen by
                        // the branch above, and that message is empty when neither branch ran.
                        scoperation.OperationResult = new ScException(new Exception(string.Format("Disconnect Storage operation failed to complete. Error {0}", enumInErrorString)));
                        LogUtility.WriteLog(string.Format("Exception caught in DisconnectStorageDelegator.Run {0}", string.Format("Disconnect Storage operation failed to complete. Error {0}", enumInErrorString)));
                        scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                        operation.SetOperationStatus(scoperation);
                        return;
                    }

                    if (response.ResourceList.Count == 0)
                    {
                        scoperation.OperationResult = new ScException(new Exception(string.Format("Disconnect Storage operation failed to complete. Error {0}", enumInErrorString)));
                        LogUtility.WriteLog(string.Format("Exception caught in DisconnectStorageDelegator.Run {0}", string.Format("Disconnect Storage operation failed to complete. Error {0}", enumInErrorString)));
                        scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                        operation.SetOperationStatus(scoperation);
                        return;
                    }

                    // Only the first disk returned is used: it overwrites both the LUN path and
                    // the mount point and supplies volumeGUID for the in-use check.
                    foreach (ScDisk d in response.ResourceList)
                    {
                        // A first disk without LUN details fails the whole operation with the WMI
                        // provider message.
                        if (d.Lun == null)
                        {                            
                            string errMsg = "WMI provider needs to be installed.";
                            scoperation.OperationResult = new ScException(new Exception(string.Format("Disconnect Storage operation failed to complete. Error {0}", errMsg)));
                            LogUtility.WriteLog(string.Format("Exception caught in DisconnectStorageDelegator.Run{0}", string.Format("Disconnect Storage operation failed to complete. Error {0}", errMsg)));
                            scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                            operation.SetOperationStatus(scoperation);
                            return;
                        }
                        disconnectStorageOperation.DisconnectStorageRequest.LunPath = new ScLunPath(d.Lun.GetLunPath());
                        disconnectStorageOperation.DisconnectStorageRequest.MountPoint = d.MountPoint;
                        volumeGUID = d.VolumeGUID;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions during discovery set OperationFailed here, and Run stops at its
                    // status check right after the call.
                    scoperation.OperationResult = new ScException(new Exception(string.Format("Disconnect Storage operation failed to complete. Error {0}", ex.Message)));
                    LogUtility.WriteLog(string.Format("Exception caught in DisconnectStorageDelegator.Run {0}", string.Format("Disconnect Storage operation failed to complete. Error {0}", ex.Message)));
                    scoperation.OperationStatus = ScOperationStatus.OperationFailed;
                    operation.SetOperationStatus(scoperation);
                }
            }
        }
    }
}
