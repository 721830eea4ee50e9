/*
 * Runs a template clone request through the clone engine given to the constructor, bracketed by
 * entry and exit log lines. Any error thrown by the engine is passed to the error handler and not
 * rethrown, so the caller still gets a response object.
 */
using System;
using Microsoft.Hosting.SystemCenter.Cloning;

namespace GaldaLor.SystemCenter
{
    public class TemplateCloneCommand : CloneCommand
    {
        public TemplateCloneCommand(CloneEngine engine) : base(engine)
        {
        }

        public override ScCreateCloneResponse Execute(ScCreateCloneRequest request)
        {
            LogManager.Log("TemplateCloneCommand::Execute-Enter");
            // Built before the try so a failed Clone call still leaves a non-null response to
            // return.
            ScCreateCloneResponse response = new ScCreateCloneResponse();

            try
            {
                response = cloneEngine.Clone(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneCommand::Execute.", ex);

            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the TemplateCloneCommand::Execute.");
            }
            finally
            {
                LogManager.Log("TemplateCloneCommand::Execute-Exit");
            }

            return response;
        }         
    }
}
