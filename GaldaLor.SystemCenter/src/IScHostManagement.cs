/*
 * WCF service contract to register, unregister, list and query hosts. Each call is a
 * request/response pair that can report failure as an ScFault. It inherits the IScServiceProvider
 * lifecycle and names IGenericEvent as its callback contract, so the service can send one-way
 * string messages back over a duplex channel.
 */
namespace GaldaLor.SystemCenter
{
    using System.ServiceModel;

    [ServiceContract(CallbackContract = typeof(IGenericEvent))]
    public interface IScHostManagement : IScServiceProvider
    {
        // Register Hosts
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScRegisterHostsResponse RegisterHosts(ScRegisterHostsRequest request);

        // Unregister hosts  with the SC services
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScUnRegisterHostsResponse UnRegisterHosts(ScUnRegisterHostsRequest request);

        // Get registered hosts
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScGetRegisteredHostsResponse GetRegisteredHosts(ScGetRegisteredHostsRequest request);

        // Get host information
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScGetHostInfoResponse GetHostInfo(ScGetHostInfoRequest request);
    }
}
