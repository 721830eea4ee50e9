// Test support for the server libraries' tests (link this file into a test project, with
// ../../stubs/FilerSim/sample-state.xml copied to the output and references to FilerSim and GaldaLor.OM.Library):
// FilerSim serving its sample state on the test project's own loopback addresses, an Operations
// Manager stand-in store holding those controllers (with their aggregates and volumes, as discovery
// leaves them) and their credentials saved through GaldaLor.OM.Library's CredentialsManager, and the AppWatch event
// log written to files.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FilerSim;
using GaldaLor.OM.Server.Utility.Credentials;
using Microsoft.EnterpriseManagement;

namespace TestSupport
{
    /// <summary>
    /// Subclass it with addresses of your own (test projects run side by side). The sample's
    /// controllers take the first addresses; each further address is a controller that FilerSim
    /// serves but whose stored password is wrong. Override Sample and StoreObjects to start from
    /// other controllers or store objects.
    /// </summary>
    public abstract class ControllerFixture : IDisposable
    {
        public const string Server = "MS1";
        public readonly string[] Addresses;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "controllers-" + Guid.NewGuid().ToString("N"));
        public readonly string StatePath;
        public readonly string StorePath;
        private readonly Simulator simulator;

        protected ControllerFixture(params string[] addresses)
        {
            Addresses = addresses;
            Directory.CreateDirectory(Dir);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Dir, "eventlog"));
            StorePath = Path.Combine(Dir, "store.xml");
            Environment.SetEnvironmentVariable("OPSMGR_STORE", StorePath);

            XDocument state = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample-state.xml"));
            Sample(state);
            int sampled = state.Root.Elements("controller").Count();
            for (int i = sampled; i < addresses.Length; i++)
            {
                state.Root.Add(new XElement("controller", new XAttribute("user", "root"), new XAttribute("password", "secret"),
                    new XElement("system-info", new XElement("system-name", "filer" + (i + 1)))));
            }
            List<XElement> controllers = state.Root.Elements("controller").ToList();
            for (int i = 0; i < controllers.Count; i++) controllers[i].SetAttributeValue("address", addresses[i]);
            StatePath = Path.Combine(Dir, "state.xml");
            state.Save(StatePath);
            simulator = new Simulator(StatePath);
            simulator.Start();

            new XDocument(new XElement("store", new XAttribute("name", "GaldaLor"),
                new XAttribute("managementPacks", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaldaLor.ManagementPack.xml")),
                new XElement("managementServer", new XAttribute("name", Server)),
                StoreObjects(state, controllers)))
                .Save(StorePath);
            ManagementGroup mg = GaldaLor.OM.Library.SCOM.Utils.ConnectToManagementGroup(Server);
            new CredentialsManager().SaveCredentials(mg, controllers.Select((c, i) => new { c, i }).ToDictionary(
                x => (string)x.c.Attribute("address"),
                x => new FilerCreds(SystemName(x.c), "root", x.i < sampled ? "secret" : "wrong", "", false)));
        }

        /// <summary>Changes the sample state before the addresses are given out (its controllers are stored with the right password).</summary>
        protected virtual void Sample(XDocument state)
        {
        }

        /// <summary>The store's objects: the controllers, aggregates and volumes as discovery leaves them.</summary>
        protected virtual IEnumerable<XElement> StoreObjects(XDocument state, List<XElement> controllers)
        {
            return controllers.Select(c => StoreObject("DataONTAP.Controller", "ipAddress", (string)c.Attribute("address"), "name", SystemName(c)))
                .Concat(state.Descendants("aggr-info").Select(a => StoreObject("DataONTAP.Controller.Storage.Aggregate", "uuid", (string)a.Element("uuid"), "name", (string)a.Element("name"))))
                .Concat(state.Descendants("volume-info").Select(v => StoreObject("DataONTAP.Controller.Storage.Volume", "uuid", (string)v.Element("uuid"), "name", (string)v.Element("name"))));
        }

        private static string SystemName(XElement controller)
        {
            return (string)controller.Descendants("system-name").First();
        }

        /// <summary>A store object of a class with properties given as name, value, name, value, ...</summary>
        protected static XElement StoreObject(string className, params string[] properties)
        {
            return new XElement("object", new XAttribute("class", className),
                Enumerable.Range(0, properties.Length / 2).Select(i =>
                    new XElement("property", new XAttribute("name", properties[2 * i]), properties[2 * i + 1])));
        }

        /// <summary>Runs a job and returns the AppWatch entries it wrote.</summary>
        public List<EventLogEntry> Events(Action job)
        {
            int before = EventLog.Exists("AppWatch") ? new EventLog("AppWatch").Entries.Count : 0;
            job();
            return EventLog.Exists("AppWatch") ? new EventLog("AppWatch").Entries.Cast<EventLogEntry>().Skip(before).ToList() : new List<EventLogEntry>();
        }

        /// <summary>Runs a job and puts the simulated controllers' state back as it was (FilerSim reloads the file).</summary>
        public void Restored(Action job)
        {
            string original = File.ReadAllText(StatePath);
            try { job(); }
            finally { File.WriteAllText(StatePath, original); }
        }

        /// <summary>Runs a job with the simulated controllers' state changed, then restores it.</summary>
        public void WithState(Action<XDocument> change, Action job)
        {
            Restored(() =>
            {
                XDocument state = XDocument.Load(StatePath);
                change(state);
                state.Save(StatePath);
                job();
            });
        }

        public void Dispose()
        {
            simulator.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
