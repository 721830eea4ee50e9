/*
 * Implements the New-Clone PowerShell cmdlet: it validates its parameters, builds a clone request
 * for a VMM template, hands it to a clone operation and streams the operation's progress back to
 * the pipeline. BeginProcessing prepares logging, assembly loading from the SCVMM install
 * directory and COM security. ProcessRecord validates the input, asks for confirmation and calls
 * InvokeCloneOperation. The operation reports back through the ISCOperation callbacks, which only
 * fill the shared ProgressData and signal ProcessProgressData, whose Start loop blocks the calling
 * thread and relays entries as verbose or debug output until completion is flagged. EndProcessing
 * then writes either the VHD clones or the VM clones and status from the delegator's response.
 */
using System;
using System.Management.Automation;
using System.Collections.Generic;
using System.Collections;
using System.Threading;
using SCCloningContracts;
using SCCloningCore;
using Microsoft.Win32;
using SCNativeSystemAdaptor;
using SCHelper;
using SCCore;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// <para type="synopsis">
    /// Clones Virtual Machine.
    /// </para>
    /// <para type="description">
    /// The New-Clone cmdlet creates a specified number of clones of a given VMM
    /// template. It copies the base VHD (also called the parent VHD) for each clone, and configures
    /// it with the necessary settings as dictated by the VMM template, before the clones are
    /// available to the VMM administrator for additional configuration.
    /// </para>
    /// <para type="Examples">
    /// <example>
    /// <para>PS C:\>New-Clone -server server1 -VMMServer vmmserver1 -Template template1 -BaseVMName WINBASEVM1</para>
    /// <para>Clone the Virtual machine.</para>
    /// </example>
    /// </para>
    /// </summary>
    [Cmdlet(VerbsCommon.New, "Clone", SupportsShouldProcess = true)]
    public class ScCloneCmdlet : Cmdlet, IDisposable, ISCOperation
    {
        /// <summary>
        /// Set only by InvokeCloneOperation. EndProcessing reads its CreateCloneResponse and writes
        /// no result objects while it is still null, as after a declined confirmation.
        /// </summary>
        NewCloneDelegator newCloneDelegator;
        /// <summary>
        /// Shared with processdata: the callbacks write entries and completion flags here, and
        /// ProcessProgressData.Start reads them. InvokeCloneOperation replaces it with a fresh
        /// instance before building processdata, so both sides hold the same object.
        /// </summary>
        private ProgressData pData = new ProgressData();
        /// <summary>
        /// Created in InvokeCloneOperation before the delegator starts; SetOperationStatus and
        /// CallbackMessage signal it on every call.
        /// </summary>
        private ProcessProgressData processdata;
        private bool bCloneInSameLUN = false;
        private bool bStartVM = false;
        private bool bJustClone = false;
        /// <summary>
        /// ValidateInput may clear this or pass it by ref to UtilityHelper.ValidateMountPointOK,
        /// which can rewrite it. The request takes whatever value is left.
        /// </summary>
        private string szMountPoint = string.Empty;
        /// <summary>
        /// If the user leaves it empty, ValidateInput fills it with the local host name before the
        /// request is built.
        /// </summary>
        private string szDestinationHost = string.Empty;
        private string szSCVMMHost = string.Empty;
        private string szTemplateName = string.Empty;
        /// <summary>
        /// Defaults to 1, which is also the only value accepted together with -JustCloneVHD.
        /// </summary>
        private uint iNumberofClones = 1;
        private string szBaseVMName = string.Empty;
        /// <summary>
        /// Set by Dispose and not read anywhere in this class. Dispose touches nothing else, so
        /// calling it repeatedly from the finalizer, EndProcessing and StopProcessing has no
        /// further effect.
        /// </summary>
        protected bool bDisposed;
        /// <summary>
        /// The mountpoint where the cloned file(s) to be mounted.  Mountpoint may be an existing directory path or an absolute path.  Default asigned path will be assigned if mountpoint is not specified
        /// </summary>
        [Parameter(Mandatory = false, Position = 5, ValueFromPipelineByPropertyName = true)]
        [Alias(new string[] { "d", "mp", "mount" })]
        public string MountPoint
        {
            get
            {
                return szMountPoint;
            }
            set
            {
                szMountPoint = value;
            }
        }

        /// <summary>
        /// <para type="description">
        /// Destination server name. 
        /// </para>
        /// </summary>        
        [Parameter(Mandatory = false, Position = 0, ValueFromPipelineByPropertyName = true)]
        [Alias(new string[] { "s" })]
        public string Server
        {
            get
            {
                return szDestinationHost;
            }
            set
            {
                szDestinationHost = value;
            }
        }

        /// <summary>
        /// SCVMM Server name.
        /// </summary>        
        [Parameter(Mandatory = true, Position = 1, ValueFromPipelineByPropertyName = true)]
        [Alias(new string[] { "vmms" })]
        public string VMMServer
        {
            get
            {
                return szSCVMMHost;
            }
            set
            {
                szSCVMMHost = value;
            }
        }

        /// <summary>
        /// <para type="description">
        /// Parent template name from which clones should be created.. 
        /// </para>
        /// </summary>        
        [Parameter(Mandatory = true, Position = 2, ValueFromPipelineByPropertyName = true)]
        [Alias(new string[] { "tn" })]
        public string Template
        {
            get
            {
                return szTemplateName;
            }
            set
            {
                szTemplateName = value;
            }
        }

        /// <summary>
        /// Number of clones to create from the above template. Defaults to 1.
        /// </summary>        
        [Alias(new string[] { "nc" })]
        [Parameter(Mandatory = false, Position = 4, ValueFromPipelineByPropertyName = true)]
        public uint NumberofClones
        {
            set
            {
                this.iNumberofClones = value;
            }
            get
            {
                return iNumberofClones;
            }
        }

        /// <summary>
        /// When asserted, the clones are created in the same LUN.
        /// </summary>        
        [Parameter(Mandatory = false)]
        [Alias(new string[] { "csml" })]
        public SwitchParameter CloneInSameLUN
        {
            set
            {
                this.bCloneInSameLUN = value;
            }
            get
            {
                return bCloneInSameLUN;
            }
        }

        /// <summary>
        /// Name of the base VMM VM with which clone to be compared.
        /// </summary>
        [Alias(new string[] { "bv" })]
        [Parameter(Mandatory = true, Position = 3, ValueFromPipelineByPropertyName = true)]
        public string BaseVMName
        {
            set
            {
                this.szBaseVMName = value;
            }
            get
            {
                return szBaseVMName;
            }
        }

        /// <summary>
        /// Copied into the request's bStartVM flag; nothing else in this class reads it.
        /// </summary>
        [Parameter(Mandatory = false)]
        [Alias(new string[] { "svm" })]
        public SwitchParameter StartVM
        {
            set
            {
                this.bStartVM = value;
            }
            get
            {
                return bStartVM;
            }
        }

        /// <summary>
        /// Switches the run to a single-VHD clone. BaseVMName becomes optional, more than one clone
        /// is rejected, the text status lines are suppressed, and EndProcessing writes ScVHDClone
        /// objects instead of VM clones.
        /// </summary>
        [Alias(new string[] { "jcl" })]
        [Parameter(Mandatory = false)]
        public SwitchParameter JustCloneVHD
        {
            set
            {
                this.bJustClone = value;
            }
            get
            {
                return bJustClone;
            }
        }

        /// <summary>
        /// Passed to the request as JobGuid; stays Guid.Empty when -JobGroup is omitted.
        /// </summary>
        private Guid JobGuid = Guid.Empty;
        [Parameter(Mandatory = false)]
        [Alias(new string[] { "jgid" })]
        public Guid JobGroup
        {
            set
            {
                this.JobGuid = value;
            }
            get
            {
                return JobGuid;
            }
        }

        /// <summary>
        /// The finalizer only calls Dispose, which sets a flag.
        /// </summary>
        ~ScCloneCmdlet()
        {
            Dispose();
        }

        /// <summary>
        /// Runs once before any record. It opens clone.log, installs the assembly resolver and
        /// initializes COM security, then stops the pipeline with a terminating error if the
        /// registry check reports the SCVMM console as not installed.
        /// </summary>
        protected override void BeginProcessing()
        {
            LogUtility.GetUniqueInstance("clone.log");
            AppDomain currentDomain = AppDomain.CurrentDomain;
            // Hooked before any other step, so every later load in this domain that fails normal
            // probing reaches currentDomain_AssemblyResolve.
            currentDomain.AssemblyResolve += new ResolveEventHandler(currentDomain_AssemblyResolve);

            this.WriteVerbose("Starting New-Clone");
            LogUtility.WriteLog("Starting New-Clone");

            COMSecurity.InitializeSecurity();
            if (!(RegistryManager.IsSCVMMInstalledEnabled()))
            {
                ThrowTerminatingError(new ErrorRecord(new Exception("SCVMM Administrator console not installed on the local host"), "Clone operation failed", ErrorCategory.InvalidArgument, this));
            }
        }

        public System.Reflection.Assembly currentDomain_AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly retVal = null;
            try
            {

                LogUtility.WriteLog("-----------------currentDomain_AssemblyResolve--------- called with Argument" + args.Name);
                int iIndex = 0;
                string szArgName = args.Name;
                iIndex = args.Name.IndexOf(",");
                if (iIndex != -1)
                {
                    szArgName = args.Name.Substring(0, args.Name.IndexOf(","));
                }
                LogUtility.WriteLog("ArgName after processing" + szArgName);
                string szSCVMMInstallDir = RegistryManager.szSCVMMInstallPath;
                if (!(string.IsNullOrEmpty(szSCVMMInstallDir)))
                {
                    // The install path is concatenated without adding a separator, so it must
                    // already end with a backslash.
                    string szAssemblyNameFullPath = szSCVMMInstallDir + "bin\\" + szArgName + ".dll";
                    LogUtility.WriteLog("Assembly Name finally = " + szAssemblyNameFullPath);
                    retVal = System.Reflection.Assembly.LoadFrom(szAssemblyNameFullPath);
                }
            }
            catch (Exception e)
            {
                LogUtility.WriteLog("currentDomain_AssemblyResolve thrown an exception reason = " + e.Message);
            }
            return retVal;
        }

        /// <summary>
        /// Processes input parameters (mountpoint and destination server). 
        /// Validates mountpoint and destination server. Defaults destination to local server if not specified.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                base.WriteVerbose("Processing New-Clone InPuts..");
                bool bRetValue;
                List<string> lstValidationMessage = null;
                // ValidateInput assigns a new list before any check, so the loop below never sees
                // null, even when validation fails.
                bRetValue = ValidateInput(out lstValidationMessage);
                foreach (string log in lstValidationMessage)
                {
                    base.WriteVerbose(log);
                }
                if (!bRetValue)
                {
                    ThrowTerminatingError(new ErrorRecord(new Exception("Input Not Valid"), "Input not valid", ErrorCategory.InvalidArgument, this));
                    return;
                }
                // The status strings go to the output only for full VM clones; with -JustCloneVHD
                // the output stream carries only the VHD clone objects.
                if (!(JustCloneVHD.IsPresent))
                {
                    base.WriteObject("The input parameters validation successful.");
                }
                // Honours -WhatIf and -Confirm against the template name. A declined prompt skips
                // the record quietly.
                if (!ShouldProcess(Template, "New-Clone"))
                {
                    return;
                }
                base.WriteDebug("Proceeding with New-Clone. ");
                base.WriteVerbose("Proceeding with New-Clone .The user confirmed the Input parameters. ");

                string sMessage = string.Empty;
                // InvokeCloneOperation returns only after the progress loop finishes; a false
                // result carries the exception message in sMessage.
                if (!this.InvokeCloneOperation(out sMessage))
                {
                    ThrowTerminatingError(new ErrorRecord(new Exception(sMessage), "Operation failed to complete", ErrorCategory.OpenError, this));
                    return;
                }


            }
            catch (Exception ex)
            {
                // Catches everything raised in the try, including the terminating errors thrown
                // above, and reports it as one OpenError with the message and stack trace.
                base.ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("An unexpected Error occurred while executing New-Clone.\n Details: {0} \n Stack Trace : {1}", ex.Message, ex.StackTrace)), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        /// <summary>
        /// <para>Writes the clone results and completes the cmdlet.</para>
        /// </summary>
        protected override void EndProcessing()
        {
            // The response stays null until the operation has produced one; without it only the
            // closing messages are written.
            if (newCloneDelegator != null && (newCloneDelegator.CreateCloneResponse) != null)
            {
                if (JustCloneVHD.IsPresent)
                {
                    // Each cloned VHD is flattened into an ScVHDClone, with the LUN path joined as
                    // filer name, colon, LUN path; filer1 and /vol/v1/lun1 give
                    // "filer1:/vol/v1/lun1". The objects are appended to the response's VHDClones
                    // list, which is then written as a single object.
                    foreach (ScVHD scVHD in newCloneDelegator.CreateCloneResponse.ClonedObjects)
                    {
                        ScVHDClone scVHDClone = new ScVHDClone();
                        scVHDClone.LUNPath = scVHD.LUNPath.FilerName + ":" + scVHD.LUNPath.LunPath;
                        scVHDClone.VHDPath = scVHD.VHDPath;
                        scVHDClone.Host = scVHD.Host;
                        scVHDClone.VHDSize = scVHD.VHDSize;
                        newCloneDelegator.CreateCloneResponse.VHDClones.Add(scVHDClone);
                    }
                    base.WriteObject((newCloneDelegator.CreateCloneResponse.VHDClones));
                }
                else
                {
                    base.WriteObject((newCloneDelegator.CreateCloneResponse.VMClones));
                    base.WriteObject(newCloneDelegator.CreateCloneResponse.CloneStatus); 
                }
            }
            // Dispose only sets a flag, so the output writes after it still go through.
            Dispose();
            
            if (!(JustCloneVHD.IsPresent))
            {
                base.WriteObject("Clone operation completed");
            }
            base.WriteVerbose("Completed New-Clone");

        }


        /// <summary>
        /// Main Execution part of the cmdlet.
        /// </summary> 
        /// <returns>
        /// string message
        /// Returns the Sucess.
        /// </returns>
        public bool InvokeCloneOperation(out string sMessage)
        {
            // Builds the clone request from the bound parameters, starts the delegator and then
            // runs the progress loop on this thread. It returns true only after the loop exits
            // normally. Any exception, including the terminating error the loop throws for a
            // failed operation, becomes false, with its message in sMessage.
            bool retValue = false;
            sMessage = string.Empty;
            try
            {
                ScTemplate scTemplate = new ScTemplate(Template);
                ScCreateCloneRequest clonerequest;
                clonerequest = new ScCreateCloneRequest()
                {
                    MountPoint = this.MountPoint,
                    DestinationHost = new ScHost(Server),
                    SCVMMHost = new ScHost(VMMServer),
                    NumberofClones = this.NumberofClones,
                    AppObjects = new List<ScObject>(),
                    JobGuid = this.JobGuid,
                    bStartVM = this.bStartVM,
                    bJustClone = bJustClone
                };
                #region clonerequest.AppObjects.Add(scTemplate);
                clonerequest.AppObjects.Add(scTemplate);
                if (this.CloneInSameLUN == true)
                {
                    // Clone options travel as strings in the request's Data bag, so the switch
                    // becomes "true" or "false".
                    clonerequest.Data[ScCloneOptionsTags._clone_in_same_lun, Types._str] = "true";
                }
                else
                {
                    clonerequest.Data[ScCloneOptionsTags._clone_in_same_lun, Types._str] = "false";
                }

                if (!string.IsNullOrEmpty(BaseVMName))
                {
                    clonerequest.Data[ScCloneOptionsTags._clone_base_name, Types._str] = this.BaseVMName;
                }
                else
                {
                    // An empty base VM name, allowed only with -JustCloneVHD, is sent as the
                    // literal string "false".
                    clonerequest.Data[ScCloneOptionsTags._clone_base_name, Types._str] = "false";
                }

                #endregion

                // A fresh ProgressData is created per record. It must be assigned before
                // processdata is built so that the callbacks and the loop share the same instance.
                pData = new ProgressData();
                NewCloneOperation newCloneOperation = new NewCloneOperation(clonerequest);
                newCloneDelegator = new NewCloneDelegator(this, newCloneOperation);
                // processdata must exist before the delegator starts, because every callback calls
                // processdata.SetEvent.
                processdata = new ProcessProgressData(this, pData, newCloneOperation);
                newCloneDelegator.Start();
                // Blocks until SetOperationStatus reports success, failure or abort.
                processdata.Start();
                retValue = true;
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                base.WriteVerbose(String.Format("Clone operation failed to complete. Error {0}", ex.Message));
                base.WriteDebug(String.Format("Clone operation failed to complete. Error {0}", ex.Message));
            }
            return retValue;
        }

        /// <summary>
        /// IDisposable implementation
        /// </summary>
        public void Dispose()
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
        /// Called by PowerShell when the pipeline is stopped. It does not signal the progress loop;
        /// it only flags disposal and writes messages.
        /// </summary>
        protected override void StopProcessing()
        {
            Dispose();
            base.WriteVerbose("Completed New-Clone");
            base.WriteDebug("Completed New-Clone");
        }

        /// <summary>
        /// Checks and normalizes the parameters in place, recording a message for each decision. It
        /// returns false on the first invalid value, or on any exception, which is written only to
        /// the debug stream.
        /// </summary>
        public bool ValidateInput(out List<string> strLog)
        {
            strLog = new List<string>();
            try
            {
                base.WriteVerbose("The input parameters are being validated.");
                if (string.IsNullOrEmpty(MountPoint))
                {
                    strLog.Add("Mountpoint : No Mountpoint specified for clone operation.");
                }
                else if (NumberofClones > 1)
                {
                    // With more than one clone the mount point is discarded, as the logged message
                    // states, and volume GUID paths are used instead.
                    strLog.Add("More than 1 clone is being created, ignoring specified mountpoint. Volume GUID will be used.");
                    MountPoint = string.Empty;
                }
                else
                {
                    string sActualErrorMessage = string.Empty;
                    // Runs before Server is defaulted below, so it receives the raw Server value,
                    // possibly empty. szMountPoint is passed by ref and may be rewritten by the
                    // helper.
                    if (UtilityHelper.ValidateMountPointOK(Server, true, ref szMountPoint, out sActualErrorMessage) == false)
                    {
                        strLog.Add(String.Format("Invalid mountpoint: {0}", MountPoint));
                        return false;
                    }
                }
                if ((string.IsNullOrEmpty(Server)))
                {
                    Server = System.Net.Dns.GetHostName();
                    strLog.Add(String.Format("Defaulting to Local server : {0} as no destination is specified.", Server));
                }
                if ((string.IsNullOrEmpty(szSCVMMHost)))
                {
                    // Falls back to the local host for an empty VMMServer value; it writes the
                    // field directly and logs the resulting name.
                    szSCVMMHost = System.Net.Dns.GetHostName();
                    strLog.Add(String.Format("Defaulting to Local server : {0} as no SCVMM server name is specified.", VMMServer));
                }
                if (string.IsNullOrEmpty(Template))
                {
                    strLog.Add("Error: Invalid Input for Template Name parameter.  Please specify  a valid template name");
                    return false;
                }
                if (string.IsNullOrEmpty(BaseVMName))
                {
                    if (!(JustCloneVHD.IsPresent))
                    {
                        strLog.Add("Error: Invalid Input for Base VM Name parameter.  Please specify  a valid Base VM name");
                        return false;
                    }
                }
                // -JustCloneVHD accepts only a single clone; the default NumberofClones of 1
                // passes.
                if ((JustCloneVHD.IsPresent && NumberofClones > 1))
                {
                    strLog.Add("Error: Invalid Input for NumberOfClones.  NumberOfClones can not be more than 1 whith JustClone option.");
                    return false;
                }
                base.WriteVerbose("All the Input Parameters are valid.");
                return true;
            }
            catch (Exception ex)
            {
                base.WriteDebug("An Exception occurred while validating Input. \n Details : " + ex.Message + " .");
                return false;
            }
        }

        /// <summary>
        /// Callback from the operation. Success marks completion as OK, failure or abort marks
        /// completion as failed, and any other status leaves Completed unchanged. The event is
        /// signalled in every case, so the progress loop wakes and reads pending entries.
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

        /// <summary>
        /// Queues a progress line prefixed with the machine name and wakes the loop; for example,
        /// HOST1 and "Copying VHD" give "HOST1:Copying VHD". The status later decides whether the
        /// line is written as debug or verbose.
        /// </summary>
        public void CallbackMessage(ScOperation operation, string sMachineName, string sMessage, ScStatus status)
        {
            pData.AddAnEntry(String.Format("{0}:{1}", sMachineName, sMessage), status);
            processdata.SetEvent();
        }

        /// <summary>
        /// Event-message callbacks are accepted and ignored; only string messages reach the
        /// progress output.
        /// </summary>
        public void CallbackMessage(ScOperation operation, ScEventMessage eventMessage)
        {
        }
    }

    /// <summary>
    /// Relays progress from a running ScOperation to a cmdlet. Producers add entries to the shared
    /// ProgressData and call SetEvent, while Start, running on the thread that called it, turns
    /// those entries into debug or verbose records until Completed is set.
    /// </summary>
    public class ProcessProgressData
    {
        ProgressData Data { set; get; }
        /// <summary>
        /// Auto-reset: one wait consumes the signal, and several Set calls before a wait collapse
        /// into a single wake-up. Each wake-up then writes whatever ReadNewEntryies returns.
        /// </summary>
        private AutoResetEvent autoEvent = new AutoResetEvent(false);
        Cmdlet Parentcmdlet;
        ScOperation smoperation;

        public ProcessProgressData(Cmdlet parentcmdlet, ProgressData pData, ScOperation smop)
        {
            LogManager.Log(" Creating ProcessProgressData");
            this.Data = pData;
            this.Parentcmdlet = parentcmdlet;
            smoperation = smop;
        }

        public void SetEvent()
        {
            LogManager.Log(" Event Set");
            this.autoEvent.Set();
        }

        /// <summary>
        /// Blocks the caller while Completed is false, waking on each signal or after 30 seconds.
        /// On a signal it writes the new entries and then checks completion. A failed operation
        /// ends the loop by throwing a terminating error that carries OperationResult's message, or
        /// empty text when there is none.
        /// </summary>
        public void Start()
        {
            while (Data.Completed == false)
            {
                
                LogManager.Log("Waiting  for Event set");
                // A timeout only logs and loops back to the Completed check.
                if (this.autoEvent.WaitOne(new TimeSpan(0, 0, 30), false))
                {
                    LogManager.Log("Event set  reading data  Data.Completed:  " + Data.Completed);
                    List<EntryData> entryList = Data.ReadNewEntryies();
                    foreach (EntryData ed in entryList)
                    {
                        // Entries with DEBUG status go to the debug stream; every other status
                        // goes to verbose.
                        if (ed.Status == ScStatus.DEBUG)
                        {
                            this.Parentcmdlet.WriteDebug(ed.StrMesage);
                        }
                        else
                        {
                            this.Parentcmdlet.WriteVerbose(ed.StrMesage);
                        }
                        LogManager.Log("Data : " + ed);
                    }
                    {
                        if (Data.Completed)
                        {
                            LogManager.Log("Data Completed Status  " + Data.StatusOK);
                            if (Data.StatusOK)
                            {
                                // On success these messages are written and the loop then exits
                                // through its condition.
                                LogManager.Log("Operation completed. Exiting progress message processing Status ");
                                this.Parentcmdlet.WriteVerbose("Operation completed. Exiting progress message processing Status ");
                                this.Parentcmdlet.WriteDebug("Operation completed. Exiting progress message processing Status ");
                            }
                            else
                            {
                                string sMessage = smoperation.OperationResult != null ? smoperation.OperationResult.Message : String.Empty;
                                ErrorRecord er = new ErrorRecord(new Exception("Operation failed. Exiting progress message processing. Status " + sMessage), "", ErrorCategory.InvalidArgument, this.Parentcmdlet);
                                // Throws out of Start, so on failure the loop ends here.
                                this.Parentcmdlet.ThrowTerminatingError(er);
                                this.Parentcmdlet.WriteDebug("Operation failed. Exiting progress message processing. Status " + sMessage);
                                LogManager.Log("Operation Failed. Exiting progress message processing. Status ");
                            }
                        }
                    }
                }
                else
                {
                    LogManager.Log("Timed out   Data.Completed:  " + Data.Completed);
                }
            }
        }
    }
}
