using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Ontap;
using SCNativeSystemAdaptor;
using SCProvisioningCore;
using SCCore;
using SCConstants;
using SCHelper;

namespace GaldaLor.SystemCenter
{
	/// <summary>
	/// Base class for creating, deleting, restoring Provisioning and DataProtection objects.
	/// </summary>
    public class ScStorageBase : Cmdlet, IDisposable 
	{
        /// <summary>
        /// Constructor for the class.
        /// </summary>
        public ScStorageBase()
        {

        }

        /// <summary>
        /// Calls the public Dispose, which is empty; only the explicit IDisposable.Dispose sets
        /// bDisposed.
        /// </summary>
        ~ScStorageBase()
        {
            Dispose();
        }

		private string _server;
		/// <summary>
		/// <para type="description">
		/// Server Name or IP address of the storage subsystem/vsphere gateway.
		/// </para>
		///</summary>
		[Parameter(Mandatory = false, Position = 0, ValueFromPipelineByPropertyName = true, HelpMessage = "Server Name or IP address.")]
        [ValidateNotNullOrEmpty]
        [Alias(new string[]{"s"})]
		public string Server
		{
                // An omitted -Server resolves to this machine's host name on first read and keeps
                // it. An explicit empty value is rejected by ValidateNotNullOrEmpty before it gets
                // here.
                get
                {
                    if (string.IsNullOrEmpty(_server))
                    {
                        _server = System.Net.Dns.GetHostName();
                    }
                    return _server; 
                }
				set { _server = value; }
		}

        /// <summary>
        /// Held in the base class so derived cmdlets share the path and mount point fields.
        /// </summary>
        protected string _storagePath;

        protected string _mountpoint;

        protected bool bDisposed;

        /// <summary>
        /// Reached only through an IDisposable reference; calls on the class type go to the public
        /// Dispose below instead.
        /// </summary>
        void IDisposable.Dispose()
        {
            try
            {

            }
            finally
            {
                bDisposed = true;
            }
        }

		/// <summary>
		/// Does nothing; EndProcessing and the finalizer call this overload.
		/// </summary>
		public void Dispose()
        {
        }

	}

