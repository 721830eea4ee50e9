/*
 * Command object that keeps a CloneEngine receiver; each subclass decides in Execute how a clone
 * request becomes a clone response.
 */
namespace GaldaLor.SystemCenter
{
    public abstract class CloneCommand
	{
        protected CloneEngine cloneEngine;

        public CloneCommand(CloneEngine receiver)
        {
            cloneEngine = receiver;
        }
		
        // Command Interface
        public abstract ScCreateCloneResponse Execute(ScCreateCloneRequest request);
   }
}
