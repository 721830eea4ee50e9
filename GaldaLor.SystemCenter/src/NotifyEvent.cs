/*
 * Callback that receives an ScStatusInfo; IScActivity.eventError uses this type.
 */
namespace GaldaLor.SystemCenter
{
    public delegate void NotifyEvent(ScStatusInfo status);
}
