/*
 * Log verbosity levels, from Error at 1 to Verbose at 4.
 */
namespace GaldaLor.SystemCenter
{
    public enum eLogLevel
    {
        Error = 1,
        Warning = 2,
        Info = 3,
        Verbose = 4
    }
}
