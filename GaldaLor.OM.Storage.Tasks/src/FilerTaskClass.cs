using System;

namespace GaldaLor.OM.Storage.Tasks
{
    /// <summary>
    /// A task on the controller itself; it has no target object. DISCOVER, the one action no other
    /// target takes, succeeds once ProcessRequest has signed in to the controller (the connection
    /// asks the controller for its version). Other actions do nothing and return false.
    /// </summary>
    public class FilerTaskClass : BaseTaskClass
    {
        public FilerTaskClass(string filer, bool guiContextAvailable)
            : base(filer, string.Empty, guiContextAvailable)
        {
        }

        protected override bool ProcessRequestImpl(TARGET_ACTION action)
        {
            return action == TARGET_ACTION.DISCOVER;
        }
    }
}
