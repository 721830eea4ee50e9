// The product's cloning service (ScCloningService): the
// IScCloningService provider that New-Clone creates in-process and the service host hosts;
// it hands the request to ScCloneServiceManager.
using System;

namespace GaldaLor.SystemCenter
{
    public class ScCloningService : ScServiceProvider, IScCloningService
    {
        public ScCloningService()
        {
        }

        public ScCreateCloneResponse CreateClone(ScCreateCloneRequest request)
        {
            LogManager.Log("ScCloningService::CreateClone-Enter");
            try
            {
                using (new ScEventCallback())
                    return new ScCloneServiceManager().CreateClone(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the ScCloningService::CreateClone.", ex);
            }
            finally
            {
                LogManager.Log("ScCloningService::CreateClone-Exit");
            }
            return null;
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
