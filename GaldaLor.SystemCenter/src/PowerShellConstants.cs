using System.Timers;
using System.Management;

namespace GaldaLor.SystemCenter
{
    public static class PowerShellConstants
    {
        /// <summary>
        /// {0} is the directory that holds the launcher executable.
        /// </summary>
        public static string POWERSHELL = "{0}\\smjoblauncher.exe";

        // The scriptcontext variable is not available in PS 2.0. Hence using the PSConsolFile option.
        // For certain Windows OS (Windows Server 2008 R2 and others), need to surround PSConsoleFile path with double quotes.
        public static string PS_PREFIX = " -PSConsoleFile \"{0}smeshell.psc1\" -Command ";

        // use this option in case the smhost is not installed in default dir. In this case, the client installer will place this smeshell.psc1 in the right directory
        public static string FALLBACK_PS_PREFIX = " -PSConsoleFile smeshell.psc1 -Command ";
    }
}
