// The product's provisioning service (ScProvisioningService): the
// IScProvisioningService provider that the service host hosts; it hands each request to
// ScProvisioningServiceManager, the engine the storage cmdlets call in-process.
namespace GaldaLor.SystemCenter
{
    public class ScProvisioningService : ScServiceProvider, IScProvisioningService
    {
        public ScProvisioningService()
        {
        }

        public ScCreateStorageResponse CreateStorage(ScCreateStorageRequest request)
        {
            using (new ScEventCallback())
                return new ScProvisioningServiceManager().CreateStorage(request);
        }

        public ScConnectStorageResponse ConnectStorage(ScConnectStorageRequest request)
        {
            using (new ScEventCallback())
                return new ScProvisioningServiceManager().ConnectStorage(request);
        }

        public ScDisconnectStorageResponse DisconnectStorage(ScDisconnectStorageRequest request)
        {
            using (new ScEventCallback())
                return new ScProvisioningServiceManager().DisconnectStorage(request);
        }

        public ScDeleteStorageResponse DeleteStorage(ScDeleteStorageRequest request)
        {
            using (new ScEventCallback())
                return new ScProvisioningServiceManager().DeleteStorage(request);
        }

        /// <summary>
        /// The service answers when it runs: the response carries the request's id.
        /// </summary>
        public SmGetStatusResponse GetStatus(SmGetStatusRequest id)
        {
            SmGetStatusResponse response = new SmGetStatusResponse();
            if (id != null)
                response.Id = id.Id;
            return response;
        }
    }
}
