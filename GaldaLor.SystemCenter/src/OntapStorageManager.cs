/*
 * Exposes ONTAP filer operations: clone start, status, stop and clear, LUN listing, CLI commands,
 * system info and licenses. All of them go through one NaFiler connection opened in the
 * constructor. Each method follows the same path: it builds an Ontapi request object from the Sc
 * request, invokes it on m_filer, and copies the status, failure reason and errno into
 * response.APIStatus. Result data is copied only when the status reads "passed". Exceptions are
 * logged, and in some methods passed to ScExceptionHandler.ProcessScError. Only SCLunListInfo
 * rethrows; every other method returns a response that may be only partly filled.
 */
using System;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using Clone = GaldaLor.Ontapi.Filer.Clone;
using Lun = GaldaLor.Ontapi.Filer.Lun;
using License = GaldaLor.Ontapi.Filer.License;
using OntapSystem = GaldaLor.Ontapi.Filer.SystemApi;

namespace GaldaLor.SystemCenter
{
    public class OntapStorageManager : IStorageManager
    {
        /// <summary>
        /// The single filer connection shared by every method of this instance. It is set once in
        /// the constructor and never replaced, so all calls go to the filer named there.
        /// </summary>
        NaFiler m_filer;

        /// <summary>
        /// Connects at construction time, so a failure inside ScOntapiHelper.ConnectToFiler
        /// surfaces here rather than on the first operation.
        /// </summary>
        public OntapStorageManager(string filername)
        {
            if (m_filer == null)
            {
                m_filer = ScOntapiHelper.ConnectToFiler(filername);
            }
        }

        /// <summary>
        /// Starts a clone and, when it passes, returns the ONTAP clone id. The caller keeps that id
        /// for later calls to SCCloneListStatus, SCCloneStop and SCCloneClear.
        /// </summary>
        public ScCloneStartResponse SCCloneStart(ScCloneStartRequest request)
        {
            ScCloneStartResponse response = new ScCloneStartResponse();
            try
            {
                LogManager.Log("OntapStorageManager::SCCloneStart-Enter");

                // Source, destination, block ranges, change-log and no-snap settings are copied
                // unchanged from the request, with no checks on them here.
                Clone.CloneStart ontapCloneStart = new Clone.CloneStart();
                ontapCloneStart.SourcePath = request.SrcPath;
                ontapCloneStart.DestinationPath = request.DestPath;
                ontapCloneStart.BlockRanges = request.OntapBlockRanges;
                ontapCloneStart.ChangeLog = request.ChangeLog;
                ontapCloneStart.NoSnap = request.NoSnap;

                Clone.CloneStartResult cloneStartResult = ontapCloneStart.Invoke(m_filer);

                // Status fields are copied before the pass check, so a failed call still reaches
                // the caller with its reason and errno.
                response.APIStatus.szStatus = cloneStartResult.APIStatus;
                response.APIStatus.szFailureReason = cloneStartResult.FailureReason;
                response.APIStatus.iErrno = cloneStartResult.Errno;

                // The comparison ignores case, so "passed", "Passed" and "PASSED" all count as
                // success; any other value leaves CloneIdInfo unassigned.
                if (cloneStartResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    SCCloneIdInfo tmpCloneId = new SCCloneIdInfo();
                    // The clone is identified by two values together, the operation number and the
                    // volume UUID, and both are needed to address it later.
                    tmpCloneId.iCloneOpId = cloneStartResult.CloneId.CloneIdInfo.CloneOpId;
                    tmpCloneId.szVolumeUuid = cloneStartResult.CloneId.CloneIdInfo.VolumeUuid;
                    response.CloneIdInfo = tmpCloneId;
                }
            }
            catch (NaException ex)
            {
                LogUtility.WriteLog("Exception in SCCloneStart: " + ex.Message);
                // After logging, the message is also given to ScExceptionHandler.ProcessScError,
                // but the method still goes on to return the response instead of throwing.
                ScExceptionHandler.ProcessScError("OntapStorageManager::SCCloneStart: Exception in SCCloneStart: " + ex.Message);
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCCloneStart: " + ex.Message);
                ScExceptionHandler.ProcessScError("OntapStorageManager::SCCloneStart: Exception in SCCloneStart: " + ex.Message);
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCCloneStart-Exit");
            }

            return response;
        }

