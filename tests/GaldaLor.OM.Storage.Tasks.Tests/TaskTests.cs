using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using Xunit;

namespace GaldaLor.OM.Storage.Tasks.Tests
{
    public class TaskTests : IClassFixture<TasksFixture>
    {
        private readonly TasksFixture fx;
        private readonly SCOMTaskClass task = new SCOMTaskClass();

        public TaskTests(TasksFixture fx)
        {
            this.fx = fx;
        }

        // Runs a task and returns the ids of the events it wrote.
        private string Events(Func<bool> run, bool expected = true)
        {
            return string.Join(" ", fx.Events(() => Assert.Equal(expected, run())).Select(e => e.InstanceId));
        }

        // A value of a volume or LUN record of filer1 in FilerSim's saved state.
        private string Value(string record, string name, string path)
        {
            XElement r = XDocument.Load(fx.StatePath).Root.Elements("controller").First()
                .Descendants(record).First(e => (string)(e.Element("name") ?? e.Element("path")) == name);
            return (string)r.XPathSelectElement(path);
        }

        // Each action run without a GUI on filer1, with its state before and after and its events. Rightsize
        // grows vol3 (95 % of 20 GiB used) to 85 % used and leaves vol1, a SnapMirror source, as it is.
        [Theory]
        [InlineData(2, 2, "volume-info", "vol1", "autosize/is-enabled", "false", "true", "")]
        [InlineData(2, 3, "volume-info", "vol3", "sis/sis-info/state", "disabled", "enabled", "104")]
        [InlineData(2, 4, "volume-info", "vol3", "size-total", "21474836480", "24001288192", "")]
        [InlineData(2, 4, "volume-info", "vol1", "size-total", "107374182400", "107374182400", "")]
        [InlineData(2, 5, "volume-info", "vol2", "state", "offline", "online", "110")]
        [InlineData(2, 6, "volume-info", "vol1", "options/volume-option-info[name='try_first']/value", "volume_grow", "snap_delete", "")]
        [InlineData(3, 5, "lun-info", "/vol/vol1/lun1", "online", "false", "true", "108")]
        [InlineData(3, 7, "lun-info", "/vol/vol1/q1/lun0", "is-space-reservation-enabled", "true", "false", "")]
        public void ActionChangesTheController(int type, int action, string record, string name, string path, string before, string after, string events)
        {
            fx.Restored(() =>
            {
                Assert.Equal(before, Value(record, name, path));
                Assert.Equal(events, Events(() => task.Execute("127.0.4.1", type, name, action, false)));
                Assert.Equal(after, Value(record, name, path));
            });
        }

        // Unlicensed dedupe (filer2), an unknown volume and wrong stored credentials (the third controller) end false with the code's own event or none.
        [Fact]
        public void RefusalsEndFalse()
        {
            Assert.Equal("102", Events(() => task.Execute("127.0.4.2", 2, "vol1m", 3, false), false));
            Assert.Equal("103", Events(() => task.Execute("127.0.4.1", 2, "nosuch", 5, false), false));
            Assert.Equal("", Events(() => task.Execute("127.0.4.3", 2, "vol0", 5, false), false));
        }

        // A PRO tip runs its code's action on each "Storage: address,name,object" entry, without a GUI.
        [Fact]
        public void ProTipRunsItsActionOnTheStorageLine()
        {
            string storage = "Storage: 127.0.4.1,filer1,vol2";
            fx.Restored(() =>
            {
                Assert.Equal("110", Events(() => task.ImplementProTip("tip1", "339", "Volume offline.\r\n" + storage + "\r\nVM name: vm2")));
                Assert.Equal("online", Value("volume-info", "vol2", "state"));
            });
            // No Storage line, an entry without three fields, an unknown or non-numeric code: nothing is run.
            Assert.Equal("", Events(() => task.ImplementProTip("tip1", "339", "Volume offline.\r\nVM name: vm2"), false));
            Assert.Equal("", Events(() => task.ImplementProTip("tip1", "339", "Storage: 127.0.4.1,vol2"), false));
            Assert.Equal("", Events(() => task.ImplementProTip("tip1", "300", storage), false));
            Assert.Equal("", Events(() => task.ImplementProTip("tip1", "x", storage), false));
        }

