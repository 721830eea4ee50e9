// The product's error handler (ScExceptionHandler): it logs an
// error and raises it as the FaultException<ScFault> that the service contracts declare.
// Every ProcessScError throws: the callers' checks rely on it.
using System;

namespace GaldaLor.SystemCenter
{
    public static class ScExceptionHandler
    {
        public static void ProcessScError(string strError)
        {
            LogManager.Log(strError);
            ScFault.GenerateFaultException(new ScException(strError));
        }

        /// <summary>
        /// The caught exception's message stays below strError, so a reason raised further down
        /// reaches the caller.
        /// </summary>
        public static void ProcessScError(string strError, Exception ex)
        {
            LogManager.Log(strError, ex);
            ScFault.GenerateFaultException(new ScException(ex, strError));
        }

        public static void ProcessScError(string strError, ScContext context)
        {
            LogManager.LogReport(strError, context);
            ScFault.GenerateFaultException(new ScException(strError));
        }

        public static string Format(Exception ex)
        {
            if (ex == null)
                return string.Empty;
            ScException scex = ex as ScException;
            return ScException.FormatException(scex ?? new ScException(ex));
        }

        /// <summary>
        /// Format with the exception type and stack trace.
        /// </summary>
        public static string FormatEx(Exception ex)
        {
            if (ex == null)
                return string.Empty;
            return Format(ex) + ex.GetType().FullName + ": " + ex.StackTrace;
        }
    }
}
