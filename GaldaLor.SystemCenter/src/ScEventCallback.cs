// While a service operation runs for a WCF caller, the
// LogManager progress messages go to the caller's IGenericEvent callback, as the delegators hand
// them to the cmdlets. A call made in-process (no OperationContext) is left alone.
using System;
using System.ServiceModel;

namespace GaldaLor.SystemCenter
{
    internal sealed class ScEventCallback : IDisposable
    {
        private readonly IGenericEvent callback;

        public ScEventCallback()
        {
            if (OperationContext.Current == null)
                return;
            callback = OperationContext.Current.GetCallbackChannel<IGenericEvent>();
            if (callback != null)
                LogManager.eventNotify += new LogManager.NotificationEvent(LogManager_eventNotify);
        }

        private void LogManager_eventNotify(string strHost, string strId, string strMessage, ScStatus status)
        {
            callback.GenericMethod(strMessage);
        }

        public void Dispose()
        {
            if (callback != null)
                LogManager.eventNotify -= new LogManager.NotificationEvent(LogManager_eventNotify);
        }
    }
}