        // The replication tip as the monitoring library writes it: only the Warning/Critical relationship is recovered, on its destination.
        [Fact]
        public void SnapMirrorTipRecoversUnhealthyRelationships()
        {
            string tip = "VM replication: 2 relationships.\r\nSource\tDestination\tState\tLag time:\tSeverity:\r\n\r\n"
                + "filer1:/vol/vol1/q1\tfiler2:/vol/vol1m/q1\tInitializing\t0\tWarning\r\n"
                + "filer1:vol1\tfiler2:vol1m\tUpdating\t111:06:40\tOK\r\n\r\nVM name: vm1";
            fx.Restored(() =>
            {
                Assert.True(task.ImplementProTip("tip2", "619", tip));
                XElement filer2 = XDocument.Load(fx.StatePath).Root.Elements("controller").ElementAt(1);
                Func<string, XElement> mirror = d => filer2.Descendants("snapmirror-status-info").Single(m => (string)m.Element("destination-location") == d);
                Assert.Equal("snapmirrored", (string)mirror("filer2:/vol/vol1m/q1").Element("state"));
                Assert.Equal("400000", (string)mirror("filer2:vol1m").Element("lag-time"));
            });
            Assert.False(task.ImplementProTip("tip2", "619", "no relationships"));
        }

        // Answers the dialogs the task opens, in order; each answer sees the form and names its result.
        private static List<string> Answer(Func<bool> run, params Func<Form, DialogResult>[] answers)
        {
            var shown = new List<string>();
            var queue = new Queue<Func<Form, DialogResult>>(answers);
            // Mono keeps a dialog's last result when it is shown again: a form is answered once per showing.
            var answered = new HashSet<Form>();
            EventHandler idle = (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !answered.Contains(f)).ToList())
                {
                    shown.Add(form.GetType().Name);
                    answered.Add(form);
                    form.VisibleChanged += (s, v) => { if (!form.Visible) answered.Remove(form); };
                    form.DialogResult = queue.Count > 0 ? queue.Dequeue()(form) : DialogResult.Abort;
                }
            };
            Application.Idle += idle;
            try { shown.Add(run().ToString()); }
            finally { Application.Idle -= idle; }
            return shown;
        }

        private static T Field<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // An empty login dialog falls back to the credentials stored for the controller.
        private static DialogResult StoredLogin(Form login) { return DialogResult.OK; }

        // With a GUI the autosize dialog opens with the volume's values; OK applies, Cancel changes nothing.
        [Fact]
        public void AutosizeDialogShowsAndAppliesTheSettings()
        {
            fx.Restored(() =>
            {
                Func<Form, DialogResult> cancel = d => DialogResult.Cancel;
                Assert.Equal("ControllerLoginDialog VolumeAutosizeSettingsDialog True",
                    string.Join(" ", Answer(() => task.Execute("127.0.4.1", 2, "vol1", 2, true), StoredLogin, cancel)));
                Assert.Equal("false 120g", Value("volume-info", "vol1", "autosize/is-enabled") + " " + Value("volume-info", "vol1", "autosize/maximum-size"));
                Answer(() => task.Execute("127.0.4.1", 2, "vol1", 2, true), StoredLogin, d =>
                {
                    Assert.Equal("False 120 5", Field<CheckBox>(d, "enableCheckBox").Checked + " " + Field<TextBox>(d, "maxSizeTextBox").Text + " " + Field<TextBox>(d, "incrementTextBox").Text);
                    Field<CheckBox>(d, "enableCheckBox").Checked = true;
                    Field<TextBox>(d, "maxSizeTextBox").Text = "150";
                    return DialogResult.OK;
                });
                Assert.Equal("true 150g 5g", Value("volume-info", "vol1", "autosize/is-enabled") + " " + Value("volume-info", "vol1", "autosize/maximum-size")
                    + " " + Value("volume-info", "vol1", "autosize/increment-size"));
            });
        }

        [Fact]
        public void DedupeDialogShowsAndAppliesTheSetting()
        {
            fx.Restored(() =>
            {
                Answer(() => task.Execute("127.0.4.1", 2, "vol3", 3, true), StoredLogin, d =>
                {
                    Assert.False(Field<CheckBox>(d, "enableCheckBox").Checked);
                    Field<CheckBox>(d, "enableCheckBox").Checked = true;
                    return DialogResult.OK;
                });
                Assert.Equal("enabled", Value("volume-info", "vol3", "sis/sis-info/state"));
            });
        }

        // Without stored credentials the login dialog comes back until the user cancels.
        [Fact]
        public void LoginDialogReturnsWithoutStoredCredentials()
        {
            Assert.Equal("ControllerLoginDialog ControllerLoginDialog False",
                string.Join(" ", Answer(() => task.Execute("127.0.4.9", 2, "vol1", 5, true), StoredLogin, d => DialogResult.Cancel)));
        }
    }
}
