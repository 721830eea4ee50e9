/*
 * Hands a VHD clone request to the clone engine passed to the constructor, which the base class
 * keeps as cloneEngine. Errors from the engine go to the error handler, and the default response
 * built beforehand is returned in their place.
 */
using System;
using Microsoft.Hosting.SystemCenter.Cloning;

namespace GaldaLor.SystemCenter
{
    public class VHDCloneCommand : CloneCommand
    {
        public VHDCloneCommand(CloneEngine engine) : base(engine)
        {
        }

        public override ScCreateCloneResponse Execute(ScCreateCloneRequest request)
        {
            LogManager.Log("VHDCloneCommand::Execute-Enter");
            ScCreateCloneResponse response = new ScCreateCloneResponse();

            try
            {
                response = cloneEngine.Clone(request);
            }
            catch (Exception ex)
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the VHDCloneCommand::Execute.", ex);

            }
            catch
            {
                ScExceptionHandler.ProcessScError("An error occured while executing the VHDCloneCommand::Execute.");
            }
            finally
            {
                // Runs on success and failure alike, so each Enter log line gets a matching Exit.
                LogManager.Log("VHDCloneCommand::Execute-Exit");
            }

            return response;
        }
    }
}
