/*
 * Implements Add-StorageSystemCredential, which records a storage system's name, user, password
 * and protocol through StorageSystemsManager.AddStorageSystem. ProcessRecord validates the input
 * first and writes the validation messages to the pipeline. It then asks ShouldProcess, and only
 * then calls InvokeAddStorageSystemOperation. Any exception in ProcessRecord ends the cmdlet with
 * a terminating error that carries the message and stack trace.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management.Automation; //Windows PowerShell namespace
using GaldaLor.SystemCenter;
using System.Security;
using System.Text.RegularExpressions;
using System.Security.Principal;
using GaldaLor.Ontapi;

namespace GaldaLor.SystemCenter
{
    /// <summary> 
    /// This cmdlet stores the credentials of a storage system 
    /// </summary>
    [Cmdlet(VerbsCommon.Add, "StorageSystemCredential", SupportsShouldProcess = true)]
    public class ScAddStorageSystemCmdlet : Cmdlet, IDisposable
    {
        #region variables

        /// <summary>
        /// Storage system name : Required parameter (-system command line switch)
        /// </summary>
        private string system = string.Empty;
        /// <summary>
        /// User name as bound from -User; it must not contain whitespace.
        /// </summary>
        private string user = string.Empty;
        /// <summary>
        /// Password as bound from -Password. It may be empty but must not contain whitespace.
        /// </summary>
        private string password = string.Empty;
        /// <summary>
        /// Defaults to the enum's zero value when -Protocol is omitted, and ValidateInput still
        /// requires it to be HTTPS or HTTP.
        /// </summary>
        private ServerProtocol protocol;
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

        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Storage System User Name.")]
        [ValidateNotNullOrEmpty]
        [Alias("usr")]
        public string User
        {
            get { return user; }
            set { user = value; }
        }

        /// <summary>
        /// AllowEmptyString lets an empty password bind; the whitespace check in ValidateInput does
        /// not reject an empty string.
        /// </summary>
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Storage System User Password.")]
        [AllowEmptyString]
        [Alias("pwd")]
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Storage Protocol (HTTPS | HTTP)")]
        [Alias("pro")]
        public ServerProtocol Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        #endregion Properties

        #region Overrides

        /// <summary>
        /// destructor
        /// </summary>
        ~ScAddStorageSystemCmdlet()
        {
            Dispose();
        }

        protected override void BeginProcessing()
        {
            WriteVerbose("Starting Add-StorageSystemCredential");
            LogUtility.WriteLog("Starting Add-StorageSystemCredential");
        }
        protected override void ProcessRecord()
        {
            try
            {
                WriteVerbose("Processing Add-StorageSystemCredential..");

                List<string> strLog = null;

                bool fTest = this.ValidateInput(out strLog);
                // The message list is written whether or not validation passed, so on success an
                // empty list goes to the pipeline.
                this.WriteObject(strLog);                
                if (!fTest)
                {
                    this.ThrowTerminatingError(
                                new ErrorRecord(new Exception("Input Not Valid"),
                                "Input not valid", ErrorCategory.InvalidArgument, this));
                }

                WriteObject("The input parameters validation successful.");

                // Confirmation comes after validation, so invalid input fails before the user is
                // prompted.
                if (!ShouldProcess(system, "Add-StorageSystemCredential"))
                {
                    return;
                }

                this.WriteDebug("Proceeding with Add-StorageSystemCredential. ");

                WriteVerbose("The user confirmed the Input parameters, proceeding with Add-StorageSystemCredential.");

                // Fails only when InvokeAddStorageSystemOperation returns false, which happens
                // only when it catches an exception.
                if (!InvokeAddStorageSystemOperation())
                {
                    this.ThrowTerminatingError(
                                new ErrorRecord(new Exception("Failed to add the StorageSystem."),
                                "Operation failed to complete", ErrorCategory.OpenError, this));
                }
            }
            catch (Exception ex)
            {
               this.ThrowTerminatingError(
                               new ErrorRecord(new Exception("An unexpected Error occurred while executing Add-StorageSystemCredential.\n Details: "
                               + ex.Message + " \n Stack Trace : " + ex.StackTrace), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        /// <summary>
        /// This function follows :
        /// 1. Add StorageSystem
        /// 2. Store StorageSystem to XML
        /// </summary>
        public bool InvokeAddStorageSystemOperation()
        {
            try
            {
                StorageSystemsManager storageSystemsManager = new StorageSystemsManager();
                // A false result is reported as a message only; the method still returns true.
                bool result = storageSystemsManager.AddStorageSystem(StorageSystem, User, Password, Protocol);
                if (!result)
                {
                    this.WriteObject("Add-StorageSystemCredential:  Error while updating <" + this.system + "> StorageSystem to XML.");
                }
                else
                    this.WriteObject("Add-StorageSystemCredential: Successfully added the <" + this.system + "> StorageSystem.");
            }
            catch (Exception e)
            {
                // Wraps the exception in an ErrorRecord only so its text can be written to the
                // verbose, debug and output streams.
                ErrorRecord errorRecord = new ErrorRecord(e, e.Message, ErrorCategory.InvalidResult, e.ToString());
                this.WriteVerbose("Add-StorageSystemCredential operation failed. Error " + errorRecord);
                this.WriteDebug("Add-StorageSystemCredential operation failed. Error " + errorRecord);
                this.WriteObject("Add-StorageSystemCredential operation failed. Error " + errorRecord);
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
                // Setting the flag in finally means it is set even if anything added to the try
                // block throws.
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
                "Completed Add-StorageSystemCredential");
            this.WriteDebug(
                "Completed Add-StorageSystemCredential");
        }

        #endregion

        /// <summary>
        /// This method validates the input passed. If validation fails, it
        /// returns false. If validation succeeds it returns true.
        /// </summary>
        public bool ValidateInput(out List<string> strLog)
        {
            // Each failing check adds one message and returns at once, so strLog holds at most one
            // entry.
            strLog = new List<string>();
            try
            {
                base.WriteVerbose(
                    "The input parameters are being validated.\n");

                // A name of only spaces trims to empty and is rejected here.
                if (system.Trim().CompareTo("") == 0)
                {
                    strLog.Add("Please enter valid StorageSystem name");
                    return (false);
                }

                // Matches any single whitespace character anywhere, so "sys 1" or a name with a
                // trailing tab is rejected.
                string str = "[\\s]+";
                Regex r = new Regex(str);

                if (r != null && r.Match(system).Success)
                {
                    strLog.Add("Please enter valid StorageSystem name");
                    return (false);
                }
                
                if (user.Trim().CompareTo("") == 0)
                {
                    strLog.Add("Please enter valid User name");
                    return (false);
                }

                Regex re = new Regex(str);
                if (re != null && re.Match(user).Success)
                {
                    strLog.Add("Please enter valid User name");
                    return (false);
                }

                Regex regex = new Regex(str);
                // A null password makes Match throw; the catch below turns that into a false
                // result with no message in strLog.
                if (regex != null && regex.Match(password).Success)
                {
                    strLog.Add("Please enter valid Password");
                    return (false);
                }

                // Rejects any ServerProtocol value other than HTTPS and HTTP, including the
                // default when -Protocol is omitted, if that default is neither.
                if (protocol.CompareTo(ServerProtocol.HTTPS) != 0 && protocol.CompareTo(ServerProtocol.HTTP) != 0 )
                {
                    strLog.Add("Please enter valid Transport Protocol (HTTPS | HTTP)");
                    return (false);
                }             

                base.WriteVerbose(
                    "All the Input Parameters are valid.");



                return (true);
            }
            catch (Exception e)
            {
                // Exceptions are reported only on the debug stream and leave strLog as built so
                // far.
                base.WriteDebug("An Exception occurred while validating Input. \n Details : " + e.Message + " .");

                return (false);
            }
        }//end function : ValidateInput( )

    }

}
