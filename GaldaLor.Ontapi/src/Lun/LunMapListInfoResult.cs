/*
 * Reply to lun-map-list-info. The initiator-groups wrapper holds initiator-group-info children,
 * and each child becomes one InitiatorGroupInfo entry.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class LunMapListInfoResult : ApiResult {
    [XmlArray("initiator-groups")]
    [XmlArrayItem("initiator-group-info")]
    [Required]
    public InitiatorGroupInfo[] InitiatorGroups {

        get;
        set;

    }
}
