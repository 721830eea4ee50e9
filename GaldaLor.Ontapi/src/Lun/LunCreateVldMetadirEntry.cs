/*
 * Sends lun-create-vld-metadir-entry, whose only element is the required path; the reply is
 * LunCreateVldMetadirEntryResult.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("lun-create-vld-metadir-entry")]
public class LunCreateVldMetadirEntry : NaApi<LunCreateVldMetadirEntryResult> {
    [XmlElement("path")]
    [Required]
    public string Path {

        get;
        set;

    }
}
