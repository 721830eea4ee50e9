/*
 * Checks credential persistence and controller discovery against a management group whose state
 * lives in a temporary XML store file. The constructor writes the store and points OPSMGR_STORE at
 * it, so every connection a test makes reads and writes that file. Dispose deletes the file
 * afterwards. Tests commit Controller objects through a connector, then open a fresh connection to
 * read them back, so assertions see only persisted state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.ConnectorFramework;
using Microsoft.EnterpriseManagement.Monitoring;
using GaldaLor.OM.Library.CustomExceptions;
using GaldaLor.OM.Library.Generated.DataONTAP;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Server.Utility;
using GaldaLor.OM.Server.Utility.Credentials;
using Xunit;

namespace GaldaLor.OM.Library.Tests
{
    /// <summary>
    /// GaldaLor.OM.Library's SCOM pieces against the Operations Manager stand-in, each test on its own store file
    /// (OPSMGR_STORE is process-wide, so the tests of this class run one after another).
    /// </summary>
    public class ScomTests : IDisposable
    {
        private const string Server = "TESTHOST";
        /// <summary>
        /// The GUID gives each instance its own file, and xUnit builds a new instance for each
        /// test, so no test sees another's controllers or credentials.
        /// </summary>
        private readonly string storePath = Path.Combine(Path.GetTempPath(), "omlib-" + Guid.NewGuid().ToString("N") + ".xml");

        public ScomTests()
        {
            // The management server name must equal Server, because every test connects by that
            // name.
            File.WriteAllText(storePath, "<store name=\"Test\"><managementServer name=\"" + Server + "\" networkName=\"testhost\" /></store>");
            // This is set only after the file exists, so the first connection finds a valid store.
            Environment.SetEnvironmentVariable("OPSMGR_STORE", storePath);
        }

        public void Dispose()
        {
            File.Delete(storePath);
        }

        /// <summary>
        /// Builds an uncommitted controller keyed on its IP address. For an address ip, the name
        /// becomes "filer-" followed by ip.
        /// </summary>
        private static Controller NewController(ManagementGroup mg, string ip)
        {
            Controller controller = new Controller(mg);
            controller.SetKeyIpAddress(ip);
            controller.MC_Name = "filer-" + ip;
            return controller;
        }

        /// <summary>
        /// The list is sorted so that assertions do not depend on the order in which the store
        /// returns objects.
        /// </summary>
        private static List<string> ControllerAddresses(ManagementGroup mg)
        {
            return Controller.GetGeneratedObjects(mg).Select(c => c.MC_IpAddress).OrderBy(a => a).ToList();
        }

        [Fact]
        public void SavedCredentialsLoadOnAFreshConnection()
        {
            new CredentialsManager().SaveCredentials(Utils.ConnectToManagementGroup(Server),
                new Dictionary<string, FilerCreds> { { "127.0.0.2", new FilerCreds("filer1", "root", "s3cret", "LAB", false) } });
            // The password must not appear as plain text in the store, even though it round-trips
            // below.
            Assert.DoesNotContain("s3cret", File.ReadAllText(storePath));

            // A new manager over a new connection means the values can only come from the store.
            CredentialsManager loaded = new CredentialsManager();
            loaded.LoadCredentials(Utils.ConnectToManagementGroup(Server));
            FilerCreds creds = loaded.GetCredentialsByAddress("127.0.0.2");

            Assert.Equal("filer1", creds.FilerName);
            Assert.Equal("root", creds.Userid);
            Assert.Equal("s3cret", creds.Password);
            Assert.Equal("LAB", creds.Domain);
            Assert.False(creds.RequireHttps);
            // An address with no saved entry still yields a credentials object, but its filer name
            // and user ID are not both filled.
            Assert.False(loaded.GetCredentialsByAddress("127.0.0.3").IsFilerNameAndUserIdNotEmpty());
        }

        [Fact]
        public void CredentialsSavedToAFileLoadBackWithoutAPlainPassword()
        {
            // The file is written beside the store and deleted once loaded, because Dispose
            // removes only the store.
            string file = storePath + ".credentials.xml";
            CredentialsManager manager = new CredentialsManager();
            manager.SetFilerCredentialsByAddress("127.0.0.2", new FilerCreds("filer1", "root", "s3cret", "LAB", true));
            Assert.True(manager.SaveCredentialsToFile(file));
            Assert.DoesNotContain("s3cret", File.ReadAllText(file));

            CredentialsManager loaded = new CredentialsManager();
            Assert.True(loaded.LoadCredentialsFromFile(file));
            File.Delete(file);
            FilerCreds creds = loaded.GetCredentialsByAddress("127.0.0.2");
            Assert.Equal("root", creds.Userid);
            Assert.Equal("s3cret", creds.Password);
            Assert.True(creds.RequireHttps);
        }

        [Fact]
        public void GetSCOMControllerFindsByAddressAndThrowsForUnknown()
        {
            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            IncrementalMonitoringDiscoveryData data = new IncrementalMonitoringDiscoveryData();
            data.Add(NewController(mg, "127.0.0.2"));
            data.Add(NewController(mg, "127.0.0.3"));
            // Both controllers are committed in one incremental batch through a newly created
            // connector.
            data.Commit(SCOMUtilsClass.CreateConnector(mg));

            // A fresh connection makes the lookup read committed objects rather than the instances
            // added above.
            ManagementGroup fresh = SCOMUtilsClass.ConnectToManagementGroup(Server);
            MonitoringObject found = ControllerUtils.GetSCOMController(fresh, IPAddress.Parse("127.0.0.3"));
            Assert.Equal("127.0.0.3", new Controller(found, fresh).MC_IpAddress);
            // An address that was never committed throws the not-found exception instead of
            // returning null.
            Assert.Throws<GaldaLorControllerNotFoundException>(() => ControllerUtils.GetSCOMController(fresh, IPAddress.Parse("127.0.0.9")));
        }

        [Fact]
        public void SnapshotCommitReplacesOnlyThatConnectorsObjects()
        {
            ManagementGroup mg = SCOMUtilsClass.ConnectToManagementGroup(Server);
            IncrementalMonitoringDiscoveryData first = new IncrementalMonitoringDiscoveryData();
            first.Add(NewController(mg, "127.0.0.2"));
            first.Commit(SCOMUtilsClass.CreateConnector(mg));
            // Credentials are saved before the snapshot so the test can show they outlive the
            // controller's removal.
            new CredentialsManager().SaveCredentials(mg,
                new Dictionary<string, FilerCreds> { { "127.0.0.2", new FilerCreds("filer1", "root", "pw", "", true) } });

            SnapshotMonitoringDiscoveryData snapshot = new SnapshotMonitoringDiscoveryData();
            snapshot.Include(NewController(mg, "127.0.0.3"));
            // The snapshot holds only the second controller and is committed over a separate
            // connection.
            snapshot.Commit(SCOMUtilsClass.CreateConnector(SCOMUtilsClass.ConnectToManagementGroup(Server)));

            ManagementGroup fresh = SCOMUtilsClass.ConnectToManagementGroup(Server);
            // After the snapshot commit, the earlier controller is gone and only the included one
            // remains.
            Assert.Equal(new List<string> { "127.0.0.3" }, ControllerAddresses(fresh));
            CredentialsManager creds = new CredentialsManager();
            creds.LoadCredentials(fresh);
            // The removed controller's saved credentials can still be loaded.
            Assert.Equal("root", creds.GetCredentialsByAddress("127.0.0.2").Userid);
        }
    }
}
