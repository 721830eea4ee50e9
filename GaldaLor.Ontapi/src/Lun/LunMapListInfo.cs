/*
 * Sends lun-map-list-info, keyed by a required path; the reply is LunMapListInfoResult.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("lun-map-list-info")]
public class LunMapListInfo : NaApi<LunMapListInfoResult> {
    [XmlElement("path")]
    [Required]
    public string Path {

        get;
        set;

    }
}
