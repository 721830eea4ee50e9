/*
 * Writes the script to a temporary .ps1 headed by Import-Module of the built
 * GaldaLor.SystemCenter.dll. It runs the script with the pwsh named by the PWSH variable or found
 * by walking up from the test output folder. It returns standard output followed by standard
 * error.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GaldaLor.SystemCenter.Tests
{
    /// <summary>
    /// Runs a script with the built module imported in PowerShell 7 (PWSH, else .tools/pwsh of
    /// the work tree) and returns what it printed.
    /// </summary>
    public static class Pwsh
    {
        public static string Run(string script)
        {
            string pwsh = Environment.GetEnvironmentVariable("PWSH");
            // The loop stops at the first ancestor holding .tools/pwsh, or at once if PWSH is set.
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); pwsh == null && dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, ".tools/pwsh")))
                    pwsh = Path.Combine(dir.FullName, ".tools/pwsh");
            }
            Assert.True(pwsh != null, "PowerShell 7.6.10 not found: dotnet tool install --tool-path .tools PowerShell --version 7.6.10");
            string scriptFile = Path.GetTempFileName() + ".ps1";
            File.WriteAllText(scriptFile, "Import-Module '" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldaLor.SystemCenter.dll") + "'\n" + script);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(pwsh, "-NoProfile -NonInteractive -File \"" + scriptFile + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                // NO_COLOR keeps colour escape codes out of the text the tests search.
                info.EnvironmentVariables["NO_COLOR"] = "1";
                using (Process process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                    // Output is read to the end first; the wait then allows up to 120000 ms, two
                    // minutes.
                    Assert.True(process.WaitForExit(120000), "pwsh did not finish");
                    return output;
                }
            }
            finally
            {
                File.Delete(scriptFile);
            }
        }
    }
}
