/*
 * Implements the Connect-Storage cmdlet, which attaches a LUN given as StorageSystem:LUNPath to
 * the server, optionally at a mount point and for chosen initiators. For each record it confirms
 * with ShouldProcess, validates input, and builds a ConnectStorageRequest. It then starts a
 * ConnectStorageDelegator that does the work and a ProcessProgressData that shows progress.
 * Through the ISCOperation members the delegator updates the shared ProgressData and signals the
 * progress object. EndProcessing writes the LUN from the last delegator's response.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using GaldaLor.SystemCenter;
using SCHelper;

namespace GaldaLor.SystemCenter
{
    [Cmdlet(VerbsCommunications.Connect, "Storage", SupportsShouldProcess = true)]
    public class SCConnectStorage : ScStorageBase, ISCOperation
    {
        #region Variables
        /// <summary>
        /// Raw -InitiatorName values; ValidateInput copies them into _initiatorList for the
        /// request.
        /// </summary>
        private string[] _initiatorname;
        /// <summary>
        /// Stays null when no initiator names were given, and is passed to the request as is.
        /// </summary>
        private List<string> _initiatorList = null;

        /// <summary>
        /// Holds the delegator of the most recent record. The next record and EndProcessing read
        /// its response.
        /// </summary>
        private ConnectStorageDelegator _connectStorageDelegator;
        /// <summary>
        /// Replaced for every record. SetOperationStatus and CallbackMessage write into whichever
        /// instance is current.
        /// </summary>
        private ProgressData pData = new ProgressData();
        /// <summary>
        /// Progress reporter for the current record, signalled through SetEvent whenever pData
        /// changes.
        /// </summary>
        private ProcessProgressData _processdata;
        #endregion

        #region Properties

        [Parameter(Mandatory = true, Position = 1, ValueFromPipelineByPropertyName = true, HelpMessage = "Storage Path (StorageSystem:LUNPath)")]
        [ValidateNotNullOrEmpty]
        [Alias("p", "path")]
        public string StoragePath
        {
            get { return _storagePath; }
            set { _storagePath = value; }
        }

        [ValidateNotNullOrEmpty()]
        [Alias("d", "mp", "mount")]
        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Mount Point")]
        public string Mountpoint
        {
            get { return _mountpoint; }
            set { _mountpoint = value; }

        }

        [ValidateNotNullOrEmpty()]
        [Alias("i", "initiator")]
        [Parameter(Mandatory = false, Position = 3, ValueFromPipelineByPropertyName = true, HelpMessage = "Initiator names")]
        public string[] InitiatorName
        {
            get { return _initiatorname; }
            set { _initiatorname = value; }
        }

        #endregion Properties

        ~SCConnectStorage()
        {
            this.Dispose();
        }

        /// <summary>
        /// Sets up COM security and the storageprovision.log log before any record is processed.
        /// </summary>
        protected override void BeginProcessing()
        {
            SCNativeSystemAdaptor.COMSecurity.InitializeSecurity();
            LogUtility.GetUniqueInstance("storageprovision.log");
            this.WriteVerbose("Starting Connect-Storage");
            LogUtility.WriteLog("Starting Connect-Storage");
        }

        //Perform operation here

        protected override void ProcessRecord()
        {
            this.WriteVerbose("Processing Connect-Storage...");
            try
            {
                // Asked for each record, once its Server is bound; declining or -WhatIf skips
                // the record.
                if (!ShouldProcess(Server, "Connect-Storage"))
                {
                    // Skipping returns before validation, so nothing is logged or started for this
                    // record.
                    return;
                }

                WriteVerbose(
                    "The user confirmed the Input parameters, proceeding with Connect-Storage.");
            }
            catch (Exception ex)
            {
                this.WriteDebug(
                   "Exception in Connect-Storage Cmdlet: " + ex.Message);
                LogUtility.WriteLog("Exception in Connect-Storage Cmdlet: " + ex.Message);
                this.ThrowTerminatingError(
                            new ErrorRecord(
                            new Exception("Failed to starting Connect-Storage on server."),
                            "Failed to starting Connect-Storage on server.",
                            ErrorCategory.OperationStopped, this));
            }

            string errorMessage = null;
            // ValidateInput may rewrite _mountpoint and fills _initiatorList, so it must run
            // before the request is built.
            if (!this.ValidateInput(out errorMessage))
            {
                this.WriteObject(errorMessage);
                this.ThrowTerminatingError(
                    new ErrorRecord(new Exception("Invalid parameter - " + errorMessage),
                    "Invalid parameter.",
                    ErrorCategory.InvalidArgument, this));

                return;
            }
            try
            {
                // Set the parameters for the connect storage request
                ScLunPath msLunPath = new ScLunPath(StoragePath);
                ScConnectStorageRequest createRequest = new ScConnectStorageRequest();
                createRequest.AppInstance = new ScAppInstance("Connect-Storage", "cmdlet");
                createRequest.LunPath = msLunPath;
                createRequest.Server = Server;
                // A missing mount point is sent as an empty string rather than null.
                createRequest.MountPoint = this.Mountpoint == null ? string.Empty : this.Mountpoint;
                createRequest.InitiatorList = _initiatorList;

                ConnectStorageOperation opConnectStorage = new ConnectStorageOperation(createRequest);
                // Writes the LUN from the previous record's delegator before that delegator is
                // replaced.
                if (_connectStorageDelegator != null && _connectStorageDelegator.ConnectStorageResponse != null)
                {
                    this.WriteObject(new ScPSLun(_connectStorageDelegator.ConnectStorageResponse.Lun));
                }
                // A fresh ProgressData is created before the delegator, so status callbacks from
                // the new operation land in the new instance.
                pData = new ProgressData();
                _connectStorageDelegator = new ConnectStorageDelegator(this, opConnectStorage);
                _processdata = new ProcessProgressData(this, pData, opConnectStorage);

                // The delegator is started before the progress reporter, and both use the same
                // operation object.
                _connectStorageDelegator.Start();
                _processdata.Start();

            }
            catch (Exception ex)
            {
                this.ThrowTerminatingError(
                    new ErrorRecord(new Exception("An unexpected Error occurred while executing Connect-Storage.\n Details: "
                    + ex.Message + " \n Stack Trace : " + ex.StackTrace), "Operation failed to complete",
                    ErrorCategory.OpenError, this));
            }
        }

        protected override void EndProcessing()
        {
            // Only the last record's LUN is written here; earlier ones were written when the next
            // record began.
            if (_connectStorageDelegator != null && _connectStorageDelegator.ConnectStorageResponse != null)
            {
                ScPSLun lun = new ScPSLun(_connectStorageDelegator.ConnectStorageResponse.Lun);
                this.WriteObject(lun);
            }

            this.Dispose();

            this.WriteVerbose("Completed Connect-Storage");
        }

        /// <summary>
        /// This method validates the input passed. If validation fails, it
        /// returns false. If validation succeeds it returns true.
        /// </summary>
        private bool ValidateInput(out string errorMessage)
        {
            if (StoragePath == null)
            {
                errorMessage = "No storage path is specified.";
                LogUtility.WriteLog("Exception in Connect-Storage cmdlet: " + errorMessage);
                return false;
            }
            // The path must contain exactly one colon. For example, "sys1:/vol/v1/lun0" gives 2
            // parts and passes, while "sys1" gives 1 and "a:b:c" gives 3, and both fail.
            string[] splits = StoragePath.Split(':');
            if (splits.Length != 2)
            {
                errorMessage = "Invalid storage path";
                LogUtility.WriteLog("Exception in Connect-Storage cmdlet: " + errorMessage);
                return false;
            }

            // Passes the backing _mountpoint field by ref so the validated form replaces what the
            // user typed.
            if (!UtilityHelper.ValidateMountPointOK(this.Server ,true, ref this._mountpoint, out errorMessage))
            {
                LogUtility.WriteLog("Exception in New-Storage cmdlet: " + errorMessage);
                return false;
            }

            if (InitiatorName != null)
            {
                _initiatorList = new List<string>(this.InitiatorName);
            }

            errorMessage = string.Empty;
            LogUtility.WriteLog("Validation of input parameter is successful in Connect-Storage cmdlet.");
            return true;
        }

        #region ISCOperation Members

        public void SetOperationStatus(ScOperation op)
        {
            // Done and Failed/Aborted both mark completion and differ only in StatusOK. Other
            // statuses leave pData unchanged but still signal the reporter.
            if (op.OperationStatus == ScOperationStatus.OperationDone)
            {
                pData.Completed = true;
                pData.StatusOK = true;
            }
            else if (op.OperationStatus == ScOperationStatus.OperationFailed ||
                op.OperationStatus == ScOperationStatus.OperationAborted)
            {
                pData.Completed = true;
                pData.StatusOK = false;
            }

            _processdata.SetEvent();
        }

        public void CallbackMessage(ScOperation operation, string sMachineName, string sMessage, ScStatus status)
        {
            // Each entry is "machine:message", for example "srv1:Disk connected", stored together
            // with its status.
            pData.AddAnEntry(string.Format("{0}:{1}", sMachineName, sMessage), status);
            _processdata.SetEvent();
        }

        /// <summary>
        /// Structured event messages are ignored by this cmdlet.
        /// </summary>
        public void CallbackMessage(ScOperation operation, ScEventMessage eventMessage)
        {
            // No Implementation
        }

        #endregion
    }
}
