/*
 * WCF service contract for storage provisioning: create, connect, disconnect and delete storage,
 * plus a job status query. Each operation takes its own request type, returns a matching response,
 * and can report failure as an ScFault. Like host management, it inherits the IScServiceProvider
 * lifecycle and uses IGenericEvent for one-way callbacks.
 */
namespace GaldaLor.SystemCenter
{
    using System.ServiceModel;

    [ServiceContract(CallbackContract = typeof(IGenericEvent))]
    public interface IScProvisioningService : IScServiceProvider
    {
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScCreateStorageResponse CreateStorage(ScCreateStorageRequest request);

        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScConnectStorageResponse ConnectStorage(ScConnectStorageRequest request);

        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScDisconnectStorageResponse DisconnectStorage(ScDisconnectStorageRequest request);

        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScDeleteStorageResponse DeleteStorage(ScDeleteStorageRequest request);

        // Get status of provisioning jobs
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        SmGetStatusResponse GetStatus(SmGetStatusRequest id);
    }
}
