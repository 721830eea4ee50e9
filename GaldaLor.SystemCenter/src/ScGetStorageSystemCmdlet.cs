/*
 * Implements Get-StorageSystemCredential, which prints the storage systems kept in the repository
 * together with their decrypted user names and transport protocol. ProcessRecord delegates to
 * InvokeGetStorageSystemOperation, which loads the stored list, runs ValidateInput, asks
 * ShouldProcess and then prints either every system or only the one named by StorageSystem. That
 * method reports a caught failure by returning false, and ProcessRecord turns false or any other
 * exception into a terminating error, while a PipelineStoppedException is rethrown unchanged in
 * both methods.
 */
using GaldaLor.SystemCenter.ServiceProxy;
using GaldaLor.SystemCenter.ServiceLayer;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using GaldaLor.Utilities;

namespace GaldaLor.SystemCenter
{
    [Cmdlet(VerbsCommon.Get, "StorageSystemCredential", SupportsShouldProcess = true)]
    public class ScGetStorageSystemCmdlet : Cmdlet, IDisposable
    {
        /// <summary>
        /// Defaults to empty, which means list every system; ValidateNotNullOrEmpty keeps a bound
        /// value from being null or empty, but a blank such as " " still binds and trims back to
        /// the list-all case.
        /// </summary>
        private String system = String.Empty;

        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Storage System Name or IP address.")]
        [Alias("system")]
        [ValidateNotNullOrEmpty]
        public string StorageSystem
        {
            get { return system; }
            set { system = value; }
        }

        protected bool bDisposed;

        /// <summary>
        /// the finalizer
        /// </summary>
        ~ScGetStorageSystemCmdlet()
        {
            // The finalizer calls Dispose, which only sets bDisposed, so running it more than once
            // has no further effect.
            Dispose();
        }

        protected override void BeginProcessing()
        {
            WriteVerbose("Starting Get-StorageSystemCredential");
            LogUtility.WriteLog("Starting Get-StorageSystemCredential");
        }

