// Stand-in for the storage controllers: the clone calls of New-Clone. "clone start" through
// system-cli (advanced privilege; "clone start <lun> [<dest lun>] -r src:dest:count ..." copies
// block ranges of a LUN into itself or into another LUN), clone-start (a LUN copied to a new LUN,
// or block ranges into an existing one), clone-list-status and clone-clear. Copies finish at once;
// each operation stays in the controller's <clone-ops> as an ops-info record until cleared.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace FilerSim
{
    public partial class Simulator
    {
        private static void RegisterCloneApis()
        {
            Api cli = Apis["system-cli"];
            Apis["system-cli"] = (c, r) =>
            {
                XElement args = c.Req.Element("args");
                string[] words = args == null ? new string[0] : args.Elements().Select(e => e.Value).ToArray();
                if (words.Length < 2 || words[0] != "clone" || words[1] != "start")
                {
                    cli(c, r);
                    return;
                }
                string output;
                int result = 1;
                if (c.Arg("priv") != "advanced")
                    output = "clone: no such command at this privilege level\n";
                else
                {
                    try
                    {
                        int i = Array.IndexOf(words, "-r");
                        string source = words.Length > 2 ? words[2] : null;
                        string destination = words.Length > 3 && !words[3].StartsWith("-") ? words[3] : source;
                        var ranges = new List<long[]>();
                        for (int k = i + 1; i > 0 && k < words.Length; k++)
                            ranges.Add(words[k].Split(':').Select(long.Parse).ToArray());
                        if (ranges.Count == 0 || ranges.Any(n => n.Length != 3))
                            throw new SimFault("EINVALIDINPUT", "usage: clone start <src_lun> [<dest_lun>] -r <src_block>:<dest_block>:<count> ...");
                        output = "Clone operation started successfully. ID: " + StartClone(c, source, destination, ranges, "sub_lun") + ".\n";
                        result = 0;
                    }
                    catch (Exception ex) when (ex is SimFault || ex is FormatException)
                    {
                        output = "clone start: " + ex.Message + "\n";
                    }
                }
                r.Add(new XElement("cli-output", output), new XElement("cli-result-value", result));
            };
            Apis["clone-start"] = (c, r) =>
            {
                string source = c.Need("source-path"), destination = c.Need("destination-path");
                List<long[]> ranges = c.Req.Element("block-ranges")?.Elements().Select(b => new[] {
                    (long)b.Element("source-block-number"), (long)b.Element("destination-block-number"), (long)b.Element("block-count") }).ToList();
                string type = "sub_lun";
                if (ranges == null || ranges.Count == 0)
                {
                    type = "lun";
                    // Whole-LUN clone: the destination is a new LUN like the source.
                    XElement lun = new XElement(c.Lun(source));
                    if (c.Records("luns").Any(l => (string)l.Element("path") == destination))
                        throw new SimFault("EVDISK_ERROR_VDISK_EXISTS", "LUN " + destination + " already exists");
                    c.OnlineVolume(destination);
                    lun.Elements("initiator-groups").Remove();
                    lun.SetElementValue("path", destination);
                    lun.SetElementValue("uuid", Guid.NewGuid());
                    lun.SetElementValue("serial-number", NewSerial());
                    lun.SetElementValue("mapped", "false");
                    if (IsTrue((string)lun.Element("is-space-reservation-enabled")))
                        Reserve(c, c.Volume(destination), (long)lun.Element("size"));
                    Child(c.Ctrl, "luns").Add(lun);
                    ranges = new List<long[]> { new[] { 0L, 0L, (long)lun.Element("size") / 512 } };
                }
                long id = StartClone(c, source, destination, ranges, type);
                r.Add(new XElement("clone-id", CloneId(c, id, source)));
            };
            Apis["clone-list-status"] = (c, r) =>
            {
                string id = (string)c.Req.Descendants("clone-op-id").FirstOrDefault();
                r.Add(Copy("status", id == null ? c.Records("clone-ops") : new[] { CloneOp(c, id) }));
            };
            Apis["clone-clear"] = (c, r) =>
            {
                CloneOp(c, (string)c.Req.Descendants("clone-op-id").FirstOrDefault()).Remove();
                c.Changed = true;
            };
        }

        private static XElement CloneOp(Call c, string id)
        {
            XElement op = c.Records("clone-ops").FirstOrDefault(o => (string)o.Descendants("clone-op-id").FirstOrDefault() == id);
            if (op == null) throw new SimFault("EINVALIDINPUT", "Clone operation " + id + " does not exist");
            return op;
        }

        private static XElement CloneId(Call c, long id, string path)
        {
            XElement volume = c.Volume(path);
            if (volume.Element("uuid") == null) c.Set(volume, "uuid", Guid.NewGuid());
            return new XElement("clone-id-info", new XElement("volume-uuid", (string)volume.Element("uuid")), new XElement("clone-op-id", id));
        }

        /// <summary>Copies the block ranges (each within both LUNs) and records the finished operation.</summary>
        private static long StartClone(Call c, string source, string destination, List<long[]> ranges, string type)
        {
            long sourceBlocks = (long)c.Lun(source).Element("size") / 512, destinationBlocks = (long)c.Lun(destination).Element("size") / 512;
            foreach (long[] range in ranges)
            {
                if (range[0] < 0 || range[1] < 0 || range[2] <= 0 || range[0] + range[2] > sourceBlocks || range[1] + range[2] > destinationBlocks)
                    throw new SimFault("EINVALIDINPUT", "Block range " + string.Join(":", range) + " is outside the LUN");
            }
            long id = c.Records("clone-ops").Select(o => (long)o.Descendants("clone-op-id").First()).DefaultIfEmpty(0).Max() + 1;
            long total = ranges.Sum(n => n[2]);
            Child(c.Ctrl, "clone-ops").Add(new XElement("ops-info",
                new XElement("block-ranges", ranges.Select(n => new XElement("block-range", new XElement("source-block-number", n[0]),
                    new XElement("destination-block-number", n[1]), new XElement("block-count", n[2])))),
                new XElement("blocks-copied", total), new XElement("clone-id", CloneId(c, id, source)),
                new XElement("clone-state", "completed"), new XElement("clone-type", type),
                new XElement("destination-file", destination), new XElement("error", 0), new XElement("percent-done", 100),
                new XElement("source-file", source), new XElement("total-blocks", total)));
            c.Changed = true;
            return id;
        }
    }
}
