using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;
using GaldaLor.OM.Server.Monitoring.Tests;
using Xunit;

namespace GaldaLor.OM.Storage.Tasks.Tests
{
    public class TaskTests : IClassFixture<TasksFixture>
    {
        private readonly TasksFixture tf;
        private readonly MonitoringFixture fx;
        private readonly SCOMTaskClass task = new SCOMTaskClass();

        public TaskTests(TasksFixture tf)
        {
            this.tf = tf;
            fx = tf.Fx;
        }

        // A value of a volume or LUN record of filer1 in FilerSim's saved state.
        private string Value(string record, string name, string path)
        {
            XElement r = XDocument.Load(fx.StatePath).Root.Elements("controller").First()
                .Descendants(record).First(e => (string)(e.Element("name") ?? e.Element("path")) == name);
            return (string)r.XPathSelectElement(path);
        }

        private static string Ids(IEnumerable<EventLogEntry> events)
        {
            return string.Join(" ", events.Select(e => e.InstanceId));
        }

        // Each action run without a GUI on filer1, with its state before and after and its events.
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
            fx.WithState(s => { }, () =>
            {
                Assert.Equal(before, Value(record, name, path));
                Assert.Equal(events, Ids(fx.Events(() => task.Execute(tf.Address(1), type, name, action, false))));
                Assert.Equal(after, Value(record, name, path));
            });
        }

        // Unlicensed dedupe (filer2), an unknown volume and wrong credentials end false with the code's own event or none.
        [Fact]
        public void RefusalsEndFalse()
        {
            Assert.Equal("102", Ids(fx.Events(() => task.Execute(tf.Address(2), 2, "vol1m", 3, false), false)));
            Assert.Equal("", Ids(fx.Events(() => task.Execute(tf.Address(1), 2, "nosuch", 5, false), false)));
            fx.WithState(s => s.Root.Element("controller").SetAttributeValue("password", "other"),
                () => Assert.Equal("", Ids(fx.Events(() => task.Execute(tf.Address(1), 2, "vol2", 5, false), false))));
        }
    }
}
