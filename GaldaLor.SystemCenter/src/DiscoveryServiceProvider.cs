/*
 * Declares the WCF discovery contract: a client sends a resource request and gets back a response
 * or an ScFault, with callbacks going through IGenericEvent.
 */
using System;
using System.ServiceModel;

namespace GaldaLor.SystemCenter
{
    public static class DiscoveryConstants
    {
        public static String _windows_disks = "Windows Disks";
    }

    [ServiceContract(CallbackContract = typeof(IGenericEvent))]
    public interface IScDiscoveryService : IScServiceProvider
    {
        [OperationContract]
        [FaultContract(typeof(ScFault))]
        ScDiscoverResourceResponse DiscoverResources(ScDiscoverResourceRequest request);
    }
}
