/*
 * Request for the lun-config-check-info call, with no parameters.
 */
using System.Xml.Serialization;
using GaldaLor.Ontapi.Validate;


namespace GaldaLor.Ontapi.Filer.Lun73 {
    [XmlRoot("lun-config-check-info")]
    public class LunConfigCheckInfo : NaApi<LunConfigCheckInfoResult> {
    }
}
