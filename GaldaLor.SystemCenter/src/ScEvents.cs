/*
 * Defines the states an operation passes through and the callback contract a cmdlet implements so
 * a running operation can push progress messages and its final status back.
 */
using System.Management;
using System.Net.Sockets;
using System.Security.Principal;
using System.Management.Instrumentation;
using Microsoft.Win32;
using GaldaLor.SystemCenter.ServiceLayer;

namespace GaldaLor.SystemCenter
{
    /// <summary>
    /// Operation status enumeration
    /// </summary>
    public enum ScOperationStatus 
    {
        /// <summary>
        /// First member, so its value is 0: an ScOperation built without a status starts out
        /// reading as done.
        /// </summary>
        OperationDone,
        OperationStarted,
        OperationNotStarted,
        OperationProgress,
        OperationFailed,
        OperationAborted,
        // Success as some cmdlets name it: the same value as OperationDone.
        OperationSucceeded = OperationDone
    };
    public interface ISCOperation
    {
        void SetOperationStatus(ScOperation op);
        void CallbackMessage(ScOperation operation, string sMachineName, string sMessage, ScStatus status);
        void CallbackMessage(ScOperation operation, ScEventMessage eventMessage);
    }
}