        /// <summary>
        /// Reports progress for clone operations, either for one clone id or, when no usable id is
        /// supplied, without a CloneId in the request. Each returned operation becomes one SCOpInfo
        /// in OpInfoList.
        /// </summary>
        public ScCloneListStatusResponse SCCloneListStatus(ScCloneListStatusRequest request)
        {
            ScCloneListStatusResponse response = new ScCloneListStatusResponse();

            try
            {
                LogManager.Log("OntapStorageManager::SCCloneListStatus-Enter");

                Clone.CloneListStatus listStatusRequest = new Clone.CloneListStatus();
                // A clone id is attached only when the request has one with a non-zero operation
                // number and a non-empty UUID. For example, iCloneOpId 0 sends the request with
                // CloneId left unset.
                if (request.CloneIdInfo != null
                    && request.CloneIdInfo.iCloneOpId != 0
                    && request.CloneIdInfo.szVolumeUuid.Length != 0)
                {
                    listStatusRequest.CloneId = new Clone.CloneId();
                    listStatusRequest.CloneId.CloneIdInfo = new Clone.CloneIdInfo();
                    listStatusRequest.CloneId.CloneIdInfo.CloneOpId = request.CloneIdInfo.iCloneOpId;
                    listStatusRequest.CloneId.CloneIdInfo.VolumeUuid = request.CloneIdInfo.szVolumeUuid;
                }

                Clone.CloneListStatusResult listStatusResult = listStatusRequest.Invoke(m_filer);

                response.APIStatus.szStatus = listStatusResult.APIStatus;
                response.APIStatus.szFailureReason = listStatusResult.FailureReason;
                response.APIStatus.iErrno = listStatusResult.Errno;

                if (listStatusResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    // Each returned operation is copied field by field into a new SCOpInfo,
                    // including blocks copied, total blocks, percent done, state, type, file
                    // paths, error and reason.
                    foreach (Clone.OpsInfo tmpOpsInfo in listStatusResult.Status)
                    {
                        SCOpInfo tmpSCOpInfo = new SCOpInfo();
                        tmpSCOpInfo.cloneIdInfo = new SCCloneIdInfo();
                        tmpSCOpInfo.iBlocksCopied = tmpOpsInfo.BlocksCopied;
                        tmpSCOpInfo.cloneIdInfo.iCloneOpId = tmpOpsInfo.CloneId.CloneIdInfo.CloneOpId;
                        tmpSCOpInfo.cloneIdInfo.szVolumeUuid = tmpOpsInfo.CloneId.CloneIdInfo.VolumeUuid;
                        tmpSCOpInfo.szCloneState = tmpOpsInfo.CloneState;
                        tmpSCOpInfo.szCloneType = tmpOpsInfo.CloneType;
                        tmpSCOpInfo.szDestinationFile = tmpOpsInfo.DestinationFile;
                        tmpSCOpInfo.iError = tmpOpsInfo.Error;
                        tmpSCOpInfo.iPercentDone = tmpOpsInfo.PercentDone;
                        tmpSCOpInfo.szReason = tmpOpsInfo.Reason;
                        tmpSCOpInfo.szSourceFile = tmpOpsInfo.SourceFile;
                        tmpSCOpInfo.iTotalBlocks = tmpOpsInfo.TotalBlocks;
                        response.OpInfoList.Add(tmpSCOpInfo);
                    }
                }
            }
            catch (NaException ex)
            {
                // In this method exceptions are only logged, with no ProcessScError call, so the
                // caller sees the response with whatever was filled before the failure.
                LogUtility.WriteLog("Exception in SCCloneListStatus: " + ex.Message);
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCCloneListStatus: " + ex.Message);
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCCloneListStatus-Exit");
            }

            return response;
        }

        /// <summary>
        /// Stops the clone named by the request's id. Only the API status comes back; nothing else
        /// is copied on success.
        /// </summary>
        public ScCloneStopResponse SCCloneStop(ScCloneStopRequest request)
        {
            ScCloneStopResponse response = new ScCloneStopResponse();
            try
            {
                LogManager.Log("OntapStorageManager::SCCloneStop-Enter");

                // The request's CloneIdInfo is read directly without a null check; if it is null,
                // the resulting exception is caught and logged below.
                Clone.CloneStop ontapCloneStop = new Clone.CloneStop();
                ontapCloneStop.CloneId = new Clone.CloneId();
                ontapCloneStop.CloneId.CloneIdInfo = new Clone.CloneIdInfo();
                ontapCloneStop.CloneId.CloneIdInfo.CloneOpId = request.CloneIdInfo.iCloneOpId;
                ontapCloneStop.CloneId.CloneIdInfo.VolumeUuid = request.CloneIdInfo.szVolumeUuid;

                Clone.CloneStopResult cloneStopResult = ontapCloneStop.Invoke(m_filer);

                response.APIStatus.szStatus = cloneStopResult.APIStatus;
                response.APIStatus.szFailureReason = cloneStopResult.FailureReason;
                response.APIStatus.iErrno = cloneStopResult.Errno;

                if (cloneStopResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                }
            }
            catch (NaException ex)
            {
                LogUtility.WriteLog("Exception in SCCloneStop: " + ex.Message);
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCCloneStop: " + ex.Message);
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCCloneStop-Exit");
            }

            return response;
        }

