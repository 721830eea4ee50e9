/*
 * Event severities and audit outcomes, numbered 0 to 4 from Error.
 */
namespace GaldaLor.SystemCenter
{
    public enum ScEventType
    {
        Error = 0,
        Warning = 1,
        Information = 2,
        SuccessAudit = 3,
        FailureAudit = 4
    }
}
