/*
 * Runs ZAPIUtils calls through the ONTAPI client against a Simulator that serves one controller
 * read from an XML state file. xUnit builds a new instance for each test, so every test gets its
 * own freshly written state file and its own running simulator. Dispose stops the simulator and
 * deletes the file. The tests cover login and version, volume listing, how failed replies turn
 * into errno exceptions, and whether a write call is saved back into the state file.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using GaldaLor.Ontapi;
using GaldaLor.Ontapi.Filer;
using GaldaLor.Ontapi.Filer.Volume;
using GaldaLor.OM.Library.ZAPI;
using Xunit;

namespace FilerSim.Tests
{
    /// <summary>ZAPIUtils over the ONTAPI client (GaldaLor.Ontapi) against the controller simulator on 127.0.0.9.</summary>
    public class ControllerTests : IDisposable
    {
        private const string Address = "127.0.0.9";
        /// <summary>
        /// A random name for each instance, so no two tests read or write the same state file.
        /// </summary>
        private readonly string statePath = Path.Combine(Path.GetTempPath(), "filersim-test-" + Guid.NewGuid().ToString("N") + ".xml");
        private readonly Simulator simulator;

        public ControllerTests()
        {
            // One controller whose login is root/secret, with one volume of 100 GiB total
            // (107374182400 = 100 × 1073741824 bytes) that is 90% used (96636764160 bytes).
            File.WriteAllText(statePath,
                "<filersim><controller address='" + Address + "' user='root' password='secret'>" +
                "<version>GaldaLor Release 8.1.2 7-Mode: Thu May 10 12:00:00 PDT 2026</version>" +
                "<volumes><volume-info><name>vol1</name><uuid>u1</uuid><state>online</state>" +
                "<size-total>107374182400</size-total><size-used>96636764160</size-used><percentage-used>90</percentage-used>" +
                "<is-inconsistent>false</is-inconsistent></volume-info></volumes>" +
                "</controller></filersim>");
            // The state file has to exist before the simulator is built, since the simulator is
            // given its path.
            simulator = new Simulator(statePath);
            simulator.Start();
        }

        public void Dispose()
        {
            simulator.Dispose();
            File.Delete(statePath);
        }

        private static NaFiler Filer()
        {
            // The domain-prefixed user name must still log in as the state's root user, because
            // every test relies on this connection.
            return ZAPIUtils.GetFilerConnection(Address, "DOMAIN\\root", "secret", false);
        }

        [Fact]
        public void GetFilerConnectionChecksTheCredentials()
        {
            // The full version string is reduced to just its release number, "8.1.2".
            Assert.Equal("8.1.2", ZAPIUtils.PrettyOntapVersion(ZAPIUtils.GetSystemVersion(Filer())));
            // With a wrong password the connection fails with an auth exception rather than
            // returning a filer.
            Assert.Throws<NaAuthException>(() => ZAPIUtils.GetFilerConnection(Address, "root", "wrong", false));
        }

        [Fact]
        public void VolumeListReturnsTheStateRecords()
        {
            VolumeInfo volume = Assert.Single(ZAPIUtils.GetVolumeList(Filer()));
            Assert.Equal("vol1", volume.Name);
            Assert.Equal(107374182400m, volume.SizeTotal);
            Assert.Equal(90, volume.PercentageUsed);
            Assert.False(volume.IsInconsistent.Value);
            Assert.Null(volume.IsUnrecoverable);
        }

        [Fact]
        public void FailedReplyBecomesTheErrnoException()
        {
            NaFiler filer = Filer();
            // An error reply becomes either a dedicated ErrnoException subclass or a plain
            // ErrnoException carrying the matching errno.
            Assert.Throws<ErrnoException.EVDISK_ERROR_NO_SUCH_VDISK>(() => ZAPIUtils.GetMappedIgroupList(filer, "/vol/vol1/none"));
            Assert.Equal(ErrnoException.GetErrno("EVOLUMEDOESNOTEXIST"), Assert.Throws<ErrnoException>(() => ZAPIUtils.GetVolumeOptions(filer, "none")).Errno);
            // Listing a volume or LUN the controller doesn't have gives none: the tasks check the count.
            Assert.Empty(ZAPIUtils.GetVolumeList(filer, "none"));
            Assert.Empty(ZAPIUtils.GetLUNList(filer, "/vol/vol1/none"));
        }

        [Fact]
        public void WriteCallIsSavedToTheStateFile()
        {
            // "+1g" adds 1073741824 bytes, giving 108447924224 bytes, which is reported in
            // kilobytes as 108447924224 / 1024 = 105906176k.
            Assert.Equal("105906176k", ZAPIUtils.SetVolumeSize(Filer(), "vol1", "+1g").VolumeSize);
            XElement volume = XDocument.Load(statePath).Root.Element("controller").Element("volumes").Element("volume-info");
            Assert.Equal("108447924224", (string)volume.Element("size-total"));
            // The percentage is worked out again from the new total: 96636764160 / 108447924224 ≈
            // 0.891, so 89.
            Assert.Equal("89", (string)volume.Element("percentage-used"));
        }
    }
}
