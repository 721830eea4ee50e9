using System;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using GaldaLor.Ontapi;
using GaldaLor.Utilities;
using Xunit;

namespace GaldaLor.SystemCenter.Tests
{
    [CollectionDefinition("StorageSystems.xml", DisableParallelization = true)]
    public class StorageSystemsCollectionDefinition { }

    /// <summary>
    /// The storage-system credential jobs as the cmdlets run them: through StorageSystemsManager
    /// here (Mono), and through the cmdlets themselves in PowerShell 7.
    /// </summary>
    [Collection("StorageSystems.xml")]
    public class CredentialTests
    {
        private const string System = "127.0.0.250";

        [Fact]
        public void AddListRemove_StoresCredentialsEncrypted()
        {
            StorageSystemsManager manager = new StorageSystemsManager();
            Assert.True(manager.AddStorageSystem(System, "root", "secret", ServerProtocol.HTTP));
            try
            {
                StorageSystems.StorageSystem stored = Array.Find(manager.GetStorageSystems(System).storageSystems, s => s.SystemName == System);
                Assert.NotEqual("root", stored.UserName);
                Assert.NotEqual("secret", stored.Password);
                Assert.Equal("root", StringCrypt.DecryptStringWithPassword(stored.UserName));
                Assert.Equal("secret", StringCrypt.DecryptStringWithPassword(stored.Password));
                Assert.True(manager.IsStorageSystemPresent(System));
            }
            finally
            {
                Assert.True(manager.RemoveStorageSystem(System));
            }
            Assert.False(manager.IsStorageSystemPresent(System));
        }

        /// <summary>
        /// The cmdlets in PowerShell 7 (PWSH, else .tools/pwsh of the work tree): add, list, the
        /// whitespace rule, remove, and removing an unknown system.
        /// </summary>
        [Fact]
        public void Cmdlets_InPowerShell()
        {
            string module = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldaLor.SystemCenter.dll");
            string output = RunPwsh(
                "Import-Module '" + module + "'\n" +
                "Add-StorageSystemCredential " + System + " root secret\n" +
                "try { Add-StorageSystemCredential " + System + " 'ro ot' secret } catch { 'refused: ' + $_ }\n" +
                "Get-StorageSystemCredential\n" +
                "Remove-StorageSystemCredential " + System + "\n" +
                "try { Remove-StorageSystemCredential " + System + " } catch { 'refused: ' + $_ }\n");
            Assert.Contains("Successfully added the <" + System + "> StorageSystem.", output);
            Assert.Contains("Please enter valid User name", output);
            Assert.Contains("User:\t\t\troot", output);
            Assert.DoesNotContain("secret", output.Replace("root secret", ""));
            Assert.Contains("Successfully removed the <" + System + "> StorageSystem.", output);
            Assert.Contains("StorageSystem <" + System + "> is not found in the repository", output);
        }

        private static string RunPwsh(string script)
        {
            string pwsh = Environment.GetEnvironmentVariable("PWSH");
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); pwsh == null && dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, ".tools/pwsh")))
                    pwsh = Path.Combine(dir.FullName, ".tools/pwsh");
            }
            Assert.True(pwsh != null, "PowerShell 7.6.10 not found: dotnet tool install --tool-path .tools PowerShell --version 7.6.10");
            string scriptFile = Path.GetTempFileName() + ".ps1";
            File.WriteAllText(scriptFile, script);
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(pwsh, "-NoProfile -NonInteractive -File \"" + scriptFile + "\"");
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                info.EnvironmentVariables["NO_COLOR"] = "1";
                using (Process process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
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

    public class ScExceptionHandlerTests
    {
        [Fact]
        public void ProcessScError_AlwaysThrows_KeepingTheInnerReason()
        {
            Assert.Throws<FaultException<ScFault>>(() => ScExceptionHandler.ProcessScError("a"));
            Assert.Throws<FaultException<ScFault>>(() => ScExceptionHandler.ProcessScError("b", new ScContext()));
            FaultException<ScFault> inner = Assert.Throws<FaultException<ScFault>>(() => ScExceptionHandler.ProcessScError("check failed: flex_clone"));
            FaultException<ScFault> outer = Assert.Throws<FaultException<ScFault>>(() => ScExceptionHandler.ProcessScError("clone failed", inner));
            Assert.Contains("clone failed", outer.Detail.Message);
            Assert.Contains("check failed: flex_clone", outer.Detail.Message);
        }
    }
}
