/*
 * Runs a VM clone request by delegating to the engine given at construction, logging entry and
 * exit around the call. Exceptions are caught and reported, not rethrown.
 */
using System;
using Microsoft.Hosting.SystemCenter.Cloning;

namespace GaldaLor.SystemCenter
{
    public class VMCloneCommand : CloneCommand
    {
        public VMCloneCommand(CloneEngine engine) : base(engine)
        {
        }

        public override ScCreateCloneResponse Execute(ScCreateCloneRequest request)
        {
            LogManager.Log("VMCloneCommand::Execute-Enter");
            ScCreateCloneResponse response = new ScCreateCloneResponse();

            try
            {
                response = cloneEngine.Clone(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the VMCloneCommand::Execute.", ex);

            }
            catch
            {
                // This form of catch gives no exception object, so only the message is reported.
                ScExceptionHandler.ProcessScError("An error occured while executing the VMCloneCommand::Execute.");
            }
            finally
            {
                LogManager.Log("VMCloneCommand::Execute-Exit");
            }

            // Either the engine's result or, if Clone threw, the empty response created before the
            // try.
            return response;
        }        
    }
}