    /// <summary>
    /// <para type="synopsis">
    /// Remove Storage cmdlets deletes existing LUN device from Application host.
    /// </para>
    /// <para type="description">
    /// The Remove-Storage cmdlet deletes existing LUN device from Application host.
    /// </para>
    /// <para type="Examples">
    /// <example>
    /// <para>PS C:\>Remove-Storage -Server 10.3.18.1 -LUNPath "filer:vol/vol0/lun1"</para>
    /// <para>Deletes the LUN device /vol/vol0/lun1 on filer from Application host.</para>
    /// <para></para>
    /// </example>
    /// <example>
    /// <para>PS C:\>Remove-Storage -Server 10.3.18.1 -Mountpoint "t:"</para>
    /// <para>Deletes the the LUN device mapped to drive t:.</para>
    /// <para></para>
    /// </example>
    /// </para>
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "Storage", SupportsShouldProcess = true)]
    public class SCRemoveStorage : ScStorageBase, ISCOperation
    {
        /// <summary>
        /// Shared between the operation callbacks and the progress loop, as in New-Clone.
        /// </summary>
        private ProgressData pData = new ProgressData();
        private ProcessProgressData processdata;
        private bool _force = false;

        /// <summary>
        /// <para type="description">
        /// Specify the storage path which is in format of StorageSystem:LUNPath .
        /// </para>
        ///</summary>
        [Parameter(Mandatory = false, Position = 1, ValueFromPipelineByPropertyName = true, HelpMessage = "Storage Path (StorageSystem:LUNPath)")]
        [Alias(new string[] { "p", "path" })]
        [ValidateNotNullOrEmpty]
        public string StoragePath
        {
            get { return _storagePath; }
            set { _storagePath = value; }
        }

        /// <summary>
        /// <para type="description">
        /// If the LUNPath is null then MountPoint will be used. Specify the drive letter of the device to delete.
        /// 
        /// The system controls the distribution of drive letters. You can choose any unused drive letter.
        /// </para>
        /// <para type="description">
        /// Mount Point may be an existing directory path in NTFS format or drive letter with following format.
        /// DriveLetter: (for example o:) or DriveLetter:\ (for example: o:\)
        /// If MountPoint is drive letter with suffix ":\", the drive letter and ":\" are used in rebinding.
        /// If MountPoint is ending with "\", the "\" will be removed when use "\" to rebind.
        /// Otherwise MountPoint will append "\" before using in rebinding."
        /// </para>
        ///</summary>
        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Mount Point")]
        [ValidateNotNullOrEmpty]
        [Alias(new string[] { "d", "mp", "mount" })]
        public string Mountpoint
        {
            get { return _mountpoint; }
            set { _mountpoint = value; }
        }

        /// <summary>
        /// <para type="description">
        /// Forces the operation even if the disk is in use.
        /// </para>
        ///</summary>
        [Parameter(Position = 3, Mandatory = false, HelpMessage = "Force")]
        [Alias(new string[] { "f" })]
        [ValidateNotNullOrEmpty]
        public SwitchParameter Force
        {
            get { return _force; }
            set { _force = value; }
        }

        ~SCRemoveStorage()
        {
            Dispose();
        }

        /// <summary>
        /// Called by the system before any pipeline objects are passed to the cmdlet.
        /// </summary>
        protected override void BeginProcessing()
        {

            // COM security is set up before any other call in this cmdlet.
            COMSecurity.InitializeSecurity();
            LogUtility.GetUniqueInstance("storageprovision.log");

            base.WriteVerbose("Starting Remove-Storage");
            LogUtility.WriteLog("Starting Remove-Storage");
        }

        /// <summary>
        /// Processes input parameters (LunPath or mountpoint). Validates LunPath or mountpoint. Defaults Server to local server if not specified.
        /// </summary>
        protected override void ProcessRecord()
        {
            base.WriteVerbose("Processing Remove-Storage...");
            string errorMessage = null;
            // At least one of -StoragePath or -Mountpoint must be given. The error message is also
            // written to the pipeline before the cmdlet terminates.
            if (!ValidateInput(out errorMessage))
            {
                base.WriteObject(errorMessage);
                ThrowTerminatingError(new ErrorRecord(new Exception("Invalid parameter - " + errorMessage), "Invalid parameter.", ErrorCategory.InvalidArgument, this));
                return;
            }

            try
            {
                // Confirmation is asked for each record, after inputs are bound and validated, and
                // names only the target server; declining or -WhatIf skips the record. Reading
                // Server here already fills in the local host name when it was omitted.
                if (!ShouldProcess(Server, "Remove-Storage"))
                {
                    return;
                }

                base.WriteVerbose("The user confirmed the Input parameters, proceeding with Remove-Storage.");
            }
            catch (Exception ex)
            {
                base.WriteDebug("Exception in Remove-Storage Cmdlet: " + ex.Message);
                LogUtility.WriteLog("Exception in Remove-Storage Cmdlet: " + ex.Message);
                ThrowTerminatingError(new ErrorRecord(new Exception("Failed to starting Remove-Storage on server."), "Failed to starting Remove-Storage on server.", ErrorCategory.OperationStopped, this));
            }

            try
            {
                // Null when only a mount point was given.
                ScLunPath lunPath = (StoragePath != null) ? new ScLunPath(StoragePath) : null;
                ScDeleteStorageRequest scDeleteStorageRequest = new ScDeleteStorageRequest()
                {
                    AppInstance = new ScAppInstance("Remove-Storage", "cmdlet"),
                    LunPath = lunPath,
                    Server = Server,
                    Force = (bool)Force,
                };

                // An absent mount point is sent as an empty string.
                if (Mountpoint == null)
                {
                    scDeleteStorageRequest.MountPoint = string.Empty;
                }
                else
                {
                    string[] sArrays = Mountpoint.Split(new char[] { ':' });
                    // The first branch takes a bare drive letter ("t"), a letter with colon ("t:"),
                    // a letter with colon and backslash ("t:\"), or a value with no colon at all,
                    // such as a volume GUID path. Every other value passes on with exactly one
                    // trailing backslash: "C:\mnt\d1" becomes "C:\mnt\d1\".
                    if (sArrays.Length == 1 || (sArrays.Length == 2 && (sArrays[1] == "\\" || sArrays[1] == "")))
                    {
                        // A colon-free value longer than one character is kept as given; otherwise
                        // "t", "t:" and "t:\" all become "t:\".
                        if (sArrays.Length == 1 && sArrays[0].Length > 1)
                        {
                            scDeleteStorageRequest.MountPoint = sArrays[0];
                        }
                        else
                        {
                            scDeleteStorageRequest.MountPoint = sArrays[0] + ":\\";
                        }

                        // -Force skips every check below and goes straight to the delete request.
                        if ((bool)Force == false)
                        {
                            // Checked first for both drive letters and volume paths; sArrays[0]
                            // holds the letter or the whole colon-free value.
                            if(UtilityHelper.IsLunMountedOnDrive(scDeleteStorageRequest.Server, sArrays[0]))
                            {
                                ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("luns mapped to this host are mounted on disk drive '{0}'.\nUse -Force or -f parameter to force the operation.", sArrays[0])), "Operation failed to complete", ErrorCategory.OpenError, this));
                                return;
                            }

                            if (sArrays.Length == 1 && sArrays[0].Length > 1)
                            {
                                // Trimmed so surrounding spaces do not fail the match; the request
                                // keeps the value as given.
                                Mountpoint = Mountpoint.Trim();
                                // Accepts only "\\?\Volume{8-4-4-4-12 hex digits}\", in any case,
                                // trailing backslash included.
                                Regex rx = new Regex(@"^(\\\\\?\\VOLUME\{)([0-9A-F]{8}\-)([0-9A-F]{4}\-)([0-9A-F]{4}\-)([0-9A-F]{4}\-)([0-9A-F]{12})\}\\$", RegexOptions.IgnoreCase);
                                if (rx.IsMatch(Mountpoint))
                                {
                                    // Takes "Volume{...}" without the "\\?\" prefix and the
                                    // trailing backslash. The regex allows only one brace pair, so
                                    // the first "}" closes it.
                                    int idx1 = Mountpoint.IndexOf("Volume{", StringComparison.OrdinalIgnoreCase);
                                    int idx2 = Mountpoint.IndexOf("}");
                                    string volGUID = Mountpoint.Substring(idx1, idx2 - idx1 + 1);
                                    
                                    // Use can be checked only on the local machine. For a remote
                                    // server the delete is refused unless -Force is given.
                                    if (UtilityHelper.IsServerLocal(scDeleteStorageRequest.Server))
                                    {
                                        if (DeviceIoWrapper.IsDiskVolumeInUse(volGUID))
                                        {
                                            ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("disk is in use on volume '{0}'.\nUse -Force or -f parameter to force the operation.", Mountpoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("cannot determine whether disk is in use on volume '{0}' at remote server {1}.\nMake sure the remote volume is not in use and then apply -Force or -f parameter to force the operation.", Mountpoint, scDeleteStorageRequest.Server)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                        return;
                                    }
                                }
                                else 
                                {
                                    ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("invalid volume GUID '{0}' for mount point.", Mountpoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                    return;
                                }
                            }
                            else
                            {
                                // The same local-only rule applies to drive letters; the check is
                                // given "t:" without the backslash.
                                if (UtilityHelper.IsServerLocal(scDeleteStorageRequest.Server))
                                {
                                    if (DeviceIoWrapper.IsDiskVolumeInUse(sArrays[0] + ":"))
                                    {
                                        ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("disk is in use on drive '{0}'.\nUse -Force or -f parameter to force the operation.", scDeleteStorageRequest.MountPoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                        return;
                                    }
                                }
                                else
                                {
                                    ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("cannot determine whether disk is in use on drive '{0}' at remote server {1}.\nMake sure the remote volume is not in use and then apply -Force or -f parameter to force the operation.", scDeleteStorageRequest.MountPoint, scDeleteStorageRequest.Server)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                    return;
                                }

                                // Runs only for a local server, since a remote one has already
                                // ended the cmdlet above.
                                if (UtilityHelper.IsAnyFileOpenOnDrive(scDeleteStorageRequest.Server, sArrays[0]))
                                {
                                    ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("file is open in disk drive '{0}'.\nUse -Force or -f parameter to force the operation.", scDeleteStorageRequest.MountPoint)), "Operation failed to complete", ErrorCategory.OpenError, this));
                                    return;
                                }
                            }
                        }
                    }
                    else if (Mountpoint.EndsWith("\\"))
                    {
                        // A directory mount point already ending in a backslash is used as is.
                        scDeleteStorageRequest.MountPoint = Mountpoint;
                    }
                    else
                    {
                        scDeleteStorageRequest.MountPoint = Mountpoint + "\\";
                    }
                }

                // processdata is assigned before the delegator starts because the callbacks call
                // SetEvent on it. Start then blocks this pipeline thread, writing progress until
                // the operation completes.
                DeleteStorageOperation deleteStorageOperation = new DeleteStorageOperation(scDeleteStorageRequest);
                DeleteStorageDelegator _deleteStorageDelegator = new DeleteStorageDelegator(this, deleteStorageOperation);
                pData = new ProgressData();
                processdata = new ProcessProgressData(this, pData, deleteStorageOperation);
                _deleteStorageDelegator.Start();
                processdata.Start();
            }
            catch (Exception ex)
            {
                ThrowTerminatingError(new ErrorRecord(new Exception("An unexpected Error occurred while executing Remove-Storage.\n Details: " + ex.Message + " \n Stack Trace : " + ex.StackTrace), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        /// <summary>
        /// Completes the Cmdlet execution.
        /// </summary>
        protected override void EndProcessing()
        {
            Dispose();
            base.WriteVerbose("Completed Remove-Storage");
        }

        /// <summary>
        /// Requires -StoragePath or -Mountpoint. A storage path must split into exactly two parts
        /// on ':', so "filer:/vol/vol0/lun1" passes while "/vol/vol0/lun1" and "a:b:c" fail. When a
        /// storage path is given, the mount point is not checked here.
        /// </summary>
        private bool ValidateInput(out string errorMessage)
        {
            if (!string.IsNullOrEmpty(StoragePath))
            {
                string[] sArrays = StoragePath.Split(new char[] { ':' });
                if (sArrays.Length != 2)
                {
                    errorMessage = "Invalid storage path";
                    LogUtility.WriteLog("Exception in Remove-Storage cmdlet: " + errorMessage);
                    return false;
                }
            }
            else if (string.IsNullOrEmpty(Mountpoint))
            {
                errorMessage = "Neither storage path nor mount point is specified.\nYou must specify at least one of these two parameters.\nRun 'Get-Help Remove-Storage' for more information.";
                LogUtility.WriteLog("Exception in Remove-Storage cmdlet: " + errorMessage);
                return false;
            }

            errorMessage = String.Empty;
            LogUtility.WriteLog("Validation of input parameter is successful in Remove-Storage cmdlet.");
            return true;
        }

        /// <summary>
        /// Same completion rules as New-Clone: any status other than succeeded, failed or aborted
        /// wakes the loop without ending it.
        /// </summary>
        public void SetOperationStatus(ScOperation op)
        {
            if (op.OperationStatus == ScOperationStatus.OperationSucceeded)
            {
                pData.Completed = true;
                pData.StatusOK = true;
            }
            else if (op.OperationStatus == ScOperationStatus.OperationFailed || op.OperationStatus == ScOperationStatus.OperationAborted)
            {
                pData.Completed = true;
                pData.StatusOK = false;
            }
            processdata.SetEvent();
        }

        public void CallbackMessage(ScOperation operation, string sMachineName, string sMessage, ScStatus status)
        {
            pData.AddAnEntry(String.Format("{0}:{1}", sMachineName, sMessage), status);
            processdata.SetEvent();
        }

        public void CallbackMessage(ScOperation operation, ScEventMessage eventMessage)
        {
        }
    }
}
