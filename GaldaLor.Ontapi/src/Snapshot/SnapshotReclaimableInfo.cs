/*
 * Sends snapshot-reclaimable-info for a required volume. Each string in Snapshots becomes a
 * snapshot-name child of the snapshots wrapper.
 */
namespace GaldaLor.Ontapi.Filer.Snapshot;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("snapshot-reclaimable-info")]
public class SnapshotReclaimableInfo : NaApi<SnapshotReclaimableInfoResult> {
    [XmlArray("snapshots")]
    [XmlArrayItem("snapshot-name")]
    [Required]
    public string[] Snapshots {

        get;
        set;

    }

    [XmlElement("volume")]
    [Required]
    public string Volume {

        get;
        set;

    }
}
