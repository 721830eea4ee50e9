/*
 * Drives New-Storage and Remove-Storage through pwsh against a FilerSim instance whose state file
 * is written fresh for each test. The test then reads that file back to see what the cmdlets
 * changed on the simulated controllers. Run wraps every script with credential adds for both
 * controllers before it and removals after it, and Dispose stops the simulator and deletes its
 * state file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FilerSim;
using Xunit;

namespace GaldaLor.SystemCenter.Tests
{
    /// <summary>
    /// New-Storage and Remove-Storage in PowerShell 7 against the controller simulator: 127.0.0.40
    /// runs 8.1.2 with 10 GB free in vol1, 127.0.0.41 runs 7.2.5.
    /// </summary>
    [Collection("StorageSystems.xml")]
    public class ProvisioningTests : IDisposable
    {
        private const string Iqn = "iqn.1991-05.com.example:host1";
        /// <summary>
        /// A new GUID per test instance keeps simultaneous simulators from sharing a state file.
        /// </summary>
        private readonly string statePath = Path.Combine(Path.GetTempPath(), "sc-filersim-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly Simulator simulator;

        public ProvisioningTests()
        {
            // vol1 holds 107374182400 bytes in total with 96636764160 used, leaving 10737418240,
            // that is 10 GiB, available on both controllers.
            string volume = "<volumes><volume-info><name>vol1</name><state>online</state><size-total>107374182400</size-total>" +
                "<size-used>96636764160</size-used><size-available>10737418240</size-available></volume-info></volumes>";
            File.WriteAllText(statePath, "<filersim>" +
                "<controller address='127.0.0.40' user='root' password='secret'><version>GaldaLor Release 8.1.2 7-Mode: Thu May 10 2026</version>" + volume + "</controller>" +
                "<controller address='127.0.0.41' user='root' password='secret'><version>GaldaLor Release 7.2.5: Thu May 10 2026</version>" + volume + "</controller>" +
                "</filersim>");
            simulator = new Simulator(statePath);
            simulator.Start();
        }

        public void Dispose()
        {
            simulator.Dispose();
            File.Delete(statePath);
        }

        private static string Run(string commands)
        {
            return Pwsh.Run("Add-StorageSystemCredential 127.0.0.40 root secret | Out-Null\n" +
                "Add-StorageSystemCredential 127.0.0.41 root secret | Out-Null\n" + commands +
                "Remove-StorageSystemCredential 127.0.0.40 | Out-Null\nRemove-StorageSystemCredential 127.0.0.41 | Out-Null\n");
        }

        /// <summary>
        /// Reloads the file on every call to see what the simulator last saved; the first
        /// controller is 127.0.0.40.
        /// </summary>
        private XElement Controller()
        {
            return XDocument.Load(statePath).Root.Elements("controller").First();
        }

        [Fact]
        public void NewStorage_RefusesBadPathSizeInitiatorsAndVersion()
        {
            string output = Run(
                "try { New-Storage -StoragePath vol1 -Size 1GB -InitiatorName " + Iqn + " } catch { 'refused: ' + $_ }\n" +
                "try { New-Storage -StoragePath 127.0.0.40:/vol/vol1/lun1 -Size 11GB -InitiatorName " + Iqn + " } catch { 'refused: ' + $_ }\n" +
                "try { New-Storage -StoragePath 127.0.0.40:/vol/vol1/lun1 -Size 1GB -InitiatorName " + Iqn + ",50:0a:09:81:86:f7:c1:2e } catch { 'refused: ' + $_ }\n" +
                "try { New-Storage -StoragePath 127.0.0.41:/vol/vol1/lun1 -Size 1GB -InitiatorName " + Iqn + " } catch { 'refused: ' + $_ }\n");
            Assert.Contains("refused: Invalid parameter - Invalid storage path", output);
            Assert.Contains("refused: Invalid parameter - Invalid storage size - no enough space in the containing volume.", output);
            Assert.Contains("refused: Invalid parameter - Cannot specify both iSCSI and FCP initiators.", output);
            Assert.Contains("must be 7.3.1 or later", output);
            // No luns element means none of the four attempts created anything.
            Assert.Null(Controller().Element("luns"));
        }

        /// <summary>
        /// The storage side is done before the host side, which needs Windows (diskpart).
        /// </summary>
        [Fact]
        public void NewStorage_CreatesMapsAndRemoveStorage_Destroys()
        {
            // The catch swallows the host-side failure; the LUN is checked on the controller
            // instead.
            Run("try { New-Storage -StoragePath 127.0.0.40:/vol/vol1/lun9 -Size 2GB -InitiatorName " + Iqn + " } catch { $_ }\n");
            XElement lun = Controller().Element("luns").Element("lun-info");
            Assert.Equal("/vol/vol1/lun9", (string)lun.Element("path"));
            Assert.Equal("hyper_v", (string)lun.Element("multiprotocol-type"));
            // The initiator group is named from the prefix viaRPC. and the initiator name, and
            // holds that one initiator.
            Assert.Equal("viaRPC." + Iqn, (string)lun.Element("initiator-groups").Element("initiator-group-info").Element("initiator-group-name"));
            Assert.Equal(Iqn, (string)Controller().Element("igroups").Descendants("initiator-name").Single());

            // Given the path alone, Remove-Storage looks the disk up on the host (Windows): that fails, and the LUN stays.
            Run("try { Remove-Storage -StoragePath 127.0.0.40:/vol/vol1/lun9 -Force } catch { $_ }\nStart-Sleep -Seconds 5\n");
            Assert.Single(Controller().Element("luns").Elements());

            // Given the mount point too, nothing is looked up: the LUN is unmapped and destroyed on a worker thread.
            Run("try { Remove-Storage -StoragePath 127.0.0.40:/vol/vol1/lun9 -Mountpoint t: -Force } catch { $_ }\nStart-Sleep -Seconds 5\n");
            Assert.Empty(Controller().Element("luns").Elements());
        }
    }
}
