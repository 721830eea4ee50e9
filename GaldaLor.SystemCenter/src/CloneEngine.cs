/*
 * Abstract receiver that turns a clone request into a clone response.
 */
namespace GaldaLor.SystemCenter
{
    public abstract class CloneEngine
    {
        public abstract ScCreateCloneResponse Clone(ScCreateCloneRequest request);
    }
}
