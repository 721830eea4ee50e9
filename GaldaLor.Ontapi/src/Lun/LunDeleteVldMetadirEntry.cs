/*
 * Sends lun-delete-vld-metadir-entry, whose only element is the required path; the reply is
 * LunDeleteVldMetadirEntryResult.
 */
namespace GaldaLor.Ontapi.Filer.Lun;

using GaldaLor.Ontapi.Validate;
using System.Xml.Serialization;

[XmlRoot("lun-delete-vld-metadir-entry")]
public class LunDeleteVldMetadirEntry : NaApi<LunDeleteVldMetadirEntryResult> {
    [XmlElement("path")]
    [Required]
    public string Path {

        get;
        set;

    }
}
