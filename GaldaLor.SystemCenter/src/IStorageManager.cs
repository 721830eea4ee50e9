/*
 * Plain interface without WCF attributes for clone jobs: start, list status, stop and clear, each
 * through its own request/response pair.
 */
namespace GaldaLor.SystemCenter
{
    using System.ServiceModel;

    public interface IStorageManager
    {
        ScCloneStartResponse SCCloneStart(ScCloneStartRequest request);
        ScCloneListStatusResponse SCCloneListStatus(ScCloneListStatusRequest request);
        ScCloneStopResponse SCCloneStop(ScCloneStopRequest request);
        ScCloneClearResponse SCCloneClear(ScCloneClearRequest request);
    }
}
