using System;
using GaldaLor.SystemCenter.Security;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Service manager responsible for serving Clone service requests.
    /// </summary>
    public class ScCloneServiceManager
    {
        protected static ScCloneServiceManager cloneSvcMgr;
        /// <summary>
        /// Constructor
        /// </summary>
        public ScCloneServiceManager()
        {
        }
        /// <summary>
        /// This method creates the appropriate clone based on passed parameters
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ScCreateCloneResponse CreateClone(ScCreateCloneRequest request)
        {
            string szAppObjType = string.Empty;

            LogManager.NotifyEvent(request.Id.Id, "Validating clone request", request.Context);
            // If validation cannot throw, an invalid request leaves the type empty. The factory
            // then returns null, and Execute throws a NullReferenceException.
            ValidateCreateCloneRequest(request, out szAppObjType);
            LogManager.NotifyEvent(request.Id.Id, "Validation of clone request completed", request.Context);
            
            CloneCommandFactory cloneCommFactory = CloneCommandFactory.GetCloneCommandFactory();
            CloneCommand cloneCommand = cloneCommFactory.GetCloneCommand(szAppObjType);
            // Only the first app object's type chooses the command. All objects in the request go
            // to that command.
            return cloneCommand.Execute(request);
        }

        /// <summary>
        /// This method validates the clone request
        /// </summary>
        /// <param name="request"></param>
        /// <param name="strType"></param>
        public void ValidateCreateCloneRequest(ScCreateCloneRequest request, out string strType)
        {
            strType = string.Empty;


            // A null request, a missing instance, or an empty object list is rejected before any
            // object is indexed, so AppObjects[0] below always exists.
            if (request == null || 
                request.AppInstance == null ||
                request.AppObjects == null ||
                request.AppObjects.Count <= 0)
            {
                ScExceptionHandler.ProcessScError("Invalid Input: The clone creation request is invalid.");
                // If ProcessScError returns instead of throwing, the type stays empty here.
                return;
            }

            ScObject appObj = request.AppObjects[0];
            strType = appObj.Type;
            
        }
        /// <summary>
        /// This method returns the CloneServiceManager
        /// </summary>
        /// <returns></returns>
        public static ScCloneServiceManager GetCloneServiceManager()
        {
            // The shared instance is created lazily without locking. The public constructor also
            // allows separate instances.
            if (cloneSvcMgr == null)
            {
                cloneSvcMgr = new ScCloneServiceManager();
            }
            return cloneSvcMgr;
        }

    }
}
