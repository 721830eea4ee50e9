/*
 * Drives the Add Controller, Credentials Manager and Remove Controller dialogs against simulated
 * controllers and a stored management group, then checks the SCOM objects, stored credentials and
 * event log entries they leave behind. The dialogs are operated through reflection: private text
 * boxes are filled in and private click handlers are invoked directly. All UI work is queued onto
 * one background STA thread that runs the jobs one at a time and signals Done after each. While a
 * job runs, a timer on that same thread reads and closes any error dialogs so the tests can assert
 * on their text. All tests in the class share one fixture instance, so each test works on a
 * different controller address.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using GaldaLor.OM.Library.CustomExceptions;
using GaldaLor.OM.Library.SCOM;
using GaldaLor.OM.Library.UserControls.Error;
using GaldaLor.OM.Management.Controller.AddController;
using GaldaLor.OM.Management.Controller.Credentials;
using GaldaLor.OM.Management.Controller.RemoveController;
using GaldaLor.OM.Server.Utility.Credentials;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Administration;
using TestSupport;
using Xunit;

namespace GaldaLor.OM.Management.Tests
{
    /// <summary>
    /// The sample's two controllers on 127.0.5.1/2, two more (127.0.5.3/4) stored with a wrong
    /// password; management server MS1 is this machine, has 127.0.5.1 as its network device and
    /// finds SNMP devices 127.0.5.6 (a controller) and 127.0.5.7 (a switch).
    /// </summary>
    public sealed class ManagementFixture : ControllerFixture
    {
        /// <summary>
        /// Starts the four controllers first, then edits the store file the base class wrote.
        /// </summary>
        public ManagementFixture() : base("127.0.5.1", "127.0.5.2", "127.0.5.3", "127.0.5.4")
        {
            XDocument store = XDocument.Load(StorePath);
            // Setting the management server's network name to this machine's name is what makes
            // this machine the server MS1.
            store.Root.Element("managementServer").SetAttributeValue("networkName", Environment.MachineName);
            store.Root.Add(Device("127.0.5.6", "1.3.6.1.4.1.789.2.1"), Device("127.0.5.7", "1.3.6.1.4.1.9.1.1"),
                new XElement("object", new XAttribute("class", "Microsoft.SystemCenter.NetworkDevice"), new XAttribute("managedBy", Server),
                    new XElement("property", new XAttribute("name", "IPAddress"), "127.0.5.1"),
                    new XElement("property", new XAttribute("name", "Name"), "filer1")));
            store.Save(StorePath);
        }

        private static XElement Device(string ip, string sysObjectId)
        {
            return new XElement("snmpDevice", new XAttribute("ip", ip), new XAttribute("community", "public"),
                new XAttribute("sysObjectID", sysObjectId), new XAttribute("name", "device" + ip.Split('.')[3]));
        }
    }

    /// <summary>Add Controller, the credentials manager and Remove Controller driven through their own handlers.</summary>
    public class ManagementTests : IClassFixture<ManagementFixture>
    {
        private readonly ManagementFixture fx;

        public ManagementTests(ManagementFixture fx) { this.fx = fx; }

        private static ManagementGroup Connect()
        {
            return Utils.ConnectToManagementGroup(ControllerFixture.Server);
        }

        private static T Field<T>(object form, string name)
        {
            // Reads a private instance field of the form's runtime type by name. If the field is
            // renamed, GetField returns null and this line throws a NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(object form, string handler)
        {
            // The handler is called with a null sender and empty event args, so it must not depend
            // on either.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Runs a job on the tests' one UI thread (Mono's WinForms marshals background-worker
        /// results to the first UI thread); every error dialog it opens is read (message and
        /// details) and closed. Returns those texts.
        /// </summary>
        private static List<string> OnUiThread(Action job)
        {
            // This list is filled on the UI thread and read here only after Done is signalled,
            // which orders the writes before the reads.
            List<string> errors = new List<string>();
            Exception failure = null;
            Jobs.Add(() =>
            {
                // A WinForms timer ticks on the thread that created it whenever that thread pumps
                // messages, including inside a modal dialog's nested loop. That lets it close
                // dialogs that would otherwise block the job.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied with ToList first because closing a dialog changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (ErrorDialog dialog in Application.OpenForms.OfType<ErrorDialog>().ToList())
                    {
                        errors.Add(Field<Control>(dialog, "messageText").Text + "\n" + Field<Control>(dialog, "detailText").Text);
                        dialog.Close();
                    }
                };
                timer.Start();
                // The job's exception is caught here so the UI thread keeps running; it is
                // rethrown on the test thread below.
                try { job(); } catch (Exception ex) { failure = ex; }
                timer.Stop();
                // drops what a job's Application.Exit left queued
                Application.DoEvents();
            });
            // Done is signalled once per job by the UI thread's loop. Because each caller waits
            // here, no two jobs ever overlap.
            Assert.True(Done.WaitOne(TimeSpan.FromMinutes(2)), "the UI job did not end");
            // Wrapping the exception keeps the job's original failure as the inner exception.
            if (failure != null) throw new TargetInvocationException(failure);
            return errors;
        }

        /// <summary>
        /// Static fields are initialized in textual order, so Done already exists before
        /// StartUiThread starts the thread that calls Done.Set.
        /// </summary>
        private static readonly AutoResetEvent Done = new AutoResetEvent(false);
        private static readonly BlockingCollection<Action> Jobs = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> jobs = new BlockingCollection<Action>();
            // The thread consumes jobs for the life of the process. It is a background thread so
            // it never keeps the test run alive, and STA because WinForms needs that apartment.
            Thread thread = new Thread(() =>
            {
                foreach (Action job in jobs.GetConsumingEnumerable())
                {
                    job();
                    Done.Set();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return jobs;
        }

        /// <summary>Pumps messages until the form's background worker has finished and reported.</summary>
        private static void Wait(Form form, string worker)
        {
            BackgroundWorker bw = Field<BackgroundWorker>(form, worker);
            // The worker's completion is posted back to this thread, so IsBusy only clears once
            // messages are pumped. Pumping stops after at most 1500 × 20 ms = 30 s.
            for (int i = 0; i < 1500 && bw.IsBusy; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.False(bw.IsBusy);
        }

        private static List<string> Add(string address)
        {
            return OnUiThread(() =>
            {
                AddControllerDialog dialog = new AddControllerDialog();
                Field<TextBox>(dialog, "addressBox").Text = address;
                Field<TextBox>(dialog, "textBoxCommunityString").Text = "public";
                // The add runs inside the handler, and any refusal shows up as an error dialog
                // that OnUiThread collects.
                Click(dialog, "buttonAdd_Click");
            });
        }

        private static ManagementServer TheServer(ManagementGroup mg)
        {
            // Single() throws unless the group has exactly one management server.
            return mg.GetAdministration().GetAllManagementServers().Single();
        }

        private static FilerCreds StoredCredentials(string address)
        {
            // A new manager, loaded through a new connection, reads the credentials as they are
            // now saved rather than any cached copy.
            CredentialsManager manager = new CredentialsManager();
            manager.LoadCredentials(Connect());
            return manager.GetCredentialsByAddress(address);
        }

        [Fact]
        public void AddControllerAddsDeviceAndControllerOnce()
        {
            List<string> errors = null;
            // Events returns the event log entries written while the add runs, and errors receives
            // the add's dialog texts.
            List<EventLogEntry> events = fx.Events(() => errors = Add("127.0.5.6"));

            Assert.Empty(errors);
            ManagementGroup mg = Connect();
            IPAddress ip = IPAddress.Parse("127.0.5.6");
            // The new controller's name comes from the SNMP device name, "device6".
            Assert.Equal("device6", new GaldaLor.OM.Library.Generated.DataONTAP.Controller(ControllerUtils.GetSCOMController(mg, ip), mg).MC_Name);
            Assert.Equal("127.0.5.6", NetworkDeviceUtils.GetNetworkDeviceInMangementServer(ip, TheServer(mg)).IPAddress);
            // Exactly one event 1030 must be written, and its message must name the added address.
            Assert.Contains("127.0.5.6", events.Single(e => e.InstanceId == 1030).Message);

            // the same controller again
            Assert.Contains("already exists", Add("127.0.5.6").Single());
        }

        [Fact]
        public void AddControllerRefusesAnotherKindOfDevice()
        {
            // The refusal gives exactly one error, and neither a controller nor a network device
            // is created for the address.
            Assert.Contains("is not a GaldaLor controller", Add("127.0.5.7").Single());

            ManagementGroup mg = Connect();
            IPAddress ip = IPAddress.Parse("127.0.5.7");
            Assert.Throws<GaldaLorControllerNotFoundException>(() => ControllerUtils.GetSCOMController(mg, ip));
            Assert.Throws<NetworkDeviceNotFoundException>(() => NetworkDeviceUtils.GetNetworkDeviceInMangementServer(ip, TheServer(mg)));
        }

        private static void Save(CredentialsManagerDialog dialog, string address, string user, string password)
        {
            DataGridView table = Field<DataGridView>(dialog, "credentialsTable");
            table.ClearSelection();
            foreach (DataGridViewRow row in table.Rows)
            {
                // Each row is selected only if its bound controller has this address, so the apply
                // works on that one row.
                row.Selected = ((GaldaLor.OM.Management.Controller.Credentials.Controller)row.DataBoundItem).Address == address;
            }
            Field<TextBox>(dialog, "useridTextBox").Text = user;
            Field<TextBox>(dialog, "passwordTextBox").Text = password;
            Field<CheckBox>(dialog, "useHTTPsCheckBox").Checked = false;
            Click(dialog, "buttonApply_Click");
            // The save runs in the background; waiting here makes sure it has finished before the
            // next save or the close.
            Wait(dialog, "saveBackgroundWorker");
        }

        [Fact]
        public void CredentialsManagerSavesOnlyCredentialsThatLogIn()
        {
            List<string> errors = null;
            List<EventLogEntry> events = fx.Events(() => errors = OnUiThread(() =>
            {
                // Showing the dialog starts its loading worker, and the table must be filled
                // before rows can be selected.
                CredentialsManagerDialog dialog = new CredentialsManagerDialog(Connect(), "");
                dialog.Show();
                Wait(dialog, "loadingBackgroundWorker");
                Save(dialog, "127.0.5.3", "root", "secret");
                Save(dialog, "127.0.5.4", "root", "bad");
                dialog.Close();
            }));

            Assert.Equal("secret", StoredCredentials("127.0.5.3").Password);
            // "bad" fails to log in, so the fixture's stored "wrong" password is kept.
            Assert.Equal("wrong", StoredCredentials("127.0.5.4").Password);
            // The last line of the single event 1040 names only the controller that was actually
            // saved, in the form name:address.
            Assert.Equal("filer3:127.0.5.3", events.Single(e => e.InstanceId == 1040).Message.Split('\n').Last().Trim());
            string error = errors.Single();
            Assert.Contains("filer4", error);
            Assert.Contains("Enter a valid user name", error);
        }

        [Fact]
        public void CredentialsManagerChecksTheUserName()
        {
            OnUiThread(() =>
            {
                CredentialsManagerDialog dialog = new CredentialsManagerDialog(Connect(), "");
                dialog.Show();
                Wait(dialog, "loadingBackgroundWorker");
                TextBox user = Field<TextBox>(dialog, "useridTextBox");
                ErrorProvider errorProvider = Field<ErrorProvider>(dialog, "errorProvider");
                Button apply = Field<Button>(dialog, "buttonApply");
                // A colon, a double quote and a name of 33 characters are each refused; 32
                // characters are accepted, so 32 is the length limit.
                foreach (string refused in new[] { "ro:ot", "a\"b", new string('u', 33) })
                {
                    user.Text = refused;
                    Assert.False(apply.Enabled, refused);
                    Assert.NotEmpty(errorProvider.GetError(user));
                }
                user.Text = new string('u', 32);
                Assert.True(apply.Enabled);
                Assert.Empty(errorProvider.GetError(user));
                dialog.Close();
            });
        }

        [Fact]
        public void RemoveControllerRemovesControllerCredentialsAndDevice()
        {
            IPAddress ip = IPAddress.Parse("127.0.5.1");
            ManagementGroup mg = Connect();
            Assert.NotNull(ControllerUtils.GetSCOMController(mg, ip));
            Assert.Equal("root", StoredCredentials("127.0.5.1").Userid);
            Assert.NotNull(NetworkDeviceUtils.GetNetworkDeviceInMangementServer(ip, TheServer(mg)));

            // The confirm handler is called directly, without showing the dialog, and must open no
            // error dialog.
            Assert.Empty(OnUiThread(() => new ControllerRemoveDialog(ip, Connect()).confirmButton_Click(null, EventArgs.Empty)));

            // A new connection is opened so the checks below see the removal.
            mg = Connect();
            Assert.Throws<GaldaLorControllerNotFoundException>(() => ControllerUtils.GetSCOMController(mg, ip));
            // Once removed, the stored user may be either null or empty; both are accepted.
            Assert.Equal("", StoredCredentials("127.0.5.1").Userid ?? "");
            Assert.Throws<NetworkDeviceNotFoundException>(() => NetworkDeviceUtils.GetNetworkDeviceInMangementServer(ip, TheServer(mg)));
        }
    }
}
