/*
 * Clones a VM template held in SCVMM onto storage-system LUNs and can then build VMs from the
 * clones. Clone reads the template's VHDs from SCVMM while holding a machine-wide named mutex,
 * rewrites each VHD path from its UNC share form to a path on the host, and runs a chain of
 * checks: fixed-size disks, LUN backing, storage model, storage OS version, LUN OS type, clone
 * license and VM name prefix. Each check returns a bool and fills an out message. The disks are
 * cloned through VHDCloneEngine, and the clones are grouped per VM and turned into VMs in batches
 * of at most 64 thread-pool tasks. m_TemplateCloneRequest, set at the start of Clone, is read by
 * the later helpers, so those helpers depend on Clone having run first.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Vfiler;
using GaldaLor.Ontapi.Filer.C;
using GaldaLor.Ontapi.Filer.C.Executor;
using GaldaLor.Ontapi.Filer.C.LunUtils;
using GaldaLor.Ontapi.File;

using Microsoft.VirtualManager.Remoting;
using Microsoft.VirtualManager.TM.Remoting;
using Microsoft.Hosting.VirtualMachineManagement.ServiceImplementation;
using Microsoft.Hosting.VirtualMachineManagement.DataContracts;


namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Handles requests whose single app object is a template. Each instance opens or creates the
    /// shared named mutex in its constructor and keeps the handle until finalization.
    /// </summary>
    public class TemplateCloneEngine : CloneEngine
    {
        /// <summary>
        /// Holds the request given to the latest Clone call. RetreiveVHDDiskPaths,
        /// IsVMCloneNameUnique and CreateVMs read options, hosts, clone count and context from it
        /// instead of taking the request as a parameter. A second Clone on the same instance
        /// replaces it.
        /// </summary>
        protected ScCreateCloneRequest m_TemplateCloneRequest;
        /// <summary>
        /// Named system mutex "ONTAP_SCVMM_Mutex", shared by name with any other process on the
        /// machine. It serializes the SCVMM calls made here: reading the template, listing VMs on a
        /// host and looking up the target host.
        /// </summary>
        protected Mutex m_SCVMMMutex;
        
        /// <summary>
        /// Opens the mutex if another process or instance already created it, otherwise creates it.
        /// Either way m_SCVMMMutex refers to the same named kernel object.
        /// </summary>
        public TemplateCloneEngine()
        {
            // Set only when OpenExisting reports that no mutex of that name exists yet.
            Boolean isSvvmMutexDoesnotExist  = false;
            Boolean isSvvmMutexCreatedByCurrentThread = false;

            try
            {
                // OpenExisting throws WaitHandleCannotBeOpenedException when the name is unknown,
                // and only that exception is caught. Others, such as UnauthorizedAccessException,
                // leave the constructor.
                m_SCVMMMutex = Mutex.OpenExisting("ONTAP_SCVMM_Mutex");
            }
            catch (WaitHandleCannotBeOpenedException )
            {
                isSvvmMutexDoesnotExist = true;
            }

            // The null test also covers the case where the open returned no object without
            // throwing.
            if (isSvvmMutexDoesnotExist || m_SCVMMMutex == null)
            {
                // initiallyOwned is false, so construction never holds the mutex; every critical
                // section calls WaitOne itself. If another process created the name since the
                // failed open, this call opens that mutex and createdNew comes back false.
                m_SCVMMMutex = new Mutex(false, "ONTAP_SCVMM_Mutex", out isSvvmMutexCreatedByCurrentThread);
            }
        }

        /// <summary>
        /// Finalizer closes only this instance's handle. The named mutex lives on while any other
        /// handle to it is open.
        /// </summary>
        ~TemplateCloneEngine()
        {
            if (m_SCVMMMutex != null)
            {
                m_SCVMMMutex.Close();
                m_SCVMMMutex = null;
            }
        }


        /// <summary>
        /// This method validates the Ontap version across multiple filers and returns the result
        /// </summary>
        /// <param name="listSourceVHDs"></param>
        /// <param name="ValidateOntapVersionMessage"></param>
        /// <returns></returns>
        private bool ValidateOntapVersion(List<ScVHD> listSourceVHDs, 
                                         out string ValidateOntapVersionMessage)
        {
            // Asks each distinct storage system whether its OS version supports the Hyper-V LUN
            // type and lists every version that does not.
            LogManager.Log("TemplateCloneEngine::ValidateOntapVersion-Enter");
            bool result = true;
            ValidateOntapVersionMessage = String.Empty;
            try
            {
                // Collects distinct filer names so each storage system is queried once, e.g. VHDs
                // on filers A, A and B give the list [A, B].
                List<string> filerName = new List<string>();
                foreach (ScVHD vhd in listSourceVHDs)
                {
                    if (!filerName.Contains(vhd.LUNPath.FilerName))
                        filerName.Add(vhd.LUNPath.FilerName);
                }
                foreach (string filerOntap in filerName)
                {
                    String ontap;
                    bool tmpResult = true;
                    // Connects per filer. IsHyperVLunTypeSupported returns the verdict and passes
                    // back the version text in ontap, which is used only when the check fails.
                    GaldaLor.Ontapi.Filer.NaFiler filer = ScOntapiHelper.ConnectToFiler(filerOntap);
                    tmpResult = ScOntapiHelper.IsHyperVLunTypeSupported(filer, out ontap);
                    if (!tmpResult)
                    {
                        // The header is added once, before the first unsupported version. Each
                        // failing filer then adds its version and a newline, so two failures give
                        // the header plus two lines. The loop does not stop at the first failure.
                        if (String.IsNullOrEmpty(ValidateOntapVersionMessage))
                            ValidateOntapVersionMessage = "Validate ontap version found the following version(s) not to be supported \n";

                        ValidateOntapVersionMessage += ontap;
                        ValidateOntapVersionMessage += "\n";
                        result = false;
                    }
                }
            }
            catch (System.Exception e)
            {
                // Any exception replaces the message built so far, so versions already listed are
                // dropped and only the error text remains.
                ValidateOntapVersionMessage =  "<An error occurred while retrieving filer ontap version: " + e.Message + ">";
                result = false;
                LogManager.Log(String.Format("An error occured while executing the TemplateCloneEngine::ValidateOntapVersion {0}", e.Message));
            }
            catch
            {
                ValidateOntapVersionMessage = "<An error occurred while retrieving filer ontap version>";
                result = false;
                LogManager.Log("An error occured while executing the TemplateCloneEngine::ValidateOntapVersion.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::ValidateOntapVersion-Exit");
            }
            // An empty VHD list yields true with an empty message.
            return result;
        }


        /// <summary>
        /// This method validates that LUN OS Type is hyper-v
        /// </summary>
        /// <param name="listSourceVHDs"></param>
        /// <param name="ValidateOntapLunOsTypeMessage"></param>
        /// <returns></returns>
        private bool ValidateLunOSType(List<ScVHD> listSourceVHDs,
                                       out string ValidateOntapLunOsTypeMessage)
        {
            // Checks the OS type of the LUN behind each VHD and stops at the first one that is
            // neither hyper_v nor windows_2008.
            LogManager.Log("TemplateCloneEngine::ValidateLunOSType-Enter");
            bool result = true;
            ValidateOntapLunOsTypeMessage = String.Empty;
            try
            {
                // Connects once per VHD rather than once per filer, because the OS type is read
                // per LUN at vhd.LUNPath.LunPath.
                foreach (ScVHD vhd in listSourceVHDs)
                {
                    GaldaLor.Ontapi.Filer.NaFiler filer = ScOntapiHelper.ConnectToFiler(vhd.LUNPath.FilerName);
                    string osType = ScOntapiHelper.GetLunOsType(filer, vhd.LUNPath.LunPath);
                    if (!String.IsNullOrEmpty(osType))
                    {
                        // The comparison trims the value and ignores case (the third argument is
                        // true), so " HYPER_V " passes.
                        if ((String.Compare(osType.Trim(), "hyper_v", true) == 0) || (String.Compare(osType.Trim(), "windows_2008", true) == 0))
                        {
                            continue;
                        }
                        else
                        {
                            // On the first unsupported type the method records that type, not the
                            // VHD path, and leaves the loop, so later VHDs are not checked.
                            ValidateOntapLunOsTypeMessage = "ValidateLunOSType received Lun OsType " + osType;
                            result = false;
                            break;
                        }
                    }
                    else
                    {
                        // A null or empty OS type also fails, and the message then ends right
                        // after "OsType ".
                        ValidateOntapLunOsTypeMessage = "ValidateLunOSType received Lun OsType " + osType;
                        result = false;
                        break;
                    }
                }
            }
            catch (System.Exception e)
            {
                ValidateOntapLunOsTypeMessage = "<An error occurred while retrieving LUN OS Type: " + e.Message + ">";
                result = false;
                LogManager.Log(String.Format("An error occured while executing the TemplateCloneEngine::ValidateLunOSType {0}", e.Message));
            }
            catch
            {
                ValidateOntapLunOsTypeMessage = "<An error occurred while retrieving LUN OS Type>";
                result = false;
                LogManager.Log("An error occured while executing the TemplateCloneEngine::ValidateLunOSType.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::ValidateLunOSType-Exit");
            }
            // An empty list, or a list whose LUNs all pass, returns true with an empty message.
            return result;
        }


        /// <summary>
        /// This method checks whether the source vhd in the template is of fixed size
        /// </summary>
        /// <param name="listSourceVHDs"></param>
        /// <param name="validatedVHDTypeMessage"></param>
        /// <returns></returns>
        private bool ValidateVHDType(List<ScVHD> listSourceVHDs,
                                     out string validatedVHDTypeMessage)
        {
            // Reports every VHD whose type from SCVMM is not FixedSize, without stopping at the
            // first one.
            LogManager.Log("TemplateCloneEngine::ValidateVHDType-Enter");
            bool result = true;
            validatedVHDTypeMessage = String.Empty;
            try
            {
                foreach (ScVHD vhd in listSourceVHDs)
                {
                    // Compares the VHDType enum value read from SCVMM. This runs before path
                    // rewriting, so the paths listed are the original template paths.
                    if (!vhd.VHDType.Equals(VHDType.FixedSize))
                    {
                        if (String.IsNullOrEmpty(validatedVHDTypeMessage))
                            validatedVHDTypeMessage = "Validate VHD Type found that following VHDs are not of fixed size \n";

                        validatedVHDTypeMessage += vhd.VHDPath;
                        validatedVHDTypeMessage += "\n";
                        result = false;
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception replaces any paths already listed with the error text.
                validatedVHDTypeMessage = "<An error occurred while checking the vhd type " + e.Message + ">";
                result = false;
                LogManager.Log(String.Format("An error occured while executing the TemplateCloneEngine::ValidateVHDType {0}", e.Message));
            }
            catch
            {
                validatedVHDTypeMessage = "<An error occurred while checking the vhd type>";
                result = false;
                LogManager.Log("An error occured while executing the TemplateCloneEngine::ValidateVHDType.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::ValidateVHDType-Exit");
            }
            // Returns true when the list is empty or every VHD is fixed size.
            return result;
        }


        /// <summary>
        /// Validates if the source vhds belong to a filer that is licensed for flexclone
        /// </summary>
        /// <param name="listSourceVHDs"></param>
        /// <param name="ValidateFlexcloneLicenseMessage"></param>
        /// <returns></returns>
        private bool ValidateFlexcloneLicense(List<ScVHD> listSourceVHDs,
                                             out string ValidateFlexcloneLicenseMessage)
        {
            // Lists each distinct storage system whose license list has a flex_clone entry with no
            // code.
            LogManager.Log("TemplateCloneEngine::ValidateFlexcloneLicense-Enter");
            bool result = true;
            ValidateFlexcloneLicenseMessage = String.Empty;
            // Matched with Equals, so the service name must match exactly, including case.
            string flexcloneLicenseString = "flex_clone";
            try
            {
                List<string> filerName = new List<string>();
                foreach (ScVHD vhd in listSourceVHDs)
                {
                    if (!filerName.Contains(vhd.LUNPath.FilerName))
                        filerName.Add(vhd.LUNPath.FilerName);
                }
                foreach (string filer in filerName)
                {
                    // Makes one license query per distinct filer, reusing the dedup pattern of the
                    // other filer-level checks.
                    OntapStorageManager manager = new OntapStorageManager(filer);
                    ScLicenseListInfoResponse response = manager.SCLicenseListInfo();
                    foreach (SCLicenseInfo info in response.LicenseInfo)
                    {
                        // Only a flex_clone entry whose szCode is null counts as unlicensed. A
                        // filer whose list has no flex_clone entry is not reported.
                        if (info.szServiceName.Equals(flexcloneLicenseString))
                        {
                            if (info.szCode == null)
                            {
                                if (String.IsNullOrEmpty(ValidateFlexcloneLicenseMessage))
                                    ValidateFlexcloneLicenseMessage = "Validate flexclone license found that following storage systems are not licensed for flexclone \n";

                                ValidateFlexcloneLicenseMessage += filer;
                                ValidateFlexcloneLicenseMessage += "\n";
                                result = false;
                                // The break leaves only this filer's license loop; the outer loop
                                // goes on, so every unlicensed filer is listed.
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception replaces the filer list with the error text and returns false.
                ValidateFlexcloneLicenseMessage = "<An error occurred while checking for flexclone license " + e.Message + ">";
                result = false;
                LogManager.Log(String.Format("An error occured while executing the TemplateCloneEngine::ValidateFlexcloneLicense {0}", e.Message));
            }
            catch
            {
                ValidateFlexcloneLicenseMessage = "<An error occurred while checking for flexclone license>";
                result = false;
                LogManager.Log("An error occured while executing the TemplateCloneEngine::ValidateFlexcloneLicense.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::ValidateFlexcloneLicense-Exit");
            }
            return result;
        }

        /// <summary>
        /// This method validates that the model of the filer is supported
        /// </summary>
        /// <param name="listSourceVHDs"></param>
        /// <param name="ValidateFilerModelMessage"></param>
        /// <returns></returns>
        private bool ValidateFilerModel(List<ScVHD> listSourceVHDs, 
                                        out string ValidateFilerModelMessage)
        {
            // Parses the numeric part of each distinct filer's model name and compares it with a
            // minimum chosen by the model's prefix.
            LogManager.Log("TemplateCloneEngine::ValidateFilerModel-Enter");
            bool result = true;
            ValidateFilerModelMessage = String.Empty;
            try
            {
                // Minimums by prefix: "FAS" needs at least 2000, "R" at least 200, "N" at least
                // 3300.
                int FASSystemModelMinVersionNumber = 2000;
                int ESeriesSystemModelMinVersionNumber = 200;
                int EFSeriesSystemModelMinVersionNumber = 3300;

                List<string> filerName = new List<string>();
                foreach (ScVHD vhd in listSourceVHDs)
                {
                    if (!filerName.Contains(vhd.LUNPath.FilerName))
                        filerName.Add(vhd.LUNPath.FilerName);
                }
                foreach (string filer in filerName)
                {
                    OntapStorageManager manager = new OntapStorageManager(filer);
                    ScSystemGetInfoResponse response = manager.SCGetSystemInfo();

                    // The full model string is kept in response.SystemInfo.szSystemModel for the
                    // message, and this local copy is trimmed to its digits.
                    string versionNumberString = response.SystemInfo.szSystemModel;
                    // E.g. "FAS3240" gives "3240", and 3240 >= 2000 passes. "FAS270" gives 270 <
                    // 2000, so "FAS270" is listed.
                    if (versionNumberString.StartsWith("FAS"))
                    {
                        versionNumberString = versionNumberString.Substring(3, versionNumberString.Length - 3);
                        // Int32.Parse throws FormatException when anything other than digits
                        // follows the prefix. The catch below turns that into false with the
                        // exception message.
                        int versionNumber = Int32.Parse(versionNumberString);
                        if (versionNumber < FASSystemModelMinVersionNumber)
                        {
                            if (String.IsNullOrEmpty(ValidateFilerModelMessage))
                                ValidateFilerModelMessage = "Validate filer model found that following storage system models are not supported \n";

                            ValidateFilerModelMessage += response.SystemInfo.szSystemModel;
                            ValidateFilerModelMessage += "\n";
                            result = false;
                        }
                    }
                    else if (versionNumberString.StartsWith("R"))
                    {
                        versionNumberString = versionNumberString.Substring(1, versionNumberString.Length - 1);
                        int versionNumber = Int32.Parse(versionNumberString);
                        if (versionNumber < ESeriesSystemModelMinVersionNumber)
                        {
                            if (String.IsNullOrEmpty(ValidateFilerModelMessage))
                                ValidateFilerModelMessage = "Validate filer model found that following storage system models are not supported \n";

                            ValidateFilerModelMessage += response.SystemInfo.szSystemModel;
                            ValidateFilerModelMessage += "\n";
                            result = false;
                        }
                    }
                    else if (versionNumberString.StartsWith("N"))
                    {
                        versionNumberString = versionNumberString.Substring(1, versionNumberString.Length - 1);
                        int versionNumber = Int32.Parse(versionNumberString);
                        if (versionNumber < EFSeriesSystemModelMinVersionNumber)
                        {
                            if (String.IsNullOrEmpty(ValidateFilerModelMessage))
                                ValidateFilerModelMessage = "Validate filer model found that following storage system models are not supported \n";

                            ValidateFilerModelMessage += response.SystemInfo.szSystemModel;
                            ValidateFilerModelMessage += "\n";
                            result = false;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // Parse or query errors replace the model list with the error text.
                ValidateFilerModelMessage = "<An error occurred while retrieving filer model: " + e.Message + ">";
                result = false;
                LogManager.Log(String.Format("An error occured while executing the TemplateCloneEngine::ValidateFilerModel {0}", e.Message));
            }
            catch
            {
                ValidateFilerModelMessage = "<An error occurred while retrieving filer model>";
                result = false;
                LogManager.Log("An error occured while executing the TemplateCloneEngine::ValidateFilerModel.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::ValidateFilerModel-Exit");
            }
            // An empty VHD list returns true without contacting any filer.
            return result;
        }

        /// <summary>
        /// Runs the whole template clone: check the request, read the template's VHDs under the
        /// mutex, rewrite and check their paths and storage, clone the disks through
        /// VHDCloneEngine, then create VMs unless bJustClone is set. Each failed step passes its
        /// message and request.Context to ScExceptionHandler.ProcessScError. The outer catch hands
        /// any exception to it again with the clone-level message.
        /// </summary>
        public override ScCreateCloneResponse Clone(ScCreateCloneRequest request)
        {
            LogManager.Log("TemplateCloneEngine::Clone-Enter");
            // Must be stored first, because the helpers called later read the request from this
            // field.
            m_TemplateCloneRequest = request;

            // Filled with the cloned VHDs below, and with CloneStatus by CreateVMs when VMs are
            // built.
            ScCreateCloneResponse response = new ScCreateCloneResponse();
            
            try
            {
                // Attempt reading vhds from the Template Version
                // Validation #1: If template doesn't exist, error 

                // pre-processing of clone request
                if (request == null 
                     || request.AppObjects == null 
                     || request.AppObjects.Count <= 0 
                     || (request.AppObjects.Count != 1) 
                     || request.AppObjects[0] == null 
                     || request.AppObjects[0].Type.ToLower() != ApplicationTypeConstants.TEMPLATE.ToLower())
                {
                    // Reached unless AppObjects holds exactly one non-null object whose Type
                    // equals TEMPLATE ignoring case. E.g. two objects, or one of another type,
                    // come here.
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: Invalid Input for create clone request.", request.Context);
                }

                // The object must also be an ScTemplate at runtime. An object of another class
                // with a matching Type string makes the as-cast yield null.
                ScTemplate reqTemplate = request.AppObjects[0] as ScTemplate;
                if (reqTemplate == null)
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: Invalid template object passed for the create clone request", request.Context);

                // Each stage is bracketed by a "..." and a "done" progress event for the UI.
                LogManager.NotifyEvent("Retrieving Template details from SCVMM server...");
                // Retrieve template information from the SCVMM host
                List<ScVHD> listSourceVHD = new List<ScVHD>();
                // aquire mutex on SCVMM during critical operations
                if (m_SCVMMMutex != null)
                    m_SCVMMMutex.WaitOne();
                // The try/finally pairs the WaitOne above with ReleaseMutex, so the mutex is
                // released even when Initialize or GetVHDs throws. Both SCVMM reads happen only
                // while the mutex is held.
                try
                {
                    // Loads the template's details from the SCVMM server named by
                    // request.SCVMMHost.
                    if (!reqTemplate.Initialize(((ScHost)request.SCVMMHost).Name))
                        ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: Could not retrieve the TemplateInfo details from the SCVMM server", request.Context);

                    // A null or empty disk list is an error, since there would be nothing to
                    // clone.
                    listSourceVHD = reqTemplate.GetVHDs();
                    if (listSourceVHD == null || listSourceVHD.Count == 0)
                        ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: Could not find any valid VHDs in the template", request.Context);
                }
                finally
                {
                    if (m_SCVMMMutex != null)
                        m_SCVMMMutex.ReleaseMutex();
                }
                LogManager.NotifyEvent("Retrieving Template details from SCVMM server done");

                LogManager.NotifyEvent("Validating VHD type...");
                // Validation #2: VHD should be of fixed type 
                string validatedVHDTypeMessage = string.Empty;
                // The fixed-size check runs on the data read from SCVMM, before the paths are
                // rewritten.
                if (!ValidateVHDType(listSourceVHD, out validatedVHDTypeMessage))
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: ValidateVHDType failed reason " + validatedVHDTypeMessage, request.Context);
                LogManager.NotifyEvent("Validating VHD type done");

                // Fill in the source template
                request.Template = reqTemplate;

                // Append shared path to the template
                RetreiveVHDDiskPaths(listSourceVHD);
                
                // Validation #3: If the VHD path is not on a LUN of the storage system, then this is an invalid request
                string validatedVHDPathMessage = string.Empty;
                LogManager.NotifyEvent("Retrieving VHD disk paths...");
                // Must follow RetreiveVHDDiskPaths, because LUN lookup works on the rewritten host
                // paths. It must also precede the four storage checks below, because it fills the
                // LUNPath filer and LUN names that they read.
                if (!ValidateVHDDiskPaths(listSourceVHD, out validatedVHDPathMessage))
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: ValidateVHDDiskPaths failed reason " + validatedVHDPathMessage, request.Context);
                LogManager.NotifyEvent("Retrieving VHD disk paths done");

                LogManager.NotifyEvent("Validating storage system model...");
                // Validation #4: storage system model should be supported
                string ValidateFilerModelMessage = string.Empty;
                // The caller appends "are not supported" right after the listed model names.
                if (!ValidateFilerModel(listSourceVHD, out ValidateFilerModelMessage))
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: ValidateFilerModel failed reason " + ValidateFilerModelMessage + "are not supported", request.Context);
                LogManager.NotifyEvent("Validating storage system model done");

                LogManager.NotifyEvent("Validating storage system ontap version...");
                // Validation #5: ONTAP version should support the Hyper-V LUN type
                string ValidateOntapVersionMessage = string.Empty;
                // Runs per distinct filer, as resolved from LUNPath by the disk-path step.
                if (!ValidateOntapVersion(listSourceVHD, out ValidateOntapVersionMessage))
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: ValidateOntapVersion failed reason " + ValidateOntapVersionMessage + "are not supported", request.Context);
                LogManager.NotifyEvent("Validating storage system ontap version done");
              
                // Validation #6: LunOsType should be Hyper-v or windows_2008
                LogManager.NotifyEvent("Validating storage system LUN OSType...");
                string ValidateLunOsTypeMessage = string.Empty;
                // Unlike the other checks, this one reports only the first unsupported OS type.
                if (!ValidateLunOSType(listSourceVHD, out ValidateLunOsTypeMessage))
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: ValidateLunOsType failed, reason - " + ValidateLunOsTypeMessage + " not supported", request.Context);
                LogManager.NotifyEvent("Validating storage system Lun OSType done");

                // Validation #7: FlexClone should be licensed
                LogManager.NotifyEvent("Validating existence of flex clone license...");
                string ValidateFlexcloneLicenseMessage = string.Empty;
                // Runs after the OS type check, so the license queries only take place once every
                // LUN's OS type passed.
                if (!ValidateFlexcloneLicense(listSourceVHD, out ValidateFlexcloneLicenseMessage))
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: ValidateFlexcloneLicense failed reason " + ValidateFlexcloneLicenseMessage, request.Context);
                LogManager.NotifyEvent("Validating existence of flex clone license done");

                // Retrieve the list of existing VMs on the host.
                // Verify that the VM base name + clone iterator 
                // does not result in name conflict
                string validateVMCloneNameMessage = string.Empty;
                // Runs last among the checks, so SCVMM is queried for existing VMs only after all
                // storage checks pass.
                if (!IsVMCloneNameUnique(out validateVMCloneNameMessage))
                    ScExceptionHandler.ProcessScError("TemplateCloneEngine::Clone: IsVMCloneNameUnique failed reason " + validateVMCloneNameMessage, request.Context);

                // VHDCloneEngine gets a request with the same settings but whose app objects are
                // the template's source VHDs instead of the template itself.
                ScCreateCloneRequest CloneRequest = request.Clone() as ScCreateCloneRequest;
                CloneRequest.AppObjects.Clear();
                foreach (ScVHD vhd in listSourceVHD)
                {
                    CloneRequest.AppObjects.Add(vhd);
                }
                
                VHDCloneEngine vhdCloneEngine = new VHDCloneEngine();
                // The disk cloning itself is delegated, and its results come back in
                // ClonedObjects.
                ScCreateCloneResponse VHDCloneResp = vhdCloneEngine.Clone(CloneRequest);

                List<ScVHD> listClonedVHD = new List<ScVHD>();
                // Each cloned object goes both into listClonedVHD for VM creation and into the
                // caller's response. An object that is not an ScVHD becomes a null entry through
                // the as-cast.
                foreach (ScObject obj in VHDCloneResp.ClonedObjects)
                {
                    listClonedVHD.Add(obj as ScVHD);
                    response.ClonedObjects.Add(obj as ScVHD);
                }

                // With bJustClone the run ends after disk cloning; CloneStatus is not set on this
                // path.
                if (!request.bJustClone)
                {
                    if (listClonedVHD.Count() > 0)
                    {
                        // CreateVMs expects the clones in groups of listSourceVHD.Count, one group
                        // per VM, in the order VHDCloneEngine returned them.
                        CreateVMs(response, listSourceVHD, listClonedVHD, reqTemplate, request.SCVMMHost, request.DestinationHost, request.JobGuid, request.bStartVM);
                    }
                    else
                    {
                        // VM creation was requested, but VHDCloneEngine returned no cloned
                        // objects.
                        ScExceptionHandler.ProcessScError("No cloned objects have been created");
                    }
                }
                else
                {
                    LogManager.Log("TemplateCloneEngine::VHD cloning complete. Not Creating VMs");
                }
            }
            catch (System.Exception e)
            {
                // Any exception from the steps above, including from a check's error call, is
                // handed on with the clone-level message.
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::Clone.", e);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::Clone.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::Clone-Exit");
            }
            
            // Returns the response filled with cloned VHDs and, when VMs were built, the
            // CloneStatus set by CreateVMs.
            return response;
        }


        /// <summary>
        /// Verify that the VM base name + clone iterator does not result in name conflict
        /// </summary>
        /// <param name="validateMessage"></param>
        /// <returns></returns>
        private bool IsVMCloneNameUnique(out string validateMessage)
        {
            // Fails when any VM on the destination host has a name starting with the clone base
            // name, since new VMs are named base-N. The failure reason goes into validateMessage.
            LogManager.Log("TemplateCloneEngine::IsVMCloneNameUnique-Enter");
            bool isUnique = true;

            validateMessage = String.Empty;
            try
            {
                // Reads the destination host from the stored request. A null there raises an
                // exception, which the catch turns into false with its message.
                string host = m_TemplateCloneRequest.DestinationHost.Name;
                
                string vmBaseName = String.Empty;
                // The base name comes from the _clone_base_name option. If Data is absent, the
                // entry is missing or the value is empty, the exception below is thrown, and its
                // text becomes validateMessage.
                if (m_TemplateCloneRequest.Data != null && m_TemplateCloneRequest.Data[ScCloneOptionsTags._clone_base_name] != null)
                    vmBaseName = Convert.ToString(m_TemplateCloneRequest.Data[ScCloneOptionsTags._clone_base_name].Value);

                if (String.IsNullOrEmpty(vmBaseName))
                    throw new Exception("VM Base Name is returned as empty");

                LogManager.NotifyEvent(String.Format("Quering the existing VM names for the target host {0}", host));
                List<VirtualMachineInfo> ExistingVMs = new List<VirtualMachineInfo>();

                // The service is built with the SCVMM server name, and the VMs are filtered by the
                // destination host name.
                VirtualMachineManagementService scvmm = new VirtualMachineManagementService(m_TemplateCloneRequest.SCVMMHost.Name);
                // When the mutex exists, the VM listing is serialized with the other SCVMM calls.
                // The finally releases it even if the query throws.
                if (m_SCVMMMutex != null)
                {
                    try
                    {
                        // We may not need a MUTEX here, just for indicating the UI that the
                        // same mutex is shared between all critical access operations on SCVMM
                        m_SCVMMMutex.WaitOne();
                        ExistingVMs = scvmm.GetVirtualMachinesByHost(host);
                    }
                    finally // release the aquired mutex always
                    {
                        m_SCVMMMutex.ReleaseMutex();
                    }
                }
                else
                    ExistingVMs = scvmm.GetVirtualMachinesByHost(host);

                LogManager.NotifyEvent(String.Format("VM query completed for target host {0}", host));
                
                // The prefix match ignores case. With base name "web", existing VMs "Web-3" or
                // "webserver" both count as conflicts.
                foreach (VirtualMachineInfo existingVM in ExistingVMs)
                {
                    // check if the name exists on host
                    if (existingVM.Name.StartsWith(vmBaseName, StringComparison.OrdinalIgnoreCase))
                    {
                        String errorMessage = String.Format("Clone operation cannot continue because there are VMs with the specified VM base name - {0} exist on the host {1}", 
                            vmBaseName, 
                            host);
                        // Throwing routes this message through the catch below into
                        // validateMessage, and the method returns false.
                        throw new Exception(errorMessage);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Every failure here, including the empty base name, becomes a false result with
                // the exception text rather than an error call.
                validateMessage = e.Message;
                isUnique = false;
                LogManager.Log(String.Format("An error occured while executing the TemplateCloneEngine::IsVMCloneNameUnique {0}", e.Message));
            }
            catch
            {
                validateMessage = String.Empty;
                isUnique = false;
                LogManager.Log("An error occured while executing the TemplateCloneEngine::IsVMCloneNameUnique.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::IsVMCloneNameUnique-Exit");
            }

            // True only when the query succeeded and no VM name on the host starts with the base
            // name.
            return isUnique;
        }

        /// <summary>
        /// Returns the cloned VHDs for one VM: uiCloneCount entries starting at index uiCloneIter *
        /// uiCloneCount. E.g. with 2 source disks and 6 clones, iteration 1 gets indices 2 and 3.
        /// </summary>
        private List<ScVHD> GetClonedVHDsforVMCreation(List<ScVHD> listClonedVHDs, uint uiCloneIter, uint uiCloneCount)
        {
            LogManager.Log("TemplateCloneEngine::GetClonedVHDsforVMCreation-Enter");
            List<ScVHD> ListAssociatedVHDs = new List<ScVHD>();
            try
            {
                // A start index at or past the end gives an empty list. E.g. 6 clones with 2 per
                // VM at iteration 3: 6 <= 6, so the list is empty.
                if (listClonedVHDs.Count() <= (uiCloneIter * uiCloneCount)) 
                {
                    return ListAssociatedVHDs;
                }
                else
                {
                    uint start = uiCloneCount * uiCloneIter;
                    for (uint vhdIter = start; vhdIter < (start + uiCloneCount); vhdIter++)
                    {
                        // A group cut short by the end of the list returns null. E.g. 5 clones
                        // with 2 per VM at iteration 2 start at index 4, and index 5 >= 5.
                        // CreateVMs skips a VM for null just as for empty.
                        if (vhdIter >= listClonedVHDs.Count)
                        {
                            return null;
                        }
                        ScVHD listClonedVHD = listClonedVHDs[(int)vhdIter];
                        // Null entries are dropped, which leaves the group shorter than
                        // uiCloneCount. CreateVMs then skips that VM because of the count
                        // mismatch.
                        if (listClonedVHD != null)
                            ListAssociatedVHDs.Add(listClonedVHD);
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception here is handed to ProcessScError and not returned to CreateVMs as
                // data.
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::GetClonedVHDsforVMCreation.", e);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::GetClonedVHDsforVMCreation.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::GetClonedVHDsforVMCreation-Exit");
            }
            // On the normal path this is a complete group of uiCloneCount entries, minus any null
            // entries skipped above.
            return ListAssociatedVHDs;
        }
        
        /// <summary>
        /// Builds VMs from the cloned disk groups in batches of up to 64. For each VM it issues the
        /// disk moves one after another under vmLock, then queues one CreateVMTask per VM on the
        /// thread pool, starting them a second apart. The batch waits on every task's event, then
        /// tallies outcomes, and any failed task raises an error with all collected messages. The
        /// final counts go into resp.CloneStatus.
        /// </summary>
        private void CreateVMs(ScCreateCloneResponse resp, List<ScVHD> listSourceVHD, List<ScVHD> listClonedVHDs, ScTemplate template, ScHost scvmmhost, ScHost vmHost, System.Guid JobGuid, bool bStartVM)
        {
            try
            {
                // Counts tasks that reported SUCCESS but also set IsFailed. These are subtracted
                // from the started tasks in the summary.
                int CreateVMFailureCount = 0;

                // Looked up once and passed to every task. The lookup is serialized on the mutex
                // when one exists.
                HostInfo vmHostInfo = null;
                VirtualMachineManagementService scvmm = new VirtualMachineManagementService(scvmmhost.Name);
                if (m_SCVMMMutex != null)
                {
                    try
                    {
                        // We may not need a MUTEX here, just for indicating the UI that the
                        // same mutex is shared between all critical access operations on SCVMM
                        m_SCVMMMutex.WaitOne();
                        vmHostInfo = scvmm.GetHostByName(vmHost.Name);
                    }
                    finally // release the aquired mutex always
                    {
                        m_SCVMMMutex.ReleaseMutex();
                    }
                }
                else
                    vmHostInfo = scvmm.GetHostByName(vmHost.Name);

                // The entry log comes after the host lookup, so a failed lookup never logs it.
                LogManager.Log("TemplateCloneEngine::CreateVMs-Enter");
                
                // If the option is missing, the base name is empty and VMs are named "-0", "-1"
                // and so on.
                string vmBaseName = string.Empty;
                if (m_TemplateCloneRequest.Data != null && m_TemplateCloneRequest.Data[ScCloneOptionsTags._clone_base_name] != null)
                    vmBaseName = Convert.ToString(m_TemplateCloneRequest.Data[ScCloneOptionsTags._clone_base_name].Value);

                // Defaults to true when _clone_in_same_lun is absent, and is passed unchanged to
                // every task.
                bool vmBindVHD = true;
                if (m_TemplateCloneRequest.Data != null && m_TemplateCloneRequest.Data[ScCloneOptionsTags._clone_in_same_lun] != null)
                    vmBindVHD = Convert.ToBoolean(m_TemplateCloneRequest.Data[ScCloneOptionsTags._clone_in_same_lun].Value);
                
                // One lock object for the whole run. It guards the disk-move loop below and is
                // also handed to every task along with the shared response.
                object vmLock = new object();
                int numberofVMToClone = (int)m_TemplateCloneRequest.NumberofClones;
                int vmIterator = 0;
                // Batch size, i.e. the number of tasks started and awaited together.
                int jobThreadSize = 64;
                
                // batch size 64 is thread size
                // clone count = 1000
                // outer) 1000/64 = 16 iterations + 16 iteration
                // inner)  16 clone clones             64 clones                64 clones     ... complete all 16 iter
                // also take care of < 64 clones, attempt just 1 such batch    

                int outerIteration = (int)Math.Ceiling(numberofVMToClone / 64.0);
                // E.g. 150 clones give 3 outer iterations (ceil(150/64.0)) covering VM indices
                // 0–63, 64–127 and 128–149. For 10 clones jobThreadSize drops to 10 and one batch
                // covers 0–9. Zero clones run no batch.
                if (numberofVMToClone < jobThreadSize)
                    jobThreadSize = numberofVMToClone;

                // Counts tasks queued across all batches. It also goes to each task as its
                // thread-pool state and is the "started" figure in the final summary.
                int CreateVMTaskSignalCounter = 0;

                for (int outerIter = 0; outerIter < outerIteration; outerIter++)
                {
                    List<CreateVMTask> taskList = new List<CreateVMTask>();
                    List<ScVHD> listVHD = null;
                    // Holds one event per task in this batch. Capping a batch at 64 keeps it
                    // within the 64-handle limit of WaitHandle.WaitAll.
                    List<ManualResetEvent> resetEvents = new List<ManualResetEvent>();

                    // innerIter is the VM index across the whole run, from vmIterator up to
                    // jobThreadSize exclusive. Both are moved forward by 64 at the end of each
                    // batch.
                    for (int innerIter = vmIterator; innerIter < jobThreadSize; innerIter++)
                    {
                        // E.g. base "web" gives "web-0" in the first batch and "web-65" in the
                        // second.
                        string newVMName = String.Format("{0}-{1}", vmBaseName, innerIter.ToString());
                        
                        // Takes this VM's group of cloned disks, one per source disk, in the same
                        // order as the source list.
                        listVHD = GetClonedVHDsforVMCreation(listClonedVHDs, (uint)innerIter, (uint)listSourceVHD.Count());
                        // A missing or incomplete group gets no task, but the VM still counts
                        // toward NumberofClones and so shows up in the "not started" figure at the
                        // end.
                        if ((null == listVHD) || (listVHD.Count == 0) || (listVHD.Count != listSourceVHD.Count))
                        {
                            LogManager.Log("CreateVMTask will be skipped for the VM because, the cloned VHDs returned a empty values");
                            continue;
                        }

                        
                        // An empty JobGuid gets a fresh Guid for each VM; a Guid supplied by the
                        // caller is shared by every VM.
                        System.Guid jobGuid = JobGuid;
                        if (jobGuid.Equals(System.Guid.Empty))
                        {
                            LogManager.Log("CreateVMTask::CreateVMs NewGuid called");
                            jobGuid = System.Guid.NewGuid();
                            LogManager.Log("CreateVMTask::CreateVMs NewGuid done");
                        }
                        LogManager.Log("jobGuid = " + jobGuid.ToString());

                        // issue MoveVirtualHardDisk Calls in Sync, for atomicity
                        lock (vmLock)
                        {
                            // Both indices advance together, so source disk i pairs with cloned
                            // disk i. Each call passes the source disk's bus type, bus and LUN
                            // together with the matching clone's VHDPath under this VM's job Guid.
                            int sourceVHDIterator = 0;
                            int cloneVHDIterator = 0;

                            // Runs listSourceVHD.Count times. The check above guarantees listVHD
                            // has exactly that many entries.
                            while (sourceVHDIterator < listSourceVHD.Count)
                            {
                                LogManager.Log("CreateVMTask::CreateVMs MoveVirtualHardDisk called");
                                scvmm.MoveVirtualHardDisk(listSourceVHD[sourceVHDIterator].GetBusTypeInfo(), listSourceVHD[sourceVHDIterator].Bus, listSourceVHD[sourceVHDIterator].LUN, listVHD[cloneVHDIterator].VHDPath, jobGuid);
                               
                                sourceVHDIterator++;
                                cloneVHDIterator++;
                            }
                        }
                        LogManager.Log("CreateVMTask::CreateVMs MoveVirtualHardDisk done");   
                        // Each task gets its own unsignaled event. WaitAll below returns only once
                        // every event of the batch is set.
                        ManualResetEvent signalManualEvent = new ManualResetEvent(false);
                        resetEvents.Add(signalManualEvent);
                        // The task gets everything needed for one VM, including the shared
                        // service, lock, response, host info and both disk lists.
                        CreateVMTask createVMTask = new CreateVMTask(scvmm, vmLock, resp, vmHostInfo, listSourceVHD, listVHD, template,
                                scvmmhost, vmHost, newVMName, jobGuid, bStartVM, vmBindVHD, signalManualEvent);
                        taskList.Add(createVMTask);
                        
                    }

                    // Start the individual tasks in an async thread pool
                    foreach (CreateVMTask task in taskList)
                    {
                        // Progress event raised for each task as it is queued.
                        LogManager.NotifyEvent(m_TemplateCloneRequest.Id.Id, string.Format("Create VM Task", task.GetDescription()), m_TemplateCloneRequest.Context);
                        LogManager.Log("Starting VM creation for vm = " + task.VMName);
                        // Runs task.Execute on a pool thread with the running counter as its
                        // state. The one-second sleep after each queue spaces out the starts, so a
                        // full batch of 64 takes at least 64 seconds to launch.
                        ThreadPool.QueueUserWorkItem(new WaitCallback(task.Execute), CreateVMTaskSignalCounter);
                        // purposefully introducing a wait to let the CreateVM calls be in sequential order
                        Thread.Sleep(1000);
                        CreateVMTaskSignalCounter++;
                    }

                    // Wait for the threads of this batch to complete
                    if (resetEvents.Count > 0)
                        WaitHandle.WaitAll(resetEvents.ToArray());

                    // Get ready for the next batch
                    vmIterator += 64;
                    // Moves the window to the next 64 VMs and caps it at the clone count. E.g.
                    // with 150 clones the window becomes 64–127, then 128–149.
                    jobThreadSize += 64;
                    if (jobThreadSize > numberofVMToClone) // to overcome the overflow
                        jobThreadSize = numberofVMToClone;

                    // Logged after the batch's tasks have completed, just before their results are
                    // tallied.
                    LogManager.Log("Started execution of the VM creation successfully" + Environment.NewLine);
                    {
                        // loop through the list of measuring for taskList.CreateVM() Status
                        bool bCreateVMExceptionList = false;
                        // Gathers the formatted exceptions of this batch's failed tasks, one per
                        // line.
                        string strCreateVMExceptionList = string.Empty;

                        foreach (CreateVMTask task in taskList)
                        {
                            string strCreateVMMessage = string.Empty;
                            // do the task summation
                            if (ScStatus.SUCCESS == task.status)
                            {
                                strCreateVMMessage = string.Format("Create VM task: {0} completed", task.GetDescription());
                                LogManager.NotifyEvent(string.Format("Create VM task: {0} completed", task.GetDescription()));
                                // A task can report SUCCESS yet be flagged IsFailed. That counts
                                // as a failure in the summary but does not stop the run.
                                if (task.IsFailed == true)
                                {
                                    ++CreateVMFailureCount;
                                }
                            }
                            else
                            {
                                // Any non-SUCCESS status marks the batch as failed. Its exception
                                // text is collected only when scException is set.
                                bCreateVMExceptionList = true;
                                if (null != task.scException)
                                {
                                    LogManager.NotifyEvent(string.Format("Create VM task: {0} failed to complete", task.GetDescription()));
                                    strCreateVMMessage = string.Format("{0}", ScExceptionHandler.Format(task.scException));
                                    strCreateVMExceptionList += strCreateVMMessage + Environment.NewLine;
                                    LogManager.LogReport(strCreateVMMessage, m_TemplateCloneRequest.Context);
                                }
                            }
                        }

                        // Raised only after the whole batch has been awaited, with the messages of
                        // every failed task in that batch. No later batch is started from here.
                        if (bCreateVMExceptionList)
                        {
                            strCreateVMExceptionList = string.Format("Create VM failed with error(s). \nDetails: {0}", strCreateVMExceptionList);
                            LogManager.NotifyEvent(string.Format("Create VM task failed \nDetails: {0}", strCreateVMExceptionList));
                            ScExceptionHandler.ProcessScError(strCreateVMExceptionList);
                        }
                    }

                }

                // finalize the process
                {
                    // E.g. 10 tasks started and 2 flagged IsFailed give "8 clones completed
                    // successfully, 2 clones failed to complete".
                    int CreateVMSuccessCount = CreateVMTaskSignalCounter - CreateVMFailureCount;
                    resp.CloneStatus = CreateVMSuccessCount.ToString() + " clones completed successfully";
                    if (CreateVMFailureCount > 0)
                    {
                        resp.CloneStatus += ", " + CreateVMFailureCount.ToString() + " clones failed to complete";
                    }
                    // Requested VMs that got no task are reported as not started. E.g. 10
                    // requested and 7 started give 3 not started, and the message names iteration
                    // 8 (counter 7 plus 1).
                    if (CreateVMTaskSignalCounter != m_TemplateCloneRequest.NumberofClones)
                    {
                        int CreateVMSkippedCounter = (int)m_TemplateCloneRequest.NumberofClones - CreateVMTaskSignalCounter;
                        resp.CloneStatus += "\n" + CreateVMSkippedCounter.ToString() + " VM creation jobs were not started, since VHD clone at iteration " + (CreateVMTaskSignalCounter/*starts at 0*/ + 1) + " failed.";
                    }
                    // Completion event raised after CloneStatus is set.
                    LogManager.NotifyEvent(m_TemplateCloneRequest.Id.Id, "Create VMs operation completed.", m_TemplateCloneRequest.Context);
                }
            }
            catch (System.Exception e)
            {
                // Errors, including the batch failure raised above, reach ProcessScError with the
                // CreateVMs message.
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::CreateVMs.", e);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::CreateVMs.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::CreateVMs-Exit");
            }
        }


        /// <summary>
        /// This method appends share path to the template.
        /// ValidateVHDDiskPaths should be called post this method execution
        /// to ensure that the paths are valid
        /// </summary>
        /// <param name="listSourceVHD"></param>
        private void RetreiveVHDDiskPaths(List<ScVHD> listSourceVHD)
        {
            // Rewrites each source VHD path from the UNC share form SCVMM reports into the folder
            // behind that share on the host, and sets the VHD's Host to the short host name.
            LogManager.Log("TemplateCloneEngine::ProcessTemplateSharedPaths-Enter");
            try
            {
                foreach (ScVHD sourceVHD in listSourceVHD)
                {
                    // Get the host information and the SharedPath from the VHD path
                    string[] splitString = sourceVHD.VHDPath.Split('\\');
                    LogManager.Log(string.Format("Printing vhd path = {0}", splitString));
                    // At least 5 parts are needed. "\\host.domain\share\dir\disk.vhd" splits into
                    // "", "", "host.domain", "share", "dir", "disk.vhd": index 2 is the host, 3
                    // the share, and 4 onward the path inside the share. "\\host\share" gives only
                    // 4 parts and is rejected.
                    if (splitString.Count() == 0 || splitString.Count() < 5)
                    {
                        string scError = string.Format("TemplateCloneEngine::Clone: SCVMM shared path is not in the correct format for VHD path = {0}", sourceVHD.VHDPath);
                        ScExceptionHandler.ProcessScError(scError, m_TemplateCloneRequest.Context);
                    }
                    string hostName = splitString[2];
                    string sharePathName = splitString[3];
                    if (!string.IsNullOrEmpty(hostName))
                    {
                        // Keeps the first label of a dotted name, e.g. "host.domain" becomes
                        // "host". That short name is used for the share lookup and stored in
                        // sourceVHD.Host.
                        string[] hosts = hostName.Split('.');
                        hostName = hosts[0];
                    }
                    if (string.IsNullOrEmpty(hostName))
                    {
                        string scError = string.Format("TemplateCloneEngine::Clone: Could not retrieve the host name from the template path");
                        ScExceptionHandler.ProcessScError(scError, m_TemplateCloneRequest.Context);
                    }
                    if (string.IsNullOrEmpty(sharePathName))
                    {
                        string scError = string.Format("TemplateCloneEngine::Clone: Could not retrieve the share name from the template path");
                        ScExceptionHandler.ProcessScError(scError, m_TemplateCloneRequest.Context);
                    }
                    // Asks that host for the path behind the share name. The remaining path
                    // segments are appended to the result below.
                    Win32ShareWrapper scWin32ShareWrapper = new Win32ShareWrapper(hostName);
                    string sharePath = scWin32ShareWrapper.GetSharePath(sharePathName);
                    if (string.IsNullOrEmpty(sharePath))
                    {
                        string scError = string.Format("TemplateCloneEngine::Clone: Could not retrieve the share path from the template share name");
                        ScExceptionHandler.ProcessScError(scError, m_TemplateCloneRequest.Context);
                    }
                    // Update the VHD path to point to the correct LUN 
                    // Retrieved from the template shared path
                    for (int index = 4; index <= (splitString.Count() - 1); index++)
                    {
                        // add the pathSeperator only if it is not already appended to the path
                        if (!sharePath.EndsWith(@"\"))
                        {
                            // The separator is added only when missing, so a share path already
                            // ending in "\" gets no double separator. E.g. "X:\Base" with "dir"
                            // and "disk.vhd" becomes "X:\Base\dir\disk.vhd".
                            sharePath += @"\";
                        }
                        sharePath += splitString[index];
                    }
                    // Overwrites VHDPath on the shared ScVHD objects. The LUN lookup, the error
                    // messages and VHDCloneEngine all see the rewritten path from here on.
                    sourceVHD.VHDPath = sharePath;
                    sourceVHD.Host = hostName;
                }
            }
            catch (System.Exception e)
            {
                // Any failure while parsing or resolving the share is handed to ProcessScError.
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::ProcessTemplateSharedPaths.", e);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::ProcessTemplateSharedPaths.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::ProcessTemplateSharedPaths-Exit");
            }
        }


        /// <summary>
        /// This method validates if the VHDs are hosted on a GaldaLor LUN
        /// </summary>
        /// <param name="listSourceVHD"></param>
        /// <param name="validatedVHDPathMessage"></param>
        /// <returns></returns>
        private bool ValidateVHDDiskPaths(List<ScVHD> listSourceVHD,
                                         out string validatedVHDPathMessage)
        {
            // Reports every VHD whose rewritten path is not on a supported storage LUN, adding the
            // header once before the first path.
            validatedVHDPathMessage = string.Empty;
            LogManager.Log("TemplateCloneEngine::ValidateVHDDiskPaths-Enter");
            bool result = true;
            try
            {
                // Fills LUN details into the VHD objects. IsPathOnGaldaLorLUN and the later
                // checks, which read LUNPath.FilerName and LunPath, rely on this step.
                GaldaLorWMIProviderWrapper.FillInLunInfo(listSourceVHD);

                // Every VHD is checked, without stopping at the first failure.
                foreach (ScVHD scVHD in listSourceVHD)
                {
                    if (!scVHD.IsPathOnGaldaLorLUN())
                    {
                        if (String.IsNullOrEmpty(validatedVHDPathMessage))
                            validatedVHDPathMessage = "Validate VHD path found that following VHD paths are not on GaldaLor LUN \n";

                        validatedVHDPathMessage += scVHD.VHDPath;
                        validatedVHDPathMessage += "\n";
                        result = false;
                    }
                }
                // The result and the list of failing paths are logged before the method returns.
                string message = string.Format("TemplateCloneEngine::ValidateVHDDiskPaths returned value = {0} and vhdpath = {1}", result, validatedVHDPathMessage);
                LogManager.Log(message);
            }
            catch (System.Exception e)
            {
                // Unlike the other checks, exceptions here go to ProcessScError instead of into
                // the out message.
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::ProcessTemplateSharedPaths.", e);
            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneEngine::ProcessTemplateSharedPaths.");
            }
            finally
            {
                LogManager.Log("TemplateCloneEngine::ProcessTemplateSharedPaths-Exit");
            }
            // True when every VHD passed the LUN check.
            return result;
        }
    }
}
