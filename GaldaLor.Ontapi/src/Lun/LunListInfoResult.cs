/*
 * Reply to lun-list-info; XmlSerializer gathers each lun-info child of the luns wrapper into the
 * Luns array.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("results")]
public class LunListInfoResult : ApiResult {
    [XmlArray("luns")]
    [XmlArrayItem("lun-info")]
    [Required]
    public LunInfo[] Luns {

        get;
        set;

    }
}
