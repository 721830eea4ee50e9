/*
 * Implements Remove-StorageSystemCredential, which deletes a stored storage-system entry through
 * StorageSystemsManager.RemoveStorageSystem. ProcessRecord first checks that the system is present
 * in the repository, then asks ShouldProcess, and only then performs the removal. Exceptions in
 * ProcessRecord end the cmdlet with a terminating error that carries the message and stack trace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation; //Windows PowerShell namespace
using GaldaLor.SystemCenter;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Principal;

namespace GaldaLor.SystemCenter
{
    /// <summary> 
    /// This cmdlet removes the stored credentials of a storage system 
    /// </summary>
    [Cmdlet(VerbsCommon.Remove, "StorageSystemCredential", SupportsShouldProcess = true)]
    public class ScRemoveStorageSystemCmdlet : Cmdlet, IDisposable
    {
        #region variables

        /// <summary>
        /// Storage system name : Required parameter (-system command line switch)
        /// </summary>
        private string system = string.Empty;
        /// <summary>
        /// Set by Dispose only; nothing else here reads it.
        /// </summary>
        protected bool bDisposed = false;

        #endregion

        #region Properties

        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Storage System Name or IP address.")]
        [ValidateNotNullOrEmpty]
        [Alias("system")]
        public string StorageSystem
        {
            get { return system; }
            set { system = value; }
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// destructor
        /// </summary>
        ~ScRemoveStorageSystemCmdlet()
        {
            Dispose();
        }

        protected override void BeginProcessing()
        {
            WriteVerbose("Starting Remove-StorageSystemCredential");
            LogUtility.WriteLog("Starting Remove-StorageSystemCredential");
        }
        protected override void ProcessRecord()
        {
            try
            {
                WriteVerbose("Processing Remove-StorageSystemCredential..");

                List<string> strLog = null;

                bool fTest = this.ValidateInput(out strLog);
                // ValidateInput writes its messages straight to the pipeline and never fills
                // strLog, so an empty list is written here.
                this.WriteObject(strLog);
                if (!fTest)
                {
                    this.ThrowTerminatingError(
                                new ErrorRecord(new Exception("Input Not Valid"),
                                "Input not valid", ErrorCategory.InvalidArgument, this));
                }

                WriteObject("The input parameters validation successful.");

                // Confirmation is asked only after the system has been found in the repository.
                if (!ShouldProcess(system, "Remove-StorageSystemCredential"))
                {
                    return;
                }

                this.WriteDebug("Proceeding with Remove-StorageSystemCredential. ");

                WriteVerbose("The user confirmed the Input parameters, proceeding with Remove-StorageSystemCredential.");

                // Fails only when an exception occurred during removal; a false result from
                // RemoveStorageSystem is reported as a message but still counts as success.
                if (!InvokeRemoveStorageSystemOperation())
                {
                    this.ThrowTerminatingError(
                                new ErrorRecord(new Exception("Failed to remove the StorageSystem."),
                                "Operation failed to complete", ErrorCategory.OpenError, this));
                }

            }
            catch (Exception ex)
            {
               this.ThrowTerminatingError(
                               new ErrorRecord(new Exception("An unexpected Error occurred while executing Remove-StorageSystemCredential.\n Details: "
                               + ex.Message + " \n Stack Trace : " + ex.StackTrace), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        /// <summary>
        /// This function follows :
        /// 1. Remove StorageSystem In Repository
        /// </summary>
        public bool InvokeRemoveStorageSystemOperation()
        {
            try
            {
                StorageSystemsManager storageSystemsManager = new StorageSystemsManager();
                bool result = storageSystemsManager.RemoveStorageSystem(this.system);

                // Reports a failed repository update as output only and leaves the return value
                // true.
                if (!result)
                {
                    this.WriteObject("Remove-StorageSystemCredential:  Error while updating <" + this.system + "> StorageSystem to XML.");
                }
                else
                    this.WriteObject("Remove-StorageSystemCredential: Successfully removed the <" + this.system + "> StorageSystem.");
            }
            catch (Exception e)
            {
                // The ErrorRecord is built only to format the exception text for the verbose,
                // debug and output streams.
                ErrorRecord errorRecord = new ErrorRecord(e, e.Message, ErrorCategory.InvalidResult, e.ToString());
                this.WriteVerbose("Remove-StorageSystemCredential operation failed. Error " + errorRecord);
                this.WriteDebug("Remove-StorageSystemCredential operation failed. Error " + errorRecord);
                this.WriteObject("Remove-StorageSystemCredential operation failed. Error " + errorRecord);
                return (false);
            }
            return (true);
        }

        #endregion Overrides

        #region Methods

        /// <summary>
        /// Public dispose method to finalize and release unmanaged resources
        /// </summary>
        public void Dispose()
        {
            try
            { }
            finally
            {
                // Set in finally so it is set even if anything added to the try block throws.
                bDisposed = true;
            }
        }

        /// <summary>
        /// Runs when the pipeline is stopped and marks the cmdlet disposed.
        /// </summary>
        protected override void StopProcessing()
        {
            this.Dispose();
            this.WriteVerbose(
                "Completed Remove-StorageSystemCredential");
            this.WriteDebug(
                "Completed Remove-StorageSystemCredential");
        }

        #endregion

        /// <summary>
        /// This method validates the input passed. If validation fails, it
        /// returns false. If validation succeeds it returns true.
        /// </summary>
        public bool ValidateInput(out List<string> strLog)
        {
            // Left empty because the result messages are written directly with WriteObject.
            strLog = new List<string>();
            try
            {
                base.WriteVerbose(
                    "The input parameters are being validated.\n");

                StorageSystemsManager storageSystemsManager = new StorageSystemsManager();
                // Presence in the repository is the only validation; the system name has no format
                // checks here.
                bool result = storageSystemsManager.IsStorageSystemPresent(this.system);
                if (result == false)
                {
                    // Returning false makes ProcessRecord raise an "Input not valid" terminating
                    // error after this message.
                    this.WriteObject("Remove-StorageSystemCredential: StorageSystem <" + this.system + "> is not found in the repository, Please enter a valid StorageSystem name and try again.");
                    return (false);
                }
                else
                    this.WriteObject("Remove-StorageSystemCredential: StorageSystem <" + this.system + "> is found in the repository.");


                base.WriteVerbose(
                    "All the input parameters are valid.");

                return (true);
            }
            catch (Exception e)
            {
                // An exception while checking the repository counts as invalid input and is
                // reported only on the debug stream.
                base.WriteDebug("An Exception occurred while validating Input. \n Details : " + e.Message + " .");
                return (false);
            }
        }

    }
}
