/*
 * Reply to snapshot-reclaimable-info; the required reclaimable-size element is bound to a nullable
 * long.
 */
namespace GaldaLor.Ontapi.Filer.Snapshot;

using System;
using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class SnapshotReclaimableInfoResult : ApiResult {
    [XmlElement("reclaimable-size")]
    [Required]
    public Nullable<long> ReclaimableSize {

        get;
        set;

    }
}
