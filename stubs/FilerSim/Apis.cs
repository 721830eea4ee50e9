// Stand-in for the storage controllers: the controller APIs the project calls, answered from and
// applied to the state of one <controller> (see Program.cs). Record elements in the state use the
// wire names of GaldaLor.Ontapi's record types and are copied into the replies as they are.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace FilerSim
{
    /// <summary>
    /// Answers controller API calls from an XML state document, not from a storage controller. Each
    /// handler receives a Call holding the request element and that controller's element. It reads
    /// arguments, looks up records by key, copies them into the reply without their state-only
    /// children, and edits the state in place. Edits made through Call.Set mark Changed, and the
    /// SnapMirror handlers also update the copy of a relationship held on the other controller.
    /// Failures are raised as SimFault with an errno string.
    /// </summary>
    public delegate void Api(Call call, XElement results);

    /// <summary>One request against one controller.</summary>
    public class Call
    {
        public readonly Simulator Sim;
        public readonly XElement Ctrl;
        public readonly XElement Req;
        public bool Changed;

        public Call(Simulator sim, XElement ctrl, XElement req) { Sim = sim; Ctrl = ctrl; Req = req; }

        public string Arg(string name)
        {
            XElement e = Req.Element(name);
            return e == null || (string)e.Attribute(Simulator.Xsi + "nil") == "true" ? null : e.Value;
        }

        public string Need(string name)
        {
            string value = Arg(name);
            if (string.IsNullOrEmpty(value)) throw new SimFault("EINVALIDINPUT", name + " is required");
            return value;
        }

        /// <summary>The records of a state list (empty when the list is absent).</summary>
        public IEnumerable<XElement> Records(string list)
        {
            return Ctrl.Elements(list).Elements();
        }

        public XElement Named(string list, string key, string value, string errno, string what)
        {
            XElement record = Records(list).FirstOrDefault(r => (string)r.Element(key) == value);
            if (record == null) throw new SimFault(errno, what + " " + value + " does not exist");
            return record;
        }

        public XElement Volume(string name)
        {
            if (name != null && name.StartsWith("/vol/")) name = name.Substring(5).Split('/')[0];
            return Named("volumes", "name", name, "EVOLUMEDOESNOTEXIST", "Volume");
        }

        public XElement OnlineVolume(string name)
        {
            XElement volume = Volume(name);
            if ((string)volume.Element("state") != "online") throw new SimFault("EVOLUMEOFFLINE", "Volume " + name + " is offline");
            return volume;
        }

        public XElement Lun(string path)
        {
            return Named("luns", "path", path, "EVDISK_ERROR_NO_SUCH_VDISK", "LUN");
        }

        public void Set(XElement record, string name, object value)
        {
            record.SetElementValue(name, value);
            Changed = true;
        }
    }

    public partial class Simulator
    {
        public static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>Child elements that are kept in the state but are no part of a record on the wire.</summary>
        private static readonly string[] StateOnly = { "options", "autosize", "attributes", "initiator-groups" };

        /// <summary>Copies records (without their state-only parts) into a wrapper element.</summary>
        private static XElement Copy(string wrapper, IEnumerable<XElement> records)
        {
            var list = new XElement(wrapper);
            foreach (XElement record in records)
            {
                var copy = new XElement(record);
                copy.Elements().Where(e => StateOnly.Contains(e.Name.LocalName)).Remove();
                list.Add(copy);
            }
            return list;
        }

        private static void Children(XElement results, XElement source)
        {
            if (source != null) results.Add(source.Elements().Select(e => new XElement(e)));
        }

        /// <summary>The child element, made when absent.</summary>
        private static XElement Child(XElement parent, string name)
        {
            XElement child = parent.Element(name);
            if (child == null) parent.Add(child = new XElement(name));
            return child;
        }

        private static bool IsTrue(string value) { return string.Equals(value, "true", StringComparison.OrdinalIgnoreCase); }

        /// <summary>Finds a SnapMirror relationship by destination on this controller.</summary>
        private static XElement Relationship(Call c)
        {
            return c.Named("snapmirror", "destination-location", c.Need("destination-location"), "EINVALIDINPUT", "SnapMirror destination");
        }

        private static long Bytes(string size)
        {
            string digits = new string(size.TakeWhile(char.IsDigit).ToArray());
            long value = long.Parse(digits, CultureInfo.InvariantCulture);
            switch (char.ToLowerInvariant(size[size.Length - 1]))
            {
                case 'k': return value * 1024L;
                case 'm': return value * 1024L * 1024;
                case 'g': return value * 1024L * 1024 * 1024;
                case 't': return value * 1024L * 1024 * 1024 * 1024;
                default: return value;
            }
        }

        private static readonly Dictionary<string, Api> Apis = new Dictionary<string, Api>
        {
            // --- system ---
            ["system-get-version"] = (c, r) => r.Add(new XElement("version", (string)c.Ctrl.Element("version"))),
            ["system-get-info"] = (c, r) => r.Add(new XElement(c.Ctrl.Element("system-info"))),
            ["system-get-vendor-info"] = (c, r) => Children(r, c.Ctrl.Element("vendor-info")),
            ["system-get-ontapi-version"] = (c, r) => Children(r, c.Ctrl.Element("ontapi-version")),
            ["system-get-global-status"] = (c, r) => Children(r, c.Ctrl.Element("global-status")),
            ["license-list-info"] = (c, r) => r.Add(Copy("licenses", c.Records("licenses"))),
            ["system-cli"] = (c, r) =>
            {
                XElement args = c.Req.Element("args");
                string[] words = args == null ? new string[0] : args.Elements().Select(e => e.Value).ToArray();
                if (words.Length >= 2 && words[0] == "clone" && words[1] == "start")
                {
                    CloneStartCli(c, r, words);
                    return;
                }
                string command = string.Join(" ", words);
                XElement cli = c.Ctrl.Elements("cli").FirstOrDefault(e => (string)e.Attribute("command") == command);
                if (cli == null && command == "cf status")
                {
                    XElement cf = c.Ctrl.Element("cf-status");
                    cli = new XElement("cli", "Cluster " + ((string)cf?.Element("state") ?? "disabled").ToLowerInvariant() + " to " + (string)cf?.Element("partner") + ".\n");
                }
                r.Add(new XElement("cli-output", cli == null ? command + ": command not found\n" : cli.Value));
                r.Add(new XElement("cli-result-value", cli == null ? 0 : (int?)cli.Attribute("result-value") ?? 1));
            },
            ["ems-autosupport-log"] = (c, r) =>
            {
                XElement log = Child(c.Ctrl, "ems-log");
                var entry = new XElement(c.Req);
                entry.Name = "ems-message";
                entry.Attributes().Remove();
                log.Add(entry);
                c.Changed = true;
            },

            // --- cluster failover ---
            ["cf-status"] = (c, r) =>
            {
                Children(r, c.Ctrl.Element("cf-status"));
                // A partner marked down no longer answers on the interconnect.
                if (PartnerDown(c) && (string)r.Element("state") == "CONNECTED")
                {
                    r.SetElementValue("is-interconnect-up", "false");
                    r.SetElementValue("state", "ERROR");
                }
            },
            ["cf-takeover"] = (c, r) =>
            {
                XElement cf = c.Ctrl.Element("cf-status");
                if (cf == null || !IsTrue((string)cf.Element("is-enabled")))
                    throw new SimFault("EINVALIDINPUT", "Cluster failover is not enabled");
                XElement partner = c.Sim.Controller((string)cf.Element("partner"));
                bool partnerUp = partner != null && (string)partner.Attribute("up") != "false";
                if (partnerUp && !IsTrue(c.Arg("force")))
                    throw new SimFault("EINVALIDINPUT", "Partner is up; takeover needs force");
                // The survivor serves its partner; the partner reads as down.
                c.Set(cf, "state", "TAKEN OVER");
                c.Set(cf, "is-interconnect-up", false);
                if (partner != null)
                {
                    partner.SetAttributeValue("up", "false");
                    c.Ctrl.SetAttributeValue("serves", (string)partner.Attribute("address"));
                }
            },

            // --- aggregates ---
            ["aggr-list-info"] = (c, r) =>
            {
                string name = c.Arg("aggregate");
                r.Add(Copy("aggregates", name == null ? c.Records("aggregates")
                    : new[] { c.Named("aggregates", "name", name, "EAGGRDOESNOTEXIST", "Aggregate") }));
                // The second plex of a mirrored aggregate lies at the partner's site: with the partner down it is degraded.
                if (PartnerDown(c))
                    foreach (XElement mirror in r.Descendants("mirror-status").Where(m => m.Value == "mirrored")) mirror.Value = "mirror degraded";
            },
            ["aggr-options-list-info"] = (c, r) =>
                r.Add(Copy("options", c.Named("aggregates", "name", c.Need("aggregate"), "EAGGRDOESNOTEXIST", "Aggregate").Elements("options").Elements())),

            // --- volumes ---
            ["volume-list-info"] = (c, r) =>
            {
                string name = c.Arg("volume");
                r.Add(Copy("volumes", name == null ? c.Records("volumes") : new[] { c.Volume(name) }));
            },
            ["volume-get-root-name"] = (c, r) => r.Add(new XElement("volume", (string)c.Ctrl.Element("root-volume"))),
            ["volume-options-list-info"] = (c, r) => r.Add(Copy("options", c.Volume(c.Need("name")).Elements("options").Elements())),
            ["volume-set-option"] = (c, r) =>
            {
                XElement volume = c.Volume(c.Need("volume"));
                XElement options = Child(volume, "options");
                string name = c.Need("option-name");
                XElement option = options.Elements().FirstOrDefault(o => (string)o.Element("name") == name);
                if (option == null) options.Add(option = new XElement("volume-option-info", new XElement("name", name)));
                c.Set(option, "value", c.Arg("option-value") ?? "");
            },
            ["volume-autosize-get"] = (c, r) =>
            {
                XElement volume = c.OnlineVolume(c.Need("volume"));
                if (volume.Element("options")?.Elements().Any(o => (string)o.Element("name") == "snapmirrored" && (string)o.Element("value") == "on") == true)
                    throw new SimFault("EINTERNALERROR", "Autosize is not supported on a SnapMirror destination volume");
                Children(r, volume.Element("autosize"));
            },
            ["volume-autosize-set"] = (c, r) =>
            {
                XElement volume = c.OnlineVolume(c.Need("volume"));
                XElement autosize = Child(volume, "autosize");
                foreach (string name in new[] { "is-enabled", "maximum-size", "increment-size" })
                    if (c.Arg(name) != null) c.Set(autosize, name, c.Arg(name));
            },
            ["volume-size"] = (c, r) =>
            {
                XElement volume = c.OnlineVolume(c.Need("volume"));
                long total = (long)volume.Element("size-total");
                string newSize = c.Arg("new-size");
                if (newSize != null)
                {
                    long bytes = Bytes(newSize.TrimStart('+', '-'));
                    total = newSize.StartsWith("+") ? total + bytes : newSize.StartsWith("-") ? total - bytes : bytes;
                    long used = (long?)volume.Element("size-used") ?? 0;
                    if (total <= used) throw new SimFault("EINVALIDINPUT", "New size is below the used space");
                    c.Set(volume, "size-total", total);
                    c.Set(volume, "size-available", total - used);
                    c.Set(volume, "percentage-used", (int)Math.Round(used * 100.0 / total));
                }
                r.Add(new XElement("volume-size", (total / 1024) + "k"));
            },
            ["volume-online"] = (c, r) => c.Set(c.Volume(c.Need("name")), "state", "online"),

            // --- deduplication: the volume's sis/sis-info record ---
            ["sis-enable"] = (c, r) => SetSis(c, "enabled", "idle"),
            ["sis-disable"] = (c, r) => SetSis(c, "disabled", "idle"),
            ["sis-start"] = (c, r) => SetSis(c, null, "active"),
            ["sis-stop"] = (c, r) => SetSis(c, null, "idle"),

            // --- LUNs ---
            ["lun-list-info"] = (c, r) =>
            {
                string path = c.Arg("path");
                r.Add(Copy("luns", path == null ? c.Records("luns") : new[] { c.Lun(path) }));
            },
            ["lun-online"] = (c, r) => c.Set(c.Lun(c.Need("path")), "online", true),
            ["lun-set-space-reservation-info"] = (c, r) =>
                c.Set(c.Lun(c.Need("path")), "is-space-reservation-enabled", IsTrue(c.Need("enable"))),
            ["lun-map-list-info"] = (c, r) => r.Add(Copy("initiator-groups", c.Lun(c.Need("path")).Elements("initiator-groups").Elements())),
            ["lun-get-attribute"] = (c, r) =>
            {
                string name = c.Need("name");
                XElement attr = c.Lun(c.Need("path")).Element("attributes")?.Elements().FirstOrDefault(a => (string)a.Attribute("name") == name);
                if (attr == null) throw new SimFault("EINVALIDINPUT", "No attribute " + name);
                r.Add(new XElement("value", (string)attr.Attribute("value")));
            },

            // --- qtrees, quotas ---
            ["qtree-list"] = (c, r) =>
            {
                string volume = c.Arg("volume");
                if (volume != null) c.Volume(volume);
                r.Add(Copy("qtrees", c.Records("qtrees").Where(q => volume == null || (string)q.Element("volume") == volume)));
            },
            ["quota-report"] = (c, r) =>
            {
                string volume = c.Arg("volume");
                r.Add(Copy("quotas", c.Records("quotas").Where(q => volume == null || (string)q.Element("volume") == volume)));
            },

            // --- disks and shelves ---
            ["disk-list-info"] = (c, r) =>
            {
                string name = c.Arg("disk");
                r.Add(Copy("disk-details", name == null ? c.Records("disks")
                    : new[] { c.Named("disks", "name", name, "EINVALIDINPUT", "Disk") }));
            },
            ["disk-sanown-list-info"] = (c, r) =>
            {
                string name = c.Arg("disk");
                string type = c.Arg("ownership-type") ?? "all";
                r.Add(Copy("disk-details", c.Records("disk-owners").Where(d =>
                    (name == null || (string)d.Element("name") == name) &&
                    (type == "all" || (type == "unowned") == string.IsNullOrEmpty((string)d.Element("owner"))))));
            },
            ["storage-shelf-list-info"] = (c, r) => r.Add(Copy("shelves", c.Records("shelves"))),
            ["storage-shelf-environment-list-info"] = (c, r) =>
            {
                string channel = c.Arg("channel-name");
                r.Add(Copy("shelf-environ-channel-list", c.Records("shelf-environment").Where(e => channel == null || (string)e.Element("channel-name") == channel)));
            },

            // --- vfilers ---
            ["vfiler-list-info"] = (c, r) => r.Add(Copy("vfilers", c.Records("vfilers"))),

            // --- SnapMirror: relationships of which this controller is source or destination ---
            ["snapmirror-get-status"] = (c, r) =>
            {
                string location = c.Arg("location");
                r.Add(new XElement("is-available", c.Ctrl.Element("snapmirror") != null));
                r.Add(Copy("snapmirror-status", c.Records("snapmirror").Where(s => location == null ||
                    (string)s.Element("source-location") == location || (string)s.Element("destination-location") == location)));
            },
            ["snapmirror-initialize"] = (c, r) => SetMirror(c, "uninitialized", "snapmirrored", "idle"),
            ["snapmirror-resync"] = (c, r) => SetMirror(c, null, "snapmirrored", "idle"),
            ["snapmirror-resume"] = (c, r) => SetMirror(c, "quiesced", "snapmirrored", "idle"),
            ["snapmirror-update"] = (c, r) => SetMirror(c, null, null, "idle"),
        };

        /// <summary>The controller's HA partner is marked down (up="false").</summary>
        private static bool PartnerDown(Call c)
        {
            XElement partner = c.Sim.Controller((string)c.Ctrl.Element("cf-status")?.Element("partner"));
            return partner != null && (string)partner.Attribute("up") == "false";
        }

        private static void SetSis(Call c, string state, string status)
        {
            XElement volume = c.OnlineVolume(c.Need("path"));
            bool licensed = c.Records("licenses").Any(l => (string)l.Element("service") == "a_sis" && IsTrue((string)l.Element("is-licensed")));
            if (!licensed) throw new SimFault("ELICENSE_NOT_FOUND", "a_sis is not licensed");
            XElement sis = Child(volume, "sis");
            XElement info = sis.Element("sis-info");
            if (info == null) sis.Add(info = new XElement("sis-info", new XElement("state", "disabled")));
            if (state == null && (string)info.Element("state") != "enabled")
                throw new SimFault("EINVALIDINPUT", "Deduplication is not enabled on " + (string)volume.Element("name"));
            if (state != null) { c.Set(info, "state", state); c.Set(sis, "state", state); }
            c.Set(info, "status", status);
        }

        /// <summary>Moves a relationship (found by destination) on: a required state, then the new state and status.</summary>
        private static void SetMirror(Call c, string required, string state, string status)
        {
            XElement relationship = Relationship(c);
            if (required != null && (string)relationship.Element("state") != required && (string)relationship.Element("status") != required)
                throw new SimFault("EINVALIDINPUT", "Relationship is not " + required);
            // The source controller keeps a copy of the relationship too.
            foreach (XElement copy in c.Sim.Relationships((string)relationship.Element("destination-location")))
            {
                if (state != null) c.Set(copy, "state", state);
                c.Set(copy, "status", status);
                c.Set(copy, "lag-time", 0);
                c.Set(copy, "mirror-timestamp", DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            }
        }

        public IEnumerable<XElement> Relationships(string destination)
        {
            return state.Root.Elements("controller").SelectMany(ctrl => ctrl.Elements("snapmirror").Elements())
                .Where(s => (string)s.Element("destination-location") == destination).ToList();
        }
    }
}
