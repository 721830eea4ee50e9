/*
 * Serializable status codes: success and error, execution and cancel progress, initialization, and
 * information levels.
 */
namespace GaldaLor.SystemCenter
{
    using System;
    using System.Runtime.Serialization;

    [Serializable()]
    [DataContract]
    public enum ScStatus
    {
        /// <summary>
        /// Only eSuccess has an explicit value and the rest count up from it, so eError is 1, eIdle
        /// is 3 and eDebugInformation is 16.
        /// </summary>
        [EnumMember]
        eSuccess = 0,
        [EnumMember]
        eError,
        [EnumMember]
        eWarning,
        [EnumMember]
        eIdle,
        [EnumMember]
        eExecutionOn,
        [EnumMember]
        eExecutionOnWithErr,
        [EnumMember]
        eExecutionDone,
        [EnumMember]
        eExecutionDoneWithErr,
        [EnumMember]
        eExecutionError,
        [EnumMember]
        eCancelOn,
        [EnumMember]
        eCancelErr,
        [EnumMember]
        eCancelled,
        [EnumMember]
        eNotInitialized,
        [EnumMember]
        eInitialized,
        [EnumMember]
        eUnknown,
        [EnumMember]
        eInformation,
        [EnumMember]
        eDebugInformation,
        // Names the callers use for the values above; no EnumMember, so the data contract keeps
        // one name per value.
        Success = eSuccess,
        SUCCESS = eSuccess,
        ScStatusSuccess = eSuccess,
        ScStatusFailed = eError,
        /// <summary>
        /// Each alias shares its target's number, so Pending == eIdle (3); ToString on a shared
        /// value may return any of the names that share it.
        /// </summary>
        Pending = eIdle,
        Running = eExecutionOn,
        Debug = eDebugInformation,
        DEBUG = eDebugInformation,
    }
}
