/*
 * Validates a request for a new LUN in a PowerShell cmdlet, then creates the LUN on a background
 * worker. ProcessRecord asks ShouldProcess, builds a ScLunSize from Size and runs ValidateInput.
 * ValidateInput checks the StorageSystem:LUNPath form, the size, the mount point, the initiator
 * names and the free space the storage system reports. ProcessRecord then fills a
 * ScCreateStorageRequest, hands it to a NewStorageDelegator and starts a ProcessProgressData next
 * to it. The worker reports back through the ISCOperation callbacks, which update the shared pData
 * and signal processdata, and EndProcessing writes the LUN once the delegator holds a response.
 */
using System;
using System.Security.Principal;
using System.Management.Automation;
using System.Management;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using System.Collections.Generic;
using SCHelper;
using SCCore;
using SCDiscoveryContracts;
using SCDiscoveryCore;
using SCProvisioningCore;
using SCProvisioningContracts;
using SCNativeSystemAdaptor;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Defines the Cmdlet - New-Storage. Lets the user provision and allot a storage
    /// on a hyper-v machine.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "Storage", SupportsShouldProcess = true)]
    public class ScNewStorage : ScStorageBase, ISCOperation
    {
        private string _size;
        private string[] _initiatorname;
        /// <summary>
        /// Stays null unless InitiatorName was given; ValidateInput fills it only with names that
        /// passed a check, and the request takes it as is, null included.
        /// </summary>
        private List<string> _initiatorList;
        /// <summary>
        /// Rebuilt for every record in ProcessRecord from Size before ValidateInput runs, because
        /// ValidateInput reads its Size.
        /// </summary>
        private ScLunSize scLunSize;
        /// <summary>
        /// Holds the delegator of the latest record only; EndProcessing reads its response, so each
        /// record replaces the one whose result is written at the end.
        /// </summary>
        private NewStorageDelegator newStorageDelegator;
        /// <summary>
        /// Signalled by both callbacks whenever pData changes; it must exist before the delegator
        /// starts, because Start reports OperationStarted synchronously and that signals it.
        /// </summary>
        private ProcessProgressData processdata;
        /// <summary>
        /// Set by ValidateInput for each accepted initiator and checked together, so that a mix of
        /// iSCSI and FCP names is refused.
        /// </summary>
        private bool isIscsiInitiator;
        private bool isFcpInitiator;

        #region I/P Parameters

        /// <summary>
        /// ValidateInput requires the value to split on ':' into exactly two parts, and it uses the
        /// first part as the storage system to connect to.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Alias("p", "path")]
        [Parameter(Mandatory=true,
            Position=1,
            ValueFromPipelineByPropertyName=true,
            HelpMessage="Storage Path (StorageSystem:LUNPath)")]
        public string StoragePath
        {
            get { return this._storagePath; }
            set { this._storagePath = value; }
        }


        /// <summary>
        /// The text goes to ScLunSize.SizeStr; ValidateInput refuses the request when the resulting
        /// Size is zero or less, or larger than the volume's reported maximum.
        /// </summary>
        [Alias("z", "sz")]
        [Parameter(Mandatory=true,
            Position=2,
            ValueFromPipelineByPropertyName=true,
            HelpMessage="Size of the LUN (KB | MB | GB | TB)")]
        [ValidateNotNullOrEmpty]
        public string Size
        {
            get { return this._size; }
            set { this._size = value; }
        }

        /// <summary>
        /// ValidateMountPointOK may rewrite _mountpoint through ref, and the request then takes the
        /// rewritten value, or an empty string when no mount point was given.
        /// </summary>
        [Alias("d", "mp", "mount")]
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory=false,
            Position=3,
            ValueFromPipelineByPropertyName=true,
            HelpMessage="Mount Point")]
        public string Mountpoint
        {
            get { return this._mountpoint; }
            set { this._mountpoint = value; }
        }

        /// <summary>
        /// Each name must pass the iSCSI or the FCP name check, and all the names must be of one
        /// kind.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Mandatory=false,
            Position=4,
            ValueFromPipelineByPropertyName=true,
            HelpMessage="Initiator names")]
        [Alias("i", "initiator")]
        public string[] InitiatorName
        {
            get { return this._initiatorname; }
            set { this._initiatorname = value; }
        }

        #endregion
        #region ICmdlet Members

        /// <summary>
        /// Runs once before any record, so COM security and the storageprovision.log instance are
        /// set up before the first log line is written.
        /// </summary>
        protected override void BeginProcessing()
        {
            COMSecurity.InitializeSecurity();
            LogUtility.GetUniqueInstance("storageprovision.log");
            WriteVerbose("Starting New-Storage");
            LogUtility.WriteLog("Starting New-Storage");
        }

        /// <summary>
        /// Set at declaration so the callbacks always have an object, and replaced for each record
        /// before that record's delegator is created.
        /// </summary>
        private ProgressData pData = new ProgressData();
        protected override void ProcessRecord()
        {
            WriteVerbose("Processing New-Storage...");
            // A response already held from an earlier record's delegator is written before this
            // record's own work begins.
            if (newStorageDelegator != null && newStorageDelegator.CreateStorageResponse != null)
            {
                WriteObject(new ScPSLun(newStorageDelegator.CreateStorageResponse.Lun));
            }
            try
            {
                // ShouldProcess covers -WhatIf and -Confirm for each record, once its Server is
                // bound; declining skips the record before any validation or storage call is made.
                if (!ShouldProcess(Server, "New-Storage"))
                {
                    return;
                }
                WriteVerbose("The user confirmed the Input parameters, proceeding with New-Storage.");
            }
            catch (Exception e)
            {
                WriteDebug("Exception in New-Storage Cmdlet: " + e.Message);
                LogUtility.WriteLog("Exception in New-Storage Cmdlet: " + e.Message);
                ThrowTerminatingError(new ErrorRecord(new Exception("Failed to starting New-Storage on server."), "Failed to starting New-Storage on server.", ErrorCategory.OperationStopped, this));
            }
            string errorMessage;
            // A fresh size object per record means validation never reads a size left over from an
            // earlier record.
            scLunSize = new ScLunSize();
            scLunSize.SizeStr = Size;
            if (!ValidateInput(out errorMessage))
            {
                ThrowTerminatingError(new ErrorRecord(new Exception("Invalid parameter - " + errorMessage), "Invalid parameter.", ErrorCategory.InvalidArgument, this));
                return;
            }
            try
            {
                ScLunPath lunPath = new ScLunPath(this.StoragePath);
                ScCreateStorageRequest createStorageRequest = new ScCreateStorageRequest();
                createStorageRequest.AppInstance = new ScAppInstance("New-Storage", "cmdlet");
                createStorageRequest.LunPath = lunPath;
                createStorageRequest.LunSize = scLunSize;
                createStorageRequest.Server = this.Server;
                // A missing mount point reaches the request as an empty string, not as null.
                createStorageRequest.MountPoint = this.Mountpoint == null ? string.Empty : Mountpoint;
                createStorageRequest.InitiatorList = _initiatorList;
                createStorageRequest.bSpaceReserved = true;

                NewStorageOperation newStorageOperation = new NewStorageOperation(createStorageRequest);
                // Order matters here: pData is replaced and processdata is created before
                // newStorageDelegator.Start, because Start calls SetOperationStatus at once and
                // that signals processdata; processdata starts only after the worker is launched.
                pData = new ProgressData();
                newStorageDelegator = new NewStorageDelegator(this, newStorageOperation);
                processdata = new ProcessProgressData(this, pData, newStorageOperation);
                newStorageDelegator.Start();
                processdata.Start();
            }
            catch (Exception ex)
            {
                // The error message carries both the exception text and its stack trace.
                ThrowTerminatingError(new ErrorRecord(new Exception("An unexpected Error occurred while executing New-Storage.\n Details: " + ex.Message + string.Format(" \n Stack Trace : {0}", ex.StackTrace)), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        protected override void EndProcessing()
        {
            // Nothing is written when no record created a delegator, or when the last delegator
            // holds no response.
            if(newStorageDelegator != null && newStorageDelegator.CreateStorageResponse != null)
            {
                ScPSLun psLun = new ScPSLun(newStorageDelegator.CreateStorageResponse.Lun);
                WriteObject(psLun);
            }

            Dispose();
            WriteVerbose("Completed New-Storage");
        }

        /// <summary>
        /// Local checks run first and the storage system is contacted only after they pass; the
        /// first failure sets errorMessage, logs it and returns false, and only a full pass returns
        /// true with an empty message.
        /// </summary>
        private bool ValidateInput(out string errorMessage)
        {
            // For example, "filer1:/vol/vol1/lun1" gives two parts and passes, while "filer1"
            // gives one part and "a:b:c" gives three, and both of those fail.
            string[] server = StoragePath.Split(new Char[] { ':' });
            if (server.Length != 2)
            {
                errorMessage = "Invalid storage path";
                LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
                return false;
            }

            if (scLunSize.Size <= 0)
            {
                errorMessage = string.Format(
                    "Invalid storage size {0}.\nSize shall be in KB, MB, GB or TB. The default is GB.",
                    scLunSize.SizeStr);
                LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
                return false;
            }

            // The helper may rewrite _mountpoint through ref; on failure its own message is
            // returned.
            if (!UtilityHelper.ValidateMountPointOK(this.Server, true, ref _mountpoint, out errorMessage))
            {
                LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
                return false;
			}

			if (InitiatorName != null)
			{
				_initiatorList = new System.Collections.Generic.List<string>();

				// Each name is tried as iSCSI first and then as FCP; a name that matches neither
				// ends validation at once.
				foreach(string initName in InitiatorName)
				{
					if (InitiatorIscsi.ValidateName(initName))
					{
						isIscsiInitiator  = true;
					    _initiatorList.Add(initName);
					}
					else if (InitiatorFcp.ValidateName(initName))
					{
                        isFcpInitiator  = true;
					    _initiatorList.Add(initName);
                    }
					else
					{
						errorMessage = "Invalid initiator name.";
						LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
						return false;
					}
					// The check runs after every name, so the first name of the second kind fails;
					// for example, an iSCSI name followed by an FCP name fails on the second.
					if (isIscsiInitiator && isFcpInitiator)
					{
						errorMessage = "Cannot specify both iSCSI and FCP initiators.";
						LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
						return false;
					}
				}
			}

            long availableSize = 0;

            try
            {
                string lunTypeNonSupport = string.Empty;
                // server[0] is the storage-system part of StoragePath; any exception from here on,
                // including the version message thrown below, is caught by the outer catch and
                // returned as errorMessage.
                NaFiler filer = ScOntapiHelper.ConnectToFiler(server[0]);
                if (!ScOntapiHelper.IsHyperVLunTypeSupported(filer, out lunTypeNonSupport))
                {
                    string ontapeMsg = string.Format("'{0}' on storage system '{1}' does not meet the requirement. GaldaLor release must be 7.3.1 or later.", lunTypeNonSupport, server[0]);
                    LogUtility.WriteLog(ontapeMsg);
                    throw new Exception(ontapeMsg);
                }

                ScLunPath lunPath = new ScLunPath(this.StoragePath);
                GaldaLor.Ontapi.Filer.Lun73.LunGetMaxsize newMaxSize = new GaldaLor.Ontapi.Filer.Lun73.LunGetMaxsize();
                // The maximum is asked for the volume or qtree that contains the LUN, for the
                // hyper_v LUN type.
                newMaxSize.Path = ScOntapiHelper.GetVolOrQtreePath(lunPath);
                newMaxSize.Type = "hyper_v";

                try
                {
                    GaldaLor.Ontapi.Filer.Lun73.LunGetMaxsizeResult spResult = newMaxSize.Invoke(filer);
                    // Only the size without snapshot reserve is compared with the requested size.
                    availableSize = (long)spResult.WithoutSnapshotReserve.Value;
                }
                catch (Exception ontapEx)
                {
                    errorMessage = ontapEx.Message;
                    LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
                    return false;
                }
                // A size equal to the reported maximum passes; only a larger size fails.
                if (scLunSize.Size > availableSize)
                {
                    errorMessage = "Invalid storage size - no enough space in the containing volume.";
                    LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
                    return false;
                }
                
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
                return false;
            }
                        
            errorMessage = string.Empty;
            
            LogUtility.WriteLog("Validation of input parameter is successful in New-Storage cmdlet.");
            return true;
        }

        #endregion

        #region Implementing ISCOperation

        /// <summary>
        /// Done marks pData completed and OK, Failed or Aborted mark it completed and not OK, and
        /// any other status, such as OperationStarted, leaves pData unchanged; processdata is
        /// signalled in every case.
        /// </summary>
        public void SetOperationStatus(ScOperation op)
        {
            if (op.OperationStatus == ScOperationStatus.OperationDone)
            {
                pData.Completed = true;
                pData.StatusOK  = true;
            }
            else if (op.OperationStatus == ScOperationStatus.OperationFailed || op.OperationStatus == ScOperationStatus.OperationAborted)
            {
                pData.Completed = true;
                pData.StatusOK  = false;
            }
            processdata.SetEvent();
        }

        /// <summary>
        /// Each message is stored as "machine:message" with its status, for example "HV01:Creating
        /// LUN", and then processdata is signalled.
        /// </summary>
        public void CallbackMessage(ScOperation operation, string sMachineName, string sMessage, ScStatus status)
        {            
            pData.AddAnEntry(string.Format("{0}:{1}", sMachineName, sMessage), status);
            processdata.SetEvent();
        }

        /// <summary>
        /// Event messages are ignored.
        /// </summary>
        public void CallbackMessage(ScOperation operation, ScEventMessage eventMessage)
        {
        }

        #endregion
    }
}
