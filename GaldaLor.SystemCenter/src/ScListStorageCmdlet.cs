/*
 * Implements Get-Storage, which asks the discovery service for the disks on a server and writes
 * each one to the pipeline. ProcessRecord runs ValidateInput, which fills in the local host name
 * when Server is empty and checks the StoragePath form, then asks ShouldProcess and calls
 * InvokeListStorageOperation. That method scopes the discovery request by MountPoint, or failing
 * that by StoragePath, wraps each returned ScDisk in an ScPSDisk for output, and reports failure
 * by returning false with a message that ProcessRecord turns into a terminating error.
 */
using System;
using System.Collections;
using System.Management;
using System.Management.Automation;
using GaldaLor.SystemCenter;
using System.IO;
using GaldaLor.Utilities;
using System.Management.Instrumentation;
using GaldaLor.SystemCenter.ServiceProxy;
using System.Collections.Generic;
using System.Net;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// TO Invoke List-Storage operation
    /// </summary>
    [Cmdlet(VerbsCommon.Get, "Storage", SupportsShouldProcess = true)]
    public class ScListStorageCmdlet : Cmdlet, IDisposable
    {
        protected bool bDisposed;

        /// <summary>
        /// Empty by default; ValidateInput replaces an empty value with the local host name, so
        /// after validation both ShouldProcess and the discovery request get a non-empty host.
        /// </summary>
        private string szServer = String.Empty;
        /// <summary>
        /// To Store Destination server(s) name, this can be local too
        /// </summary>
        [Alias("s")]
        [Parameter(Mandatory=false, Position=0, ValueFromPipelineByPropertyName=true)]
        public string Server
        {
            get
            {
                return szServer;
            }
            set
            {
                szServer = value;
            }
        }


        /// <summary>
        /// Takes precedence over StoragePath when both are given, and is overwritten with the form
        /// returned by mount point validation.
        /// </summary>
        private string szMountPoint = String.Empty;
        /// <summary>
        /// Source mount point from which the list should be listed
        /// </summary>
        [Alias("d", "mp", "mount")]
        [Parameter(Mandatory = false, Position = 1, ValueFromPipelineByPropertyName = true)]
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
        /// Must split on ':' into exactly two parts: "filer1:/vol/lun0" passes, while "filer1" or
        /// "a:b:c" fails validation.
        /// </summary>
        private string szStoragePath = String.Empty;
        /// <summary>
        /// A storage Path <StorageSystem:ControllerPath> which should be listed
        /// </summary>
        [Alias("p", "path")]
        [Parameter(Mandatory = false, Position = 2, ValueFromPipelineByPropertyName = true)]
        public string StoragePath
        {
            get
            {
                return szStoragePath;
            }
            set
            {
                szStoragePath = value;
            }
        }
        /// <summary>
        /// the finalizer
        /// </summary>
        ~ScListStorageCmdlet()
        {
            this.Dispose();
        }

        protected override void BeginProcessing()
        {
            LogUtility.GetUniqueInstance("storageprovision.log");
            WriteVerbose("Starting Get-Storage");
            LogUtility.WriteLog("Starting Get-Storage");
        }

        /// <summary>
        /// process the incoming inputs
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                WriteVerbose("Processing Starting Get-Storage InPuts..");
                List<string> strlist;
                bool bInputValid = ValidateInput(out strlist);
                // Validation notes, such as the defaulted server name, always go to the verbose
                // stream; on failure they are also joined into the error text below.
                foreach (string log in strlist)
                {
                    WriteVerbose(log);
                }
               

                string sMessage;
                if (!bInputValid)
                {
                    string strLog = string.Empty;
                    foreach (string log in strlist)
                    {
                        strLog += log;
                        strLog += "\n";
                    }
                    
                    // Each note is followed by a newline, so one bad path gives "Input Not Valid,
                    // Error: Invalid storage path" plus a trailing newline.
                    ThrowTerminatingError(new ErrorRecord(new Exception("Input Not Valid, " + strLog), "Input not valid", ErrorCategory.InvalidArgument, this));
                    return;
                }
                else
                    WriteObject("The input parameters validation successful.");
                // Print out what will change before proceeding
                if (!ShouldProcess(Server, "Get-Storage"))
                {
                    // Declining or -WhatIf skips discovery for this record without an error.
                    return;
                }
                WriteDebug("Proceeding with Get-Storage. ");
                WriteVerbose("Proceeding with Get-Storage. The user confirmed the Input parameters. ");

               if(!InvokeListStorageOperation(out sMessage))
                {
                    // sMessage carries the mount point validation message or the caught
                    // exception's message from the call above.
                    ThrowTerminatingError(new ErrorRecord(new Exception(sMessage), "Operation failed to complete", ErrorCategory.OpenError, this));
                    return;
                }
           }
            catch (Exception ex)
            {
                // Anything thrown past the checks above becomes a terminating error carrying its
                // message and stack trace.
                ThrowTerminatingError(new ErrorRecord(new Exception(String.Format("An unexpected Error occurred while executing Get-Storage.\n Details: {0} \n Stack Trace : {1}", ex.Message, ex.StackTrace)), "Operation failed to complete", ErrorCategory.OpenError, this));
            }
        }

        /// <summary>
        /// Returns true once discovery has run, even when it finds no disks; false only when mount
        /// point validation fails or an exception is caught, with sMessage saying why.
        /// </summary>
        public bool InvokeListStorageOperation(out string sMessage)
        {
            bool bRetVal = false;
            sMessage = String.Empty;

            try
            {
                ScDiscoverResourceRequest request = new ScDiscoverResourceRequest();
                // Replaced by the DiscoverResources result before it is read.
                ScDiscoverResourceResponse response = new ScDiscoverResourceResponse();

                // Set the host there..
                request.TargetHost = new ScHost(Server);

                // Determine whether we need to enumerate only SAN disks and not local disks
                request.Data[DiscoveryConstants._windows_disks, Types._str] = "true";

                // Mount point is checked first, so a StoragePath given alongside it is ignored;
                // with neither set, the request carries no resource ID.
                if (!String.IsNullOrEmpty(MountPoint))
                {
                    // Validate Source Mount Point
                    string validateMountPoint = MountPoint;
                    // The local copy is needed because a property cannot be passed by ref; the
                    // helper may rewrite it, and a failure leaves its reason in sMessage for the
                    // caller.
                    if (!UtilityHelper.ValidateMountPointOK(Server,false, ref validateMountPoint, out sMessage))
                    {
                        LogUtility.WriteLog("Exception in Get-Storage cmdlet: " + sMessage);
                        return false;
                    }
                    // Keeps the rewritten mount point so the request and later reads of MountPoint
                    // use the same value.
                    MountPoint = validateMountPoint;
                    
                    ScDisk scDiscoverDisk = new ScDisk();
                    scDiscoverDisk.MountPoint = MountPoint;
                    request.scResourceID = scDiscoverDisk;
                }
                else if (!String.IsNullOrEmpty(StoragePath))
                {
                    ScDisk scPropertyDisk = new ScDisk();
                    ScLunPath scPropertyLunPath = new ScLunPath(StoragePath);
                    // The disk is identified only by its LUN, built from the parsed storage path.
                    scPropertyDisk.Lun = new ScLun(scPropertyLunPath);
                    request.scResourceID = scPropertyDisk;
                }

                ScDiscoveryService scDiscoveryService = new ScDiscoveryService();
                response = scDiscoveryService.DiscoverResources(request);

                // A null response and an empty resource list print the same notice and still count
                // as success.
                if (null != response)
                {
                    //Override and print specific properties
					if(response.ResourceList.Count == 0)
					{
						WriteObject("List Storage operation did not return any results, please check event log for any warnings for disk enumeration");
					}
					
                    foreach (ScDisk scDiskResource in response.ResourceList)
                    {
                        // The foreach casts each resource to ScDisk, and each is wrapped in an
                        // ScPSDisk before being written.
                        ScPSDisk scDisk = new ScPSDisk(scDiskResource);
                        WriteObject(scDisk);
                    }
                }
                else
                {
                    //No object returned
                            WriteObject("List Storage operation did not return any results, please check event log for any warnings for disk enumeration");
                }
                // Set only after every disk has been written, so an exception during output still
                // yields false.
                bRetVal = true;

                WriteObject("List Storage operation successfully completed");
               }
            catch (Exception ex)
            {
                // Only the message is kept here, without the stack trace that ProcessRecord's
                // catch includes.
                sMessage = ex.Message;
               WriteVerbose(String.Format("List Storage operation failed to complete. Error {0}", ex.Message));
                WriteDebug(String.Format("List Storage operation failed to complete. Error {0}", ex.Message));
            }

            return bRetVal;
        }


        /// <summary>
        /// Dispose this object
        /// </summary>
        public void Dispose()
        {
            // Holds no resources; the finally only ensures bDisposed is set, and the finalizer
            // calls this too.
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
        /// Cmdlet END block equivalent in cmlet exception handling
        /// </summary>
        protected override void StopProcessing()
        {
            // Runs when PowerShell stops the pipeline, not at normal completion.
            Dispose();
            WriteVerbose("Completed New-Clone");
            WriteDebug("Completed New-Clone");
        }

        /// <summary>
        /// To validate the input(Provision) parameters passed in the cmdlet
        /// </summary>
        public bool ValidateInput(out List<string> strLog)
        {
            // Has a side effect: an empty Server is set to the local host name before the path
            // check.
            strLog = new List<string>();
            try
            {

                WriteVerbose("The input parameters are being validated.");
                // Validate Destination host
                if (String.IsNullOrEmpty(Server))
                {
                    // Defaulting happens before the path check, so even a failed validation leaves
                    // Server set.
                    Server = Dns.GetHostName();
                    strLog.Add(String.Format("Defaulting to Local server : {0} as no destination is specified.", Server));
                }

                // Validate Source StoragePath format
                if (!String.IsNullOrEmpty(StoragePath))
                {
                    string[] sublocationparts = StoragePath.Split(':');
                    if (2 != sublocationparts.Length)
                    {
                        string Logmsg = "Error: Invalid storage path";
                        strLog.Add(Logmsg);
                        LogUtility.WriteLog("Exception in Get-Storage cmdlet: " + Logmsg);
                        return false;
                    }

                }


                // A missing StoragePath is not an error; it only means discovery is not scoped by
                // path.
                WriteVerbose("All the Input Parameters are valid.");
                return true;
            }
            catch (Exception ex)
            {
                // An exception counts as invalid input; strLog keeps whatever notes were added
                // before it.
                WriteDebug("An Exception occurred while validating Input. \n Details : " + ex.Message + " .");
                return false;
            }
        }
    }
}
