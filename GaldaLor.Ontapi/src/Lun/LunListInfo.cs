/*
 * Sends lun-list-info. Its single path element has no Required mark, so it may stay unset.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("lun-list-info")]
public class LunListInfo : NaApi<LunListInfoResult> {
    [XmlElement("path")]
    public string Path {

        get;
        set;

    }
}
