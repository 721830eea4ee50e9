/*
 * Defines the two shared result strings, Failed and OK.
 */
namespace GaldaLor.SystemCenter
{
    public static class VMResults
    {
        public static string _failed = "Failed";
        public static string _ok = "OK";
    }
}
