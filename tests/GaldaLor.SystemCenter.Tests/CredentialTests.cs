/*
 * Exercises storing, listing and removing storage-system credentials through StorageSystemsManager
 * and through the cmdlets run in PowerShell 7. It also checks that
 * ScExceptionHandler.ProcessScError throws an ScFault that keeps an inner fault's message. The
 * collection keeps the tests that share the StorageSystems.xml store from running at the same
 * time.
 */
using System;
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
                // Finds this test's entry among the returned ones by system name; the stored user
                // name and password must differ from the plain text yet decrypt back to it.
                StorageSystems.StorageSystem stored = Array.Find(manager.GetStorageSystems(System).storageSystems, s => s.SystemName == System);
                Assert.NotEqual("root", stored.UserName);
                Assert.NotEqual("secret", stored.Password);
                Assert.Equal("root", StringCrypt.DecryptStringWithPassword(stored.UserName));
                Assert.Equal("secret", StringCrypt.DecryptStringWithPassword(stored.Password));
                Assert.True(manager.IsStorageSystemPresent(System));
            }
            finally
            {
                // Removal sits in finally, so a failed assertion still leaves the store without
                // the test address; afterwards the system must no longer be present.
                Assert.True(manager.RemoveStorageSystem(System));
            }
            Assert.False(manager.IsStorageSystemPresent(System));
        }

        /// <summary>
        /// The cmdlets in PowerShell 7: add, list, the whitespace rule, -WhatIf (nothing done, no
        /// error), remove, and removing an unknown system.
        /// </summary>
        [Fact]
        public void Cmdlets_InPowerShell()
        {
            // The lines run in order in one pwsh process. The second add is refused for the
            // whitespace in 'ro ot', and -WhatIf must leave the entry so Get still lists it. The
            // last remove is for a system already gone.
            string output = Pwsh.Run(
                "Add-StorageSystemCredential " + System + " root secret\n" +
                "try { Add-StorageSystemCredential " + System + " 'ro ot' secret } catch { 'refused: ' + $_ }\n" +
                "Remove-StorageSystemCredential " + System + " -WhatIf\n" +
                "Get-StorageSystemCredential\n" +
                "Remove-StorageSystemCredential " + System + "\n" +
                "try { Remove-StorageSystemCredential " + System + " } catch { 'refused: ' + $_ }\n");
            Assert.Contains("Successfully added the <" + System + "> StorageSystem.", output);
            Assert.Contains("Please enter valid User name", output);
            Assert.Contains("User:\t\t\troot", output);
            Assert.DoesNotContain("cancelled", output);
            // Apart from "root secret" pieces, the password must not appear anywhere in the
            // output, so the listing does not print it.
            Assert.DoesNotContain("secret", output.Replace("root secret", ""));
            Assert.Contains("Successfully removed the <" + System + "> StorageSystem.", output);
            Assert.Contains("StorageSystem <" + System + "> is not found in the repository", output);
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
            // Passing the first fault as inner must yield a message with both texts.
            FaultException<ScFault> outer = Assert.Throws<FaultException<ScFault>>(() => ScExceptionHandler.ProcessScError("clone failed", inner));
            Assert.Contains("clone failed", outer.Detail.Message);
            Assert.Contains("check failed: flex_clone", outer.Detail.Message);
        }
    }
}
