/*
 * Defines three shared text file names: Running, Failed and OK.
 */
namespace GaldaLor.SystemCenter
{
    public static class ReportFileTypes
    {
        public static string _running = "Running.txt";
        public static string _failed = "Failed.txt";
        public static string _ok = "OK.txt";
    }
}
