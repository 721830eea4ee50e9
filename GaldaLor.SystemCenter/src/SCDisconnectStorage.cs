using System;
using System.Management;
using System.Management.Automation;
using GaldaLor.SystemCenter;
using System.Text.RegularExpressions;
using GaldaLor.Utilities;
using GaldaLor.SystemCenter.ServiceProxy;
using System.Collections.Generic;
using GaldaLor.SystemCenter.ServiceLayer;
using SCHelper;


namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// powershell cmdlet for storage disconnect operation
    /// </summary>
    [Cmdlet(VerbsCommunications.Disconnect, "Storage", SupportsShouldProcess = true)]
    public class SCDisconnectStorage : ScStorageBase , ISCOperation
    {
        
        /// <summary>
        /// An object that stores and passes around the current progress for this operation
        /// </summary>
        private ProgressData pData = new ProgressData();

        /// <summary>
        /// A thread to process the progress of the current operation
        /// </summary>
        private ProcessProgressData processdata;

        /// <summary>
        /// Storage Path for the storage to be disconnected 
        /// </summary>
        [Parameter(Mandatory=false, Position=1, ValueFromPipelineByPropertyName=true,
            HelpMessage="Storage Path (StorageSystem:LUNPath)")]
        [ValidateNotNullOrEmpty]
        [Alias("p", "path")]
        public string StoragePath
        {
            get { return _storagePath; }
            set { _storagePath = value; }
        }

        /// <summary>
        /// Mount point where the storage is mounted
        /// </summary>
        [Parameter(Mandatory = false, Position = 2, ValueFromPipelineByPropertyName = true,
            HelpMessage = "Mount Point")]
        [Alias("d", "mp", "mount")]
        [ValidateNotNullOrEmpty]
        public string Mountpoint
        {
            get { return _mountpoint; }
            set { _mountpoint = value; }
        }

        /// <summary>
        /// whether to do forceful
        /// </summary>
        private bool _force;
        [Parameter(Mandatory = false, Position = 3, HelpMessage = "Force")]
        [Alias("f")]
        [ValidateNotNullOrEmpty]
        public SwitchParameter Force
        {
            get { return _force; }
            set { _force = value; }
        }

        /// <summary>
        /// The finalizer, Cleans up the resources if not already done so in dispose calls
        /// </summary>
        ~SCDisconnectStorage()
        {
            this.Dispose();
        }

        /// <summary>
        /// Handle the pipleline inputs for pbject initialization
        /// </summary>
        protected override void BeginProcessing()
        {
			// COM security is set up before any other work in this process.
			SCNativeSystemAdaptor.COMSecurity.InitializeSecurity();
			// Opens the log before the first WriteLog call.
			LogUtility.GetUniqueInstance("storageprovision.log");
            WriteVerbose("Starting Disconnect-Storage");
            LogUtility.WriteLog("Starting Disconnect-Storage");
        }

        /// <summary>
        /// the processing starts here
        /// </summary>
        protected override void ProcessRecord()
        {
            // Validate input
            WriteVerbose("Processing Disconnect-Storage...");
            // Confirmation is asked for each record, once its Server is bound. Declining or
            // -WhatIf skips the record.
            try
            {
                // Print out what will change before proceeding
                if (!ShouldProcess(Server, "Disconnect-Storage"))
                {
                    return;
                }
                WriteVerbose("The user confirmed the Input parameters, proceeding with Disconnect-Storage.");
            }
             catch (Exception e)
            {
                WriteDebug("Exception in Disconnect-Storage Cmdlet: " + e.Message);
                LogUtility.WriteLog("Exception in Disconnect-Storage Cmdlet: " + e.Message);
                ThrowTerminatingError(new ErrorRecord(new Exception("Failed to starting Disconnect-Storage on server."), "Failed to starting Disconnect-Storage on server.", ErrorCategory.OperationStopped, this));
            }
            string errorMessage = null;
            // Fails when the storage path lacks exactly one colon, or when neither a path nor a
            // mount point is given.
            if (!ValidateInput(out errorMessage))
            {
                WriteObject(errorMessage);
                ThrowTerminatingError(new ErrorRecord(new Exception("Invalid parameter - " + errorMessage), "Invalid parameter.", ErrorCategory.InvalidArgument, this));
                return;
            }
            try
            {
                
                // With no path, LunPath is null and the request is identified only by its mount
                // point.
                ScLunPath scSourceLunPath = StoragePath != null ? new ScLunPath(StoragePath) : null;
                ScDisconnectStorageRequest disconnectStorageRequest = new ScDisconnectStorageRequest();
                disconnectStorageRequest.AppInstance = new ScAppInstance("Disconnect-Storage", "cmdlet");
                disconnectStorageRequest.LunPath = scSourceLunPath;
                disconnectStorageRequest.Server = Server;
                disconnectStorageRequest.Force = (bool)Force;
                if (Mountpoint == null)
                {
                    // An absent mount point is sent as an empty string, not null.
                    disconnectStorageRequest.MountPoint = String.Empty;
                }
                else
                {
                    // Splitting on ':' decides the form. "E" gives ["E"], "E:" gives ["E",""] and
                    // "E:\" gives ["E","\"]; all are treated as drive letters. A colon-free
                    // "\\?\Volume{...}\" gives one long part. "C:\mnt\data" gives two parts and
                    // falls through to the backslash handling below.
                    string[] part = Mountpoint.Split(':');

                    if (part.Length == 1 || (part.Length == 2 && ("\\" == part[1] || part[1] == "")))
                    {
                        // A single part longer than one character is passed on unchanged as a
                        // volume path. A lone letter becomes "E:\".
                        if (part.Length == 1 && part[0].Length > 1)
                        { 
                            // path-based mount point; check for VOLUME part
                            disconnectStorageRequest.MountPoint = part[0];
                        }
                        else
                        {
                            // alphabet-based mount point
                            disconnectStorageRequest.MountPoint = part[0] + ":\\";
                        }

                        // The in-use and open-file checks run only without -Force. With -Force the
                        // request goes out unchecked.
                        if (!(bool)Force)
                        {
                            if (part.Length == 1 && part[0].Length > 1)
                            {
                                Mountpoint = Mountpoint.Trim();
                                // Requires exactly \\?\Volume{8-4-4-4-12 hex}\ with the trailing
                                // backslash, in any letter case. Any other colon-free name of more
                                // than one character is rejected unless -Force is given.
                                Regex regVolumeStr = new Regex(@"^(\\\\\?\\VOLUME\{)([0-9A-F]{8}\-)([0-9A-F]{4}\-)([0-9A-F]{4}\-)([0-9A-F]{4}\-)([0-9A-F]{12})\}\\$",
                                    RegexOptions.IgnoreCase);
                                if (regVolumeStr.IsMatch(Mountpoint))
                                {     
                                    // We need to check whether any volume mount-point is in use before disconnecting the storage.
                                    int start, end;
                                    // The regex guarantees exactly one brace pair. For
                                    // "\\?\Volume{<36-char GUID>}\", start is 4 and end is 47, so
                                    // the 44-character "Volume{...}" is extracted.
                                    start =  Mountpoint.IndexOf("Volume{", StringComparison.OrdinalIgnoreCase);
                                    end = Mountpoint.IndexOf("}");
                                    string volumeId = Mountpoint.Substring(start, end - start + 1);

                                    // Whether a disk is in use can be checked only on the local
                                    // machine, so a remote server is refused unless -Force is
                                    // given.
                                    if (UtilityHelper.IsServerLocal(Server))
                                    {
                                        if (SCHelper.DeviceIoWrapper.IsDiskVolumeInUse(volumeId))
                                        {
                                            ThrowTerminatingError(new ErrorRecord(new Exception(string.Format("disk is in use on volume '{0}'.\nUse -Force or -f parameter to force the operation.", Mountpoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        ThrowTerminatingError(new ErrorRecord(new Exception(string.Format("cannot determine whether disk is in use on volume '{0}' at remote server {1}.\nMake sure the remote volume is not in use and then apply -Force or -f parameter to force the operation.", Mountpoint, disconnectStorageRequest.Server)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                        return;
                                    }
                                }
                                else
                                {
                                    ThrowTerminatingError(new ErrorRecord(new Exception(string.Format("invalid volume GUID '{0}' for mount point.", Mountpoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                    return;
                                }
                            }
                            else
                            {
                                if (UtilityHelper.IsServerLocal(Server))
                                {
                                    // The device check takes the drive as a letter plus colon,
                                    // e.g. "E:".
                                    if (SCHelper.DeviceIoWrapper.IsDiskVolumeInUse(part[0] + ":"))
                                    {
                                        ThrowTerminatingError(new ErrorRecord(new Exception(string.Format("disk is in use on drive '{0}'.\nUse -Force or -f parameter to force the operation.", disconnectStorageRequest.MountPoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                        return;
                                    }
                                }
                                else
                                {
                                    ThrowTerminatingError(new ErrorRecord(new Exception(string.Format("cannot determine whether disk is in use on drive '{0}' at remote server {1}.\nMake sure the remote volume is not in use and then apply -Force or -f parameter to force the operation.", disconnectStorageRequest.MountPoint, disconnectStorageRequest.Server)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                    return;
                                }

                                // Reached only for a local server whose disk is not in use,
                                // because the remote branch has already ended the command.
                                if (UtilityHelper.IsAnyFileOpenOnDrive(disconnectStorageRequest.Server, part[0]))
                                {
                                    ThrowTerminatingError(new ErrorRecord(new Exception(string.Format("file is open in disk drive '{0}'.\nUse -Force or -f parameter to force the operation.", disconnectStorageRequest.MountPoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                    return;
                                }
                            }
                        }
                    }
                    else if (Mountpoint.EndsWith("\\"))
                    {
                        // All other forms are given a trailing backslash, e.g. "C:\mnt\data"
                        // becomes "C:\mnt\data\".
                        disconnectStorageRequest.MountPoint = Mountpoint;
                    }
                    else
                    {
                        disconnectStorageRequest.MountPoint = Mountpoint + "\\";
                    }
                }

                DisconnectStorageOperation storageOperation = new DisconnectStorageOperation(disconnectStorageRequest);

               
                // processdata must exist before the delegator starts, because its callbacks call
                // processdata.SetEvent.
                DisconnectStorageDelegator disconnectStorageDelegator = new DisconnectStorageDelegator(this, storageOperation);

                // Create the secondary thread which processes the progress of the Disconnect-Storage activity
                pData = new ProgressData();
                processdata = new ProcessProgressData(this, pData, storageOperation);

                // Start the Disconnect-Storage secondary thread
                disconnectStorageDelegator.Start();

                // Start the progress thread which processes the progress of the Disconnect-Storage activity
                processdata.Start();
            }
            catch (Exception e)
            {
                ThrowTerminatingError(new ErrorRecord(new Exception("An unexpected Error occurred while executing Disconnect-Storage.\n Details: " + e.Message + " \n Stack Trace : " + e.StackTrace), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        protected override void EndProcessing()
        {
            // Runs once after all records; Dispose is also reached from the finalizer.
            Dispose();
            WriteVerbose("Completed Disconnect-Storage");
        }

        /// <summary>
        /// To validate the input(Provision) parameters passed in the cmdlet
        /// </summary>
        private bool ValidateInput(out string errorMessage)
        {
            // Validate Source StoragePath format
            if (!String.IsNullOrEmpty(StoragePath))
            {
                // The path must contain exactly one colon: "sys:/vol/lun" passes, while "sys" and
                // "a:b:c" fail.
                string[] sublocationparts = StoragePath.Split(':');
                if (2 != sublocationparts.Length)
                {
                    errorMessage = "Invalid storage path";
                    LogUtility.WriteLog("Exception in Disconnect-Storage cmdlet: " + errorMessage);
                    return false;
                }

            }
            else if (String.IsNullOrEmpty(Mountpoint))
            {
                errorMessage = "Neither storage path nor mount point is specified.\nYou must specify at least one of these two parameters.\nRun 'Get-Help Disconnect-Storage' for more information.";
                LogUtility.WriteLog("Exception in Disconnect-Storage cmdlet: " + errorMessage);
                return false;
            }
            // Reached when a path with one colon is given, or when the path is empty but a mount
            // point is set.
            errorMessage = String.Empty;
            LogUtility.WriteLog("Validation of input parameter is successful in Disconnect-Storage cmdlet.");
            return true;
        }

        /// <summary>
        /// Set the complete status of an operstion, this is called by the MI object that is executing the Disconnect-Storage activity
        /// </summary>
        /// <param name="op">the operation object for which the operation is completed</param>
        public void SetOperationStatus(ScOperation op)
        {
            // read the status here
            if (op.OperationStatus == ScOperationStatus.OperationDone)
            {
                // Completed is set before StatusOK on both branches, and the progress thread is
                // woken for every status, final or not.
                this.pData.Completed = true;
                this.pData.StatusOK = true;
            }
            else if (op.OperationStatus == ScOperationStatus.OperationFailed || op.OperationStatus == ScOperationStatus.OperationAborted)
            {
                this.pData.Completed = true;
                this.pData.StatusOK = false;
            }
            this.processdata.SetEvent();
        }

        /// <summary>
        /// Callback for provisioning job to report status
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="sMachineName"></param>
        /// <param name="sMessage"></param>
        public void CallbackMessage(ScOperation operation, string sMachineName, string sMessage, ScStatus status)
        {
            // Entries read as "machine:message", e.g. "HOST1:Disk offline".
            this.pData.AddAnEntry(sMachineName + (":") + sMessage, status);
            this.processdata.SetEvent();
        }
        /// <summary>
        /// Messages arriving through this overload are not recorded in the progress data.
        /// </summary>
        public void CallbackMessage(ScOperation operation, ScEventMessage eventMessage)
        {                
        }

    }
}