        /// <summary>
        /// Clears the clone named by the request's id. It mirrors SCCloneStop in structure and,
        /// like it, returns only the API status.
        /// </summary>
        public ScCloneClearResponse SCCloneClear(ScCloneClearRequest request)
        {
            ScCloneClearResponse response = new ScCloneClearResponse();

            try
            {
                LogManager.Log("OntapStorageManager::SCCloneClear-Enter");

                Clone.CloneClear ontapCloneClear = new Clone.CloneClear();
                ontapCloneClear.CloneId = new Clone.CloneId();
                ontapCloneClear.CloneId.CloneIdInfo = new Clone.CloneIdInfo();
                ontapCloneClear.CloneId.CloneIdInfo.CloneOpId = request.CloneIdInfo.iCloneOpId;
                ontapCloneClear.CloneId.CloneIdInfo.VolumeUuid = request.CloneIdInfo.szVolumeUuid;

                Clone.CloneClearResult cloneClearResult = ontapCloneClear.Invoke(m_filer);

                response.APIStatus.szStatus = cloneClearResult.APIStatus;
                response.APIStatus.szFailureReason = cloneClearResult.FailureReason;
                response.APIStatus.iErrno = cloneClearResult.Errno;

                if (cloneClearResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                }
            }
            catch (NaException ex)
            {
                LogUtility.WriteLog("Exception in SCCloneClear: " + ex.Message);
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCCloneClear: " + ex.Message);
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCCloneClear-Exit");
            }

            return response;
        }

        /// <summary>
        /// Lists LUNs, optionally restricted to one path, and returns only each LUN's path.
        /// </summary>
        public ScLunListInfoResponse SCLunListInfo(ScLunListInfoRequest request)
        {
            ScLunListInfoResponse response = new ScLunListInfoResponse();

            try
            {
                LogManager.Log("OntapStorageManager::SCLunListInfo-Enter");

                Lun.LunListInfo ontapLunListInfo = new Lun.LunListInfo();
                // An empty LunPath leaves Path unset, so the request goes out without a path
                // filter.
                if (request.LunPath.Length > 0)
                {
                    ontapLunListInfo.Path = request.LunPath;
                }

                Lun.LunListInfoResult lunListinfoResult = ontapLunListInfo.Invoke(m_filer);

                response.APIStatus.szStatus = lunListinfoResult.APIStatus;
                response.APIStatus.szFailureReason = lunListinfoResult.FailureReason;
                response.APIStatus.iErrno = lunListinfoResult.Errno;

                if (lunListinfoResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    // Only the Path of each LUN is copied into SCLunInfo; other LUN fields in the
                    // result are dropped.
                    foreach (Lun.LunInfo tmpLunInfo in lunListinfoResult.Luns)
                    {
                        SCLunInfo tmpSCLunInfo = new SCLunInfo();
                        tmpSCLunInfo.szPath = tmpLunInfo.Path;
                        response.LunListInfo.Add(tmpSCLunInfo);
                    }
                }
            }
            catch (NaException ex)
            {
                LogUtility.WriteLog("Exception in SCLunListInfo: " + ex.Message);
                // Unlike the other operations here, this method rethrows after logging, so callers
                // must be ready for NaException and other exceptions; the finally block still logs
                // the exit.
                throw ex;
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCLunListInfo: " + ex.Message);
                throw ex;
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCLunListInfo-Exit");
            }

            return response;
        }

        /// <summary>
        /// Runs a filer CLI command given as an argument array and returns its text output when the
        /// call passes.
        /// </summary>
        public ScSystemCliResponse SCSystemCli(ScSystemCliRequest request)
        {
            ScSystemCliResponse response = new ScSystemCliResponse();

            try
            {
                LogManager.Log("OntapStorageManager::SCSystemCli-Enter");

                OntapSystem.SystemCli ontapSystemCli = new OntapSystem.SystemCli();
                // Every command is sent at the "advanced" privilege level, whatever the request
                // holds.
                ontapSystemCli.Priv = "advanced";
                ontapSystemCli.Args = request.ArgsArr;
                OntapSystem.SystemCliResult systemCliResult = ontapSystemCli.Invoke(m_filer);

                response.APIStatus.szStatus = systemCliResult.APIStatus;
                response.APIStatus.szFailureReason = systemCliResult.FailureReason;
                response.APIStatus.iErrno = systemCliResult.Errno;

				// The CLI output is logged before the status is checked, so output from failed
				// commands is also recorded.
				LogManager.Log("SCSystemCli output : " + systemCliResult.CliOutput);
                if (systemCliResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    response.Output = systemCliResult.CliOutput;
                }
                else
                {
					LogManager.Log("Failed to start System Cli = - clone start");
                }
            }
            catch (NaException ex)
            {
                LogUtility.WriteLog("Exception in SCSystemCli: " + ex.Message);
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCSystemCli: " + ex.Message);
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCSystemCli-Exit");
            }

            return response;
        }