        protected override void ProcessRecord()
        {
            try
            {
                WriteVerbose("Processing Get-StorageSystemCredential..");
                // The method returns false after catching an exception of its own, which becomes
                // the generic "Failed to get the StorageSystem." terminating error here.
                if (!InvokeGetStorageSystemOperation())
                {
                    ThrowTerminatingError(new ErrorRecord(new Exception("Failed to get the StorageSystem."), "Operation failed to complete", ErrorCategory.OpenError, this));
                    return;
                }
            }
            catch (PipelineStoppedException)
            {
                // Rethrown as is so a stopped pipeline is not reported by the catch-all below as
                // an unexpected error.
                throw;
            }
            catch (Exception ex)
            {
                ThrowTerminatingError(new ErrorRecord(new Exception("An unexpected Error occurred while executing Get-StorageSystemCredential.\n Details: " + ex.Message + " \n Stack Trace : " + ex.StackTrace), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        /// <summary>
        /// MI for Get-StorageSystemCredential
        /// </summary>
        public bool InvokeGetStorageSystemOperation()
        {
            try
            {
                StorageSystemsManager manager = new StorageSystemsManager();
                // A null result skips validation and output, only writes the add-systems hint in
                // the else branch, and still returns true.
                StorageSystems list = manager.GetStorageSystems(StorageSystem);
                
                if (null != list)
                {
                    List<string> strlist;
                    bool bInputValid = ValidateInput(out strlist);
                    // ValidateInput writes its own messages with WriteObject; the list it hands
                    // back is written here as a single output object.
                    WriteObject(strlist);

                    if (!bInputValid)
                    {
                        ThrowTerminatingError(new ErrorRecord(new Exception("Input Not Valid"), "Input not valid", ErrorCategory.InvalidArgument, this));
                        return false;
                    }
                    else
                    {
                        WriteObject("The input parameters validation successful.\n");
                    }

                    // Print out what will change before proceeding
                    if (!ShouldProcess(system, "Get-StorageSystemCredential"))
                    {
                        // Declining or -WhatIf ends the record without output but returns true, so
                        // ProcessRecord raises no error.
                        return true;
                    }

                    WriteDebug("Proceeding with Get-StorageSystemCredential. ");
                    WriteVerbose("The user confirmed the Input parameters, proceeding with Get-StorageSystemCredential.");


                    string decryptUserName;
                    // A trimmed empty name selects the list-all branch; for example "  " lists
                    // every system, while "Filer1" goes to the matching loop below.
                    if (system.Trim().CompareTo("") == 0)
                    {
                        // A null array is the only case that prints the no-systems message; an
                        // empty array prints nothing.
                        if (list.storageSystems != null)
                        {
                            //List all the storage systems
                            for (int i = 0; i < list.storageSystems.Length; i++)
                            {
                                StorageSystems.StorageSystem curStorage = list.storageSystems[i];
                                decryptUserName = string.Empty;
                                // Decrypting the user name and passing it back to the CmdLet
                                decryptUserName = StringCrypt.DecryptStringWithPassword(curStorage.UserName);
                                WriteObject("StorageSystem:\t\t" + curStorage.SystemName);
								WriteObject("User:\t\t\t" + decryptUserName);
                                WriteObject("Protocol:\t\t" + curStorage.TransportProtocol);
								WriteObject(Environment.NewLine);
                            }
                        }
                        else if (list.storageSystems == null)
                        {
                            WriteObject("There are no StorageSystems in the repository.");
                            WriteDebug("There are no StorageSystems in the repository.");
                            WriteVerbose("There are no StorageSystems in the repository.");
                        }
                    }
                    else if (system.Trim().CompareTo("") != 0)
                    {
                        for (int i = 0; i < list.storageSystems.Length; i++)
                        {
                            StorageSystems.StorageSystem curStorage = list.storageSystems[i];
                            // Matching is case-insensitive against the trimmed input, so " filer1
                            // " prints the entry named "Filer1"; every matching entry is printed,
                            // and when none matches nothing is written.
                            if (String.Compare(system.Trim(), curStorage.SystemName, true) == 0)
                            {
                                decryptUserName = string.Empty;
                                // Decrypting the user name and passing it back to the CmdLet
                                decryptUserName = StringCrypt.DecryptStringWithPassword(curStorage.UserName);

                                WriteObject("\nStorageSystem:\t\t" + curStorage.SystemName);
                                WriteObject("User:\t\t\t" + decryptUserName);
                                WriteObject("Protocol:\t\t" + curStorage.TransportProtocol);
                            WriteObject(Environment.NewLine);

                            }
                        }
                    }

                }
                else
                {
                    WriteObject("Please add StorageSystems to the repository and try again.");
                    WriteDebug("Please add StorageSystems to the repository and try again.");
                    WriteVerbose("Please add StorageSystems to the repository and try again.");
                }
                
            }
            catch (PipelineStoppedException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The failure is written as text to the output, verbose and debug streams rather
                // than as an error record, and the false return lets ProcessRecord raise the
                // terminating error.
                ErrorRecord errorRecord = new ErrorRecord(ex, ex.Message, ErrorCategory.InvalidResult, ex.ToString());
                WriteVerbose("Get-StorageSystemCredential operation failed. Error " + errorRecord);
                WriteDebug("Get-StorageSystemCredential operation failed. Error " + errorRecord);
                WriteObject("Get-StorageSystemCredential operation failed. Error " + errorRecord);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dispose this object
        /// </summary>
        public void Dispose()
        {
            // Holds no resources; the empty try with a finally only guarantees bDisposed is set.
            try
            {
            }
            finally
            {
                // dispose of any IDisposable objects here
                bDisposed = true;
            }
        }

        /// <summary>
        /// PowerShell calls this when the pipeline is stopped, so these completion messages appear
        /// on a stop rather than on normal completion.
        /// </summary>
        protected override void StopProcessing()
        {
            Dispose();
            WriteVerbose("Completed Get-StorageSystemCredential");
            WriteDebug("Completed Get-StorageSystemCredential");
        }

        /// <summary>
        /// To validate the input(Provision) parameters passed in the cmdlet
        /// </summary>
        public bool ValidateInput(out List<string> strLog)
        {
            // Stays empty on every path below; outcomes are reported through WriteObject,
            // WriteVerbose and WriteDebug instead.
            strLog = new List<string>();
            try
            {
                 
                WriteVerbose("The input parameters are being validated.\n");
                StorageSystemsManager manager = new StorageSystemsManager();

                // No name means list all, so there is nothing to look up and validation passes.
                if (system.Trim().CompareTo("") == 0)
                {
                    return true;
                }
                // A given name must exist in the repository; a miss writes a not-found message and
                // returns false.
                bool retVal = manager.IsStorageSystemPresent(system);
                if (!retVal)
                {
                    WriteObject("Get-StorageSystemCredential: StorageSystem <" + system +
                        "> is not found in the repository, Please enter a valid StorageSystem name and try again.");
                    return false;
                }
                WriteObject("Get-StorageSystemCredential: StorageSystem <" + system +
                       "> is found in the repository.");
                WriteVerbose("All the input parameters are valid.");

                return true;
            }
            catch (Exception ex)
            {
                // A lookup exception counts as invalid input, so the caller raises its "Input Not
                // Valid" error.
                WriteDebug("An Exception occurred while validating Input. \n Details : " + ex.Message + " .");
                return false;
            }
        }
    }
}
