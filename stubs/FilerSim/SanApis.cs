// Stand-in for the storage controllers: the SAN calls of the provisioning cmdlets (LUN create
// by size, destroy, map, unmap, free space for a LUN; initiator groups; the initiators logged
// in), answered from and applied to the controller's <luns>, <igroups>, <iscsi-initiators> and
// <fcp-adapters>.
using System;
using System.Linq;
using System.Xml.Linq;

namespace FilerSim
{
    public partial class Simulator
    {
        static Simulator()
        {
            Apis["lun-get-maxsize"] = (c, r) =>
            {
                long available = (long)c.OnlineVolume(c.Need("path")).Element("size-available");
                r.Add(new XElement("with-complete-snapshot-reserve", available), new XElement("with-snapshot-reserve", available),
                      new XElement("without-snapshot-reserve", available));
            };
            Apis["lun-create-by-size"] = (c, r) =>
            {
                string path = c.Need("path");
                if (c.Records("luns").Any(l => (string)l.Element("path") == path))
                    throw new SimFault("EVDISK_ERROR_VDISK_EXISTS", "LUN " + path + " already exists");
                XElement volume = c.OnlineVolume(path);
                long size = long.Parse(c.Need("size"));
                bool reserved = c.Arg("space-reservation-enabled") == null || IsTrue(c.Arg("space-reservation-enabled"));
                if (reserved) Reserve(c, volume, size);
                Child(c.Ctrl, "luns").Add(new XElement("lun-info",
                    new XElement("path", path), new XElement("uuid", Guid.NewGuid()),
                    new XElement("serial-number", NewSerial()),
                    new XElement("multiprotocol-type", c.Arg("ostype") ?? "image"), new XElement("size", size),
                    new XElement("read-only", "false"), new XElement("online", "true"), new XElement("mapped", "false"),
                    new XElement("is-space-reservation-enabled", Bool(reserved))));
                c.Changed = true;
                r.Add(new XElement("actual-size", size));
            };
            Apis["lun-destroy"] = (c, r) =>
            {
                XElement lun = c.Lun(c.Need("path"));
                if (IsTrue((string)lun.Element("mapped")) && !IsTrue(c.Arg("force")))
                    throw new SimFault("EINVALIDINPUT", "LUN " + c.Need("path") + " is mapped");
                if (IsTrue((string)lun.Element("is-space-reservation-enabled")))
                    Reserve(c, c.Volume(c.Need("path")), -(long)lun.Element("size"));
                lun.Remove();
                c.Changed = true;
            };
            Apis["lun-map"] = (c, r) =>
            {
                XElement lun = c.Lun(c.Need("path"));
                XElement igroup = Igroup(c, c.Need("initiator-group"));
                string name = (string)igroup.Element("initiator-group-name");
                XElement maps = Child(lun, "initiator-groups");
                if (maps.Elements().Any(m => (string)m.Element("initiator-group-name") == name))
                    throw new SimFault("EVDISK_ERROR_INITGROUP_HAS_VDISK", "LUN is already mapped to " + name);
                long[] used = c.Records("luns").SelectMany(l => l.Element("initiator-groups")?.Elements() ?? Enumerable.Empty<XElement>())
                    .Where(m => (string)m.Element("initiator-group-name") == name).Select(m => (long)m.Element("lun-id")).ToArray();
                long id = c.Arg("lun-id") != null ? long.Parse(c.Arg("lun-id")) : 0;
                while (c.Arg("lun-id") == null && used.Contains(id)) id++;
                maps.Add(new XElement("initiator-group-info", new XElement("initiator-group-name", name),
                    new XElement("initiator-group-os-type", (string)igroup.Element("initiator-group-os-type")),
                    new XElement("initiator-group-type", (string)igroup.Element("initiator-group-type")), new XElement("lun-id", id)));
                c.Set(lun, "mapped", true);
                r.Add(new XElement("lun-id-assigned", id));
            };
            Apis["lun-unmap"] = (c, r) =>
            {
                XElement lun = c.Lun(c.Need("path"));
                string name = c.Need("initiator-group");
                XElement map = lun.Element("initiator-groups")?.Elements().FirstOrDefault(m => (string)m.Element("initiator-group-name") == name);
                if (map == null) throw new SimFault("EVDISK_ERROR_NO_SUCH_LUNMAP", "LUN is not mapped to " + name);
                map.Remove();
                c.Set(lun, "mapped", lun.Element("initiator-groups").HasElements);
            };
            Apis["igroup-list-info"] = (c, r) =>
            {
                string name = c.Arg("initiator-group-name");
                r.Add(Copy("initiator-groups", name == null ? c.Records("igroups") : new[] { Igroup(c, name) }));
            };
            Apis["igroup-create"] = (c, r) =>
            {
                string name = c.Need("initiator-group-name");
                if (c.Records("igroups").Any(g => (string)g.Element("initiator-group-name") == name))
                    throw new SimFault("EVDISK_ERROR_INITGROUP_EXISTS", "Initiator group " + name + " already exists");
                Child(c.Ctrl, "igroups").Add(new XElement("initiator-group-info", new XElement("initiator-group-name", name),
                    new XElement("initiator-group-type", c.Need("initiator-group-type")),
                    new XElement("initiator-group-os-type", c.Arg("os-type") ?? "default"), new XElement("initiators")));
                c.Changed = true;
            };
            Apis["igroup-add"] = (c, r) =>
            {
                XElement igroup = Igroup(c, c.Need("initiator-group-name"));
                string initiator = c.Need("initiator");
                XElement initiators = Child(igroup, "initiators");
                if (initiators.Elements().Any(i => string.Equals((string)i.Element("initiator-name"), initiator, StringComparison.OrdinalIgnoreCase)))
                    throw new SimFault("EVDISK_ERROR_INITGROUP_HAS_NODE", "Initiator group already holds " + initiator);
                initiators.Add(new XElement("initiator-info", new XElement("initiator-name", initiator)));
                c.Changed = true;
            };
            Apis["iscsi-initiator-list-info"] = (c, r) => r.Add(Copy("iscsi-initiator-list-entries", c.Records("iscsi-initiators")));
            Apis["fcp-adapter-initiators-list-info"] = (c, r) => r.Add(Copy("fcp-adapters", c.Records("fcp-adapters")));
            RegisterCloneApis();
        }

        private static XElement Igroup(Call c, string name)
        {
            return c.Named("igroups", "initiator-group-name", name, "EVDISK_ERROR_NO_SUCH_INITGROUP", "Initiator group");
        }

        /// <summary>The parent's child element of that name (a controller's list), made when absent.</summary>
        private static XElement Child(XElement parent, string name)
        {
            XElement child = parent.Element(name);
            if (child == null) parent.Add(child = new XElement(name));
            return child;
        }

        /// <summary>Serial number of a new LUN.</summary>
        private static string NewSerial()
        {
            return "GL" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Takes (or, negative, gives back) space of the volume.</summary>
        private static void Reserve(Call c, XElement volume, long bytes)
        {
            long available = (long)volume.Element("size-available");
            if (bytes > available) throw new SimFault("EINVALIDINPUT", "Not enough space in volume " + (string)volume.Element("name"));
            c.Set(volume, "size-available", available - bytes);
            c.Set(volume, "size-used", (long)volume.Element("size-used") + bytes);
        }
    }
}