        /// <summary>
        /// Reads filer system information, of which only the model is passed back.
        /// </summary>
        public ScSystemGetInfoResponse SCGetSystemInfo()
        {
            ScSystemGetInfoResponse response = new ScSystemGetInfoResponse();

            try
            {
                LogManager.Log("OntapStorageManager::SCGetSystemInfo-Enter");

                OntapSystem.SystemGetInfo ontapSystemGetInfo = new OntapSystem.SystemGetInfo();
                OntapSystem.SystemGetInfoResult systemGetInfoResult = ontapSystemGetInfo.Invoke(m_filer);

                response.APIStatus.szStatus = systemGetInfoResult.APIStatus;
                response.APIStatus.szFailureReason = systemGetInfoResult.FailureReason;
                response.APIStatus.iErrno = systemGetInfoResult.Errno;

                if (systemGetInfoResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    SCSystemInfo tmpSCSytemInfo = new SCSystemInfo();
                    // Only SystemModel is copied; when the status is not "passed",
                    // response.SystemInfo is left unassigned.
                    tmpSCSytemInfo.szSystemModel = systemGetInfoResult.SystemInfo.SystemModel;
                    response.SystemInfo = tmpSCSytemInfo;
                }
            }
            catch (NaException ex)
            {
                LogUtility.WriteLog("Exception in SCGetSystemInfo: " + ex.Message);
                ScExceptionHandler.ProcessScError("OntapStorageManager::SCGetSystemInfo: Exception in SCGetSystemInfo: " + ex.Message);
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCGetSystemInfo: " + ex.Message);
                ScExceptionHandler.ProcessScError("OntapStorageManager::SCGetSystemInfo: Exception in SCGetSystemInfo: " + ex.Message);
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCGetSystemInfo-Exit");
            }

            return response;
        }

        /// <summary>
        /// Lists the licenses on the filer as pairs of license code and service name.
        /// </summary>
        public ScLicenseListInfoResponse SCLicenseListInfo()
        {
            ScLicenseListInfoResponse response = new ScLicenseListInfoResponse();

            try
            {
                LogManager.Log("OntapStorageManager::SCLicenseListInfo-Enter");

                License.LicenseListInfo ontapLicenseListInfo = new License.LicenseListInfo();
                License.LicenseListInfoResult licenseListinfoResult = ontapLicenseListInfo.Invoke(m_filer);

                response.APIStatus.szStatus = licenseListinfoResult.APIStatus;
                response.APIStatus.szFailureReason = licenseListinfoResult.FailureReason;
                response.APIStatus.iErrno = licenseListinfoResult.Errno;

                if (licenseListinfoResult.APIStatus.Equals("passed", StringComparison.OrdinalIgnoreCase))
                {
                    // One SCLicenseInfo is added per returned license, with Code and Service
                    // copied as given.
                    foreach (License.LicenseInfo tmpLicenseInfo in licenseListinfoResult.Licenses)
                    {
                        SCLicenseInfo tmpSCLicenseInfo = new SCLicenseInfo();
                        tmpSCLicenseInfo.szCode = tmpLicenseInfo.Code;
                        tmpSCLicenseInfo.szServiceName = tmpLicenseInfo.Service;
                        response.LicenseInfo.Add(tmpSCLicenseInfo);
                    }
                }
            }
            catch (NaException ex)
            {
                LogUtility.WriteLog("Exception in SCLicenseListInfo: " + ex.Message);
                ScExceptionHandler.ProcessScError("OntapStorageManager::SCLicenseListInfo: Exception in SCLicenseListInfo: " + ex.Message);
            }
            catch (Exception ex)
            {
                LogUtility.WriteLog("Exception in SCLicenseListInfo: " + ex.Message);
                ScExceptionHandler.ProcessScError("OntapStorageManager::SCLicenseListInfo: Exception in SCLicenseListInfo: " + ex.Message);
            }
            finally
            {
                LogManager.Log("OntapStorageManager::SCLicenseListInfo-Exit");
            }


            return response;
        }


    }
}
